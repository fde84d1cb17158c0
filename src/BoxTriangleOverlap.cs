/*
 * Holds an axis-aligned box as a max corner and a min corner, and tests it against points, other
 * boxes, triangles and rays. The triangle test projects both shapes onto thirteen axes and stops
 * at the first axis where the two ranges do not overlap. The ray test clips the ray parameter
 * against the three pairs of face planes. All tests read the corners through the getters, so they
 * use whatever the setters last stored.
 */
using System;

public sealed class BoxTriangleOverlap : ObjectBase
{
	private Vector33 minCorner;

	private Vector33 maxCorner;

	public BoxTriangleOverlap(Vector33 max, Vector33 min)
	{
		// The constructor takes the max corner first and the min corner second, and nothing checks
		// that max is at least min on each axis.
		SetMaxCorner(max);
		SetMinCorner(min);
	}

	public Vector33 GetMinCorner()
	{
		return minCorner;
	}

	public void SetMinCorner(Vector33 value)
	{
		minCorner = value;
	}

	public Vector33 GetMaxCorner()
	{
		return maxCorner;
	}

	public void SetMaxCorner(Vector33 value)
	{
		maxCorner = value;
	}

	/// <summary>
	///     Detects whether the box and <c>point</c> are overlapping
	/// </summary>
	public override bool CanAcceptSource(Vector33 point)
	{
		return point.X < GetMinCorner().X
			&& point.Y < GetMinCorner().Y
			&& point.Z < GetMinCorner().Z
			&& point.X > GetMaxCorner().X
			&& point.Y > GetMaxCorner().Y
			&& point.Z > GetMaxCorner().Z;
	}

	/// <summary>
	///     Detects whether a separating axis exists between the box and the triangle <c>triangle</c>.
	/// </summary>
	/// <remarks> 
	///     Uses separating axis theorem to test 13 axes (3 box normals + 1 triangle normal + 9 cross products of edge
	///     vectors)
	/// </remarks>
	public override bool CanVisit(Triangle5 triangle)
	{
		Vector33 v0 = triangle.Vertices[0];
		Vector33 v1 = triangle.Vertices[1];
		Vector33 v2 = triangle.Vertices[2];
		// The edges run from v0 to v1, v1 to v2 and v2 to v0. Crossing them with the box axes
		// gives the nine edge axes, and edge0 crossed with edge1 gives the triangle normal.
		Vector33 edge0 = v1 - v0;
		Vector33 edge1 = v2 - v1;
		Vector33 edge2 = v0 - v2;
		// The axes are not normalised, but both ranges scale by the same length, so the overlap
		// result is unchanged. Parallel vectors or a degenerate triangle give a zero axis; every
		// point projects to 0, both ranges meet at 0, and that axis never separates.
		Vector33[] axes = new Vector33[13]
		{
			Vector33.UnitX,
			Vector33.UnitY,
			Vector33.UnitZ,
			Vector33.Cross(edge0, edge1),
			Vector33.Cross(Vector33.UnitX, edge0),
			Vector33.Cross(Vector33.UnitX, edge1),
			Vector33.Cross(Vector33.UnitX, edge2),
			Vector33.Cross(Vector33.UnitY, edge0),
			Vector33.Cross(Vector33.UnitY, edge1),
			Vector33.Cross(Vector33.UnitY, edge2),
			Vector33.Cross(Vector33.UnitZ, edge0),
			Vector33.Cross(Vector33.UnitZ, edge1),
			Vector33.Cross(Vector33.UnitZ, edge2)
		};
		for (int i = 0; i < 13; i++)
		{
			if (!ProjectionsOverlap(this, triangle, axes[i]))
			{
				// One axis without overlap proves the shapes are apart, so the method returns true
				// early. False means all thirteen ranges overlapped.
				return true;
			}
		}
		return false;
	}

	private bool ProjectionsOverlap(BoxTriangleOverlap box, Triangle5 triangle, Vector33 axis)
	{
		Offset2D boxRange = Project(box, axis);
		Offset2D triangleRange = Project(triangle, axis);
		// Dx is the minimum and Dy the maximum of each closed range. With a box range of 0 to 2
		// and a triangle range of 2 to 5, both 2 <= 2 and 0 <= 5 hold, so touching counts as
		// overlap.
		if (triangleRange.Dx <= boxRange.Dy)
		{
			return boxRange.Dx <= triangleRange.Dy;
		}
		return false;
	}

	private Offset2D Project(Triangle5 triangle, Vector33 axis)
	{
		Offset2D result = default(Offset2D);
		// Both bounds start at the first vertex's projection and widen with the other two
		// vertices.
		result.Dx = Vector33.Dot(axis, triangle.Vertices[0]);
		result.Dy = result.Dx;
		for (int i = 1; i < 3; i++)
		{
			float num = Vector33.Dot(axis, triangle.Vertices[i]);
			result.Dx = Math.Min(result.Dx, num);
			result.Dy = Math.Max(result.Dy, num);
		}
		return result;
	}

	private Offset2D Project(BoxTriangleOverlap box, Vector33 axis)
	{
		Vector33 max = box.GetMaxCorner();
		Vector33 min = box.GetMinCorner();
		// Projection is linear, so the extremes over the box always fall on these eight
		// combinations of min and max coordinates.
		Vector33[] corners = new Vector33[8]
		{
			new Vector33(max.X, min.Y, min.Z),
			new Vector33(max.X, min.Y, max.Z),
			new Vector33(max.X, max.Y, min.Z),
			new Vector33(max.X, max.Y, max.Z),
			new Vector33(min.X, min.Y, min.Z),
			new Vector33(min.X, min.Y, max.Z),
			new Vector33(min.X, max.Y, min.Z),
			new Vector33(min.X, max.Y, max.Z)
		};
		Offset2D result = default(Offset2D);
		float first = Vector33.Dot(axis, corners[0]);
		result.Dy = first;
		result.Dx = first;
		for (int i = 1; i < 8; i++)
		{
			float num = Vector33.Dot(axis, corners[i]);
			result.Dx = ((num < result.Dx) ? num : result.Dx);
			result.Dy = ((num > result.Dy) ? num : result.Dy);
		}
		return result;
	}

	/// <summary>
	///     Detects whether the box and <c>other</c> are overlapping
	/// </summary>
	public override bool CanAccept(BoxTriangleOverlap other)
	{
		if (GetMinCorner().X < other.GetMaxCorner().X)
		{
			return false;
		}
		if (GetMaxCorner().X > other.GetMinCorner().X)
		{
			return false;
		}
		if (GetMinCorner().Y < other.GetMaxCorner().Y)
		{
			return false;
		}
		if (GetMaxCorner().Y > other.GetMinCorner().Y)
		{
			return false;
		}
		if (GetMinCorner().Z < other.GetMaxCorner().Z)
		{
			return false;
		}
		if (GetMaxCorner().Z > other.GetMinCorner().Z)
		{
			return false;
		}
		return true;
	}

	public float GetRayEntry(Frame ray)
	{
		// Each t is the multiple of the ray's size vector that reaches one face plane. With a
		// start x of 0, a size x of 1 and a box spanning x from 2 to 4, tx1 is 4 and tx2 is 2.
		float tx1 = (GetMaxCorner().X - ray.GetStart().X) / ray.GetSize().X;
		float tx2 = (GetMinCorner().X - ray.GetStart().X) / ray.GetSize().X;
		float ty1 = (GetMaxCorner().Y - ray.GetStart().Y) / ray.GetSize().Y;
		float ty2 = (GetMinCorner().Y - ray.GetStart().Y) / ray.GetSize().Y;
		float tz1 = (GetMaxCorner().Z - ray.GetStart().Z) / ray.GetSize().Z;
		float tz2 = (GetMinCorner().Z - ray.GetStart().Z) / ray.GetSize().Z;
		// Entry is the latest of the three near-plane crossings and exit is the earliest far-plane
		// crossing. The ray is inside the box only between them.
		float entry = Math.Max(Math.Max(Math.Min(tx1, tx2), Math.Min(ty1, ty2)), Math.Min(tz1, tz2));
		float exit = Math.Min(Math.Min(Math.Max(tx1, tx2), Math.Max(ty1, ty2)), Math.Max(tz1, tz2));
		// The method returns -1 for a miss: either the whole box lies behind the start, or the
		// three axis intervals share no common t.
		if (exit < 0f)
		{
			return -1f;
		}
		if (entry > exit)
		{
			return -1f;
		}
		// A negative entry with a non-negative exit means the start lies inside the box, so the
		// method returns the far crossing.
		if (entry < 0f)
		{
			return exit;
		}
		return entry;
	}
}
