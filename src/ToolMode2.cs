/// <summary>
/// Interaction mode of the 3D view.
/// </summary>
public enum ToolMode2
{
	None,
	Default,
	Intersecting,
	Structure,
	Tips,
	Intersections,
	SupportPoints,
	Normal,
	PointLine
}
