/// <summary>
/// The settings page or file kind a setting belongs to (ListItemBase.Scope).
/// </summary>
public enum SettingTier
{
	General,
	Interface,
	Appearance,
	Display,
	Viewport,
	Graphics,
	Slicing,
	Support,
	Supporting,
	Import,
	ImportOptions,
	Export
}
