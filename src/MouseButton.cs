/// <summary>
/// Mouse button of a 3D view event.
/// </summary>
public enum MouseButton
{
	Left,
	Right,
	Middle
}
