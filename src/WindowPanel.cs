/// <summary>
/// Panels of the main window.
/// </summary>
public enum WindowPanel
{
	Tool,
	Supports,
	Machine,
	PartList,
	PrintSettings
}
