/// <summary>
/// The points where a line meets a circle (GeometryIntersections.IntersectLineCircle): Type is
/// how many (0, 1 or 2), Start the first and End the second.
/// </summary>
public struct IntersectionResult
{
	public int Type;

	public Point2D Start;

	public Point2D End;

	public IntersectionResult(int type)
	{
		Type = type;
		Start = Point2D.Origin;
		End = Point2D.Origin;
	}

	public IntersectionResult(int type, Point2D start)
		: this(type)
	{
		Start = start;
	}

}
