/*
 * A 2D slice segment carrying up to three face indices, which can be reversed, tested against a
 * direction taken from its first face, or lifted to a 3D render line at a given height.
 */
using SkiaSharp;

internal struct SliceEdge
{
	public Point2D StartPoint;

	public Point2D EndPoint;

	public int firstFaceIndex;

	public int secondFaceIndex;

	public int thirdFaceIndex;

	public SliceEdge(Point2D start, Point2D end, int firstFace, int secondFace, int thirdFace)
	{
		StartPoint = start;
		EndPoint = end;
		firstFaceIndex = firstFace;
		secondFaceIndex = secondFace;
		thirdFaceIndex = thirdFace;
	}

	/// <summary>
	/// Without faces, every index is -1, which makes IsIntersectedBy return false.
	/// </summary>
	public SliceEdge(Point2D start, Point2D end)
	{
		StartPoint = start;
		EndPoint = end;
		firstFaceIndex = -1;
		secondFaceIndex = -1;
		thirdFaceIndex = -1;
	}

	/// <summary>
	/// Changes this value in place and returns a copy of it. The second and third face indices swap
	/// along with the endpoints.
	/// </summary>
	public SliceEdge Reverse()
	{
		Point2D p = StartPoint;
		StartPoint = EndPoint;
		EndPoint = p;
		int v = secondFaceIndex;
		secondFaceIndex = thirdFaceIndex;
		thirdFaceIndex = v;
		return this;
	}

	public void Set(Point2D start, Point2D end, int firstFace, int secondFace, int thirdFace)
	{
		StartPoint = start;
		EndPoint = end;
		firstFaceIndex = firstFace;
		secondFaceIndex = secondFace;
		thirdFaceIndex = thirdFace;
	}

	public bool IsIntersectedBy(Vector2[] faces)
	{
		if (firstFaceIndex == -1)
		{
			return false;
		}
		// The edge direction is tested for perpendicularity against the vector at firstFaceIndex
		// in the given array.
		return Geometry2.IsPerpendicular(Vector2.Zero, PointConverter.ToVector(EndPoint - StartPoint), faces[firstFaceIndex]);
	}

	public LineSegment2 BuildRenderLine(double az, SKColor Color, float Thickness)
	{
		// Both endpoints get the same Z, az, so the line lies flat at the slice height.
		Vector33 pos = PointConverter.ToVector(new Vector34(StartPoint.X, StartPoint.Y, az));
		Vector33 end = PointConverter.ToVector(new Vector34(EndPoint.X, EndPoint.Y, az));
		LineSegment2 lineSegment = new LineSegment2(pos, end, Color, null, Thickness, true, false);
		return lineSegment;
	}
}
