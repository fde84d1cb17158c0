/// <summary>
/// Display state of a part in the scene.
/// </summary>
public enum PartState
{
	None,
	Default,
	Normal,
	Selected,
	Highlighted,
	Part,
	Idle,
	LinkedCopy,
	Floor,
	Model
}
