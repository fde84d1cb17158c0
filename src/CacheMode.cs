/// <summary>
/// Reference point or plane of a placement.
/// </summary>
public enum CacheMode
{
	Center,
	BottomLeft,
	Custom,
	ALL,
	XY,
	XZ,
	YZ
}
