/// <summary>How a Mate joins two parts: fixed, sliding along an axis, or turning about one.</summary>
public enum MateKind
{
	Fixed,
	Slider,
	Revolute
}
