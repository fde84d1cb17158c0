/// <summary>
/// How parts are drawn in the 3D view.
/// </summary>
public enum ViewStyle
{
	Shaded,
	Layers,
	Filled,
	Wireframe,
	Transparent
}
