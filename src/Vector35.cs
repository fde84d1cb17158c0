using System;

/// <summary>
/// The signed distances of a triangle's three vertices from a plane, and whether the triangle
/// touches or crosses it (GeometryQueries.ClassifyTriangleAgainstPlane).
/// </summary>
public struct Vector35
{
	public float X;

	public float Y;

	public float Z;

	public bool HasFlag;

	/// <summary>The triangle lies in the plane: all three distances are zero.</summary>
	public bool IsAlongZ() => X == 0f && Y == 0f && Z == 0f;

	/// <summary>The triangle touches the plane without crossing it: no two distances of opposite sign.</summary>
	public bool IsPlanar() => !(Math.Min(X, Math.Min(Y, Z)) < 0f && Math.Max(X, Math.Max(Y, Z)) > 0f);

	/// <summary>One corner lies on the plane and the other two on opposite sides of it.</summary>
	public bool IsSkewed() => (X == 0f && Y * Z < 0f) || (Y == 0f && X * Z < 0f) || (Z == 0f && X * Y < 0f);
}
