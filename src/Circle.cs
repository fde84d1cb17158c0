/// <summary>
/// A ball, given by its centre (GetCenter) and radius (GetRadius), used as a collision shape against mesh
/// triangles: a support's beam is sampled into such balls and the octree gathers the triangles
/// they touch.
/// </summary>
public sealed class Circle : ObjectBase
{
	private readonly Vector33 center;

	private readonly float radius;

	public Circle(Vector33 center, float radius)
	{
		this.center = center;
		this.radius = radius;
	}

	public Vector33 GetCenter() => center;

	public float GetRadius() => radius;

	/// <summary>As for the box shape: true when the triangle stays clear of the ball, false when they touch.</summary>
	public override bool CanVisit(Triangle5 triangle) => (triangle.ClosestPoint(center) - center).Length() > radius;
}
