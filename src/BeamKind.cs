/// <summary>
/// Kind of a beam (segment) of a support structure.
/// </summary>
public enum BeamKind
{
	S_Shape,
	Connection,
	Tip,
	Branch,
	TopToBottom,
	Trunk,
	Middle,
	Shell,
	All,
	X,
	Y,
	Z,
	Angled2Up,
	Straight,
	Connection1,
	Connection2,
	Connection3,
	Profile,
	Base,
	Bridge,
	Normal
}
