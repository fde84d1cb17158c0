/// <summary>
/// Group of the notifications shown in the 3D view.
/// </summary>
public enum ItemGroup
{
	Slicing,
	Analysis,
	BelowPlatform,
	OutsidePlatform,
	Holes,
	Islands,
	Fragile,
	Floor
}
