/// <summary>
/// How a support point was placed.
/// </summary>
public enum PlacementKind
{
	Point,
	Custom,
	Internal,
	Auto,
	Manual,
	Keep,
	Added,
	ManualAdding,
	ForceOff,
	AutoCombined,
	Combined,
	Hole,
	ObjectHoles,
	CreaseStart,
	CreaseStartTopDown,
	Crease,
	CreaseTopDown
}
