/// <summary>
/// A line from GetStart() to GetEnd(), used as a collision shape for the octree query (OctreeNode.Query
/// maps both ends into mesh space). It overrides none of ObjectBase's tests.
/// </summary>
public sealed class LineSegment : ObjectBase
{
	private readonly Vector33 start;

	private readonly Vector33 end;

	public LineSegment(Vector33 start, Vector33 end)
	{
		this.start = start;
		this.end = end;
	}

	public Vector33 GetStart() => start;

	public Vector33 GetEnd() => end;
}
