/// <summary>
/// View or manipulator mode of the 3D view.
/// </summary>
public enum GumballMode
{
	None,
	Default,
	LayerView,
	SliceView,
	Preview,
	BottomView,
	ZX,
	Isometric,
	Full,
	Compact,
	RotateZ,
	RotateX,
	TiltX,
	RotateY,
	MoveXY,
	Move,
	Invalid,
	global,
	global_overhang
}
