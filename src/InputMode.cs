/// <summary>
/// Input state of the 3D view.
/// </summary>
public enum InputMode
{
	Default,
	Overlay,
	Scene,
	Locked,
	Normal,
	Home,
	Edit,
	MouseOver,
	MouseOut,
	View,
	Hand
}
