/// <summary>
/// How supports are created along a picked path.
/// </summary>
public enum CaptureMode
{
	Array,
	Single,
	Lattice,
	Connected,
	Sequence,
	Freeform,
	Timelapse
}
