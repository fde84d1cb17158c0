using System;
using System.Collections.Generic;
using Xunit;

public class MathTests
{
	private static void Near(Vector33 expected, Vector33 actual)
	{
		Assert.True((expected - actual).Length() < 1e-4f, $"expected {expected}, got {actual}");
	}

	// Row vectors: A * B applies A first; the inverse undoes the whole chain.
	[Fact]
	public void TransformsApplyInOrderAndInvert()
	{
		Matrix4 m = Matrix4.CreateRotationZ((float)(Math.PI / 2)) * Matrix4.CreateTranslation(1f, 2f, 3f);
		Near(new Vector33(1f, 3f, 3f), Vector33.Transform(Vector33.UnitX, m));
		Near(Vector33.UnitX, Vector33.Transform(new Vector33(1f, 3f, 3f), m.Inverted()));
		Near(Vector33.UnitZ, Vector33.Cross(Vector33.UnitX, Vector33.UnitY));
		Assert.Equal(0f, Vector33.Dot(Vector33.UnitX, Vector33.UnitY));
		Assert.Throws<InvalidOperationException>(() => Matrix4.Invert(Matrix4.Zero));
	}

	// Mate's rotations (placing a face down, cut planes) turn one direction onto another about a
	// pivot; opposite directions take a half turn about a perpendicular axis.
	[Fact]
	public void AxisRotationTurnsOneDirectionOntoAnother()
	{
		Vector33 pivot = new Vector33(5f, 0f, 0f);
		Matrix4 m = Mate.AxisRotation(Vector33.UnitZ, Vector33.UnitX, pivot);
		Near(pivot + Vector33.UnitX, Vector33.Transform(pivot + Vector33.UnitZ, m));
		Near(pivot, Vector33.Transform(pivot, m));
		Matrix4 flip = Mate.AxisRotation(Vector33.UnitZ, -Vector33.UnitZ, Vector33.Zero);
		Near(-Vector33.UnitZ, Vector33.Transform(Vector33.UnitZ, flip));
		Assert.Equal(Matrix4.Identity, Mate.AxisRotation(Vector33.UnitY, 2f * Vector33.UnitY, pivot));
	}

	// A turn of no degrees (a gumball rotate step that did not move, a revolute mate with no
	// angle) leaves every point where it was.
	[Fact]
	public void ZeroTurnLeavesPointsInPlace()
	{
		Vector33 pivot = new Vector33(5f, 0f, 0f);
		Vector33 point = new Vector33(1f, 2f, 3f);
		Near(point, Vector33.Transform(point, Mate.AxisRotation(0f, 0f, 0f, pivot)));
		Near(point, Vector33.Transform(point, Mate.CreateRevolute(0f, 0f, 0f, pivot, null).GetTransform()));
	}

	// A rotation read back out of a matrix rebuilds the same matrix.
	[Fact]
	public void RotationSurvivesMatrixRoundTrip()
	{
		Matrix4 m = Matrix4.CreateFromAxisAngle(new Vector33(1f, 2f, 3f), 0.7f);
		Matrix4 back = Matrix4.CreateFromQuaternion(m.ExtractRotation());
		Vector33 v = new Vector33(0.3f, -1f, 2f);
		Near(Vector33.Transform(v, m), Vector33.Transform(v, back));
	}

	[Fact]
	public void Matrix3x3InverseUndoesTheMatrix()
	{
		Matrix3x3 m = Matrix3x3.CreateRotationZ(0.5) * Matrix3x3.CreateScale(2.0, 3.0, 4.0);
		Matrix3x3 product = m * m.Inverse();
		for (int i = 0; i < 3; i++)
			for (int j = 0; j < 3; j++)
				Assert.Equal(i == j ? 1.0 : 0.0, product[i, j], 9);
		Matrix3x3 singular = Matrix3x3.CreateScale(1.0, 0.0, 1.0);
		Assert.Equal(singular, singular.Inverse());
	}

	// Thin-wall slicing meets circles with line segments: 2, 1 or 0 points.
	[Fact]
	public void LineMeetsCircleInTwoOneOrNoPoints()
	{
		IntersectionResult two = GeometryIntersections.IntersectLineCircle(1.0, new Point2D(-2, 0), new Point2D(2, 0), Point2D.Origin);
		Assert.Equal(2, two.Type);
		Assert.Equal(-1.0, two.Start.X, 9);
		Assert.Equal(1.0, two.End.X, 9);
		Assert.Equal(1, GeometryIntersections.IntersectLineCircle(1.0, new Point2D(0, 0), new Point2D(2, 0), Point2D.Origin).Type);
		Assert.Equal(0, GeometryIntersections.IntersectLineCircle(1.0, new Point2D(-2, 2), new Point2D(2, 2), Point2D.Origin).Type);
	}

	// Picking and support placement test segments against mesh triangles.
	[Fact]
	public void SegmentHitsTriangleOnlyInside()
	{
		Vector33 a = Vector33.Zero, b = new Vector33(4f, 0f, 0f), c = new Vector33(0f, 4f, 0f);
		Assert.True(GeometryIntersections.IntersectsTriangle(new Vector33(1f, 1f, 1f), new Vector33(1f, 1f, -1f), a, b, c, Vector33.UnitZ));
		Assert.False(GeometryIntersections.IntersectsTriangle(new Vector33(3f, 3f, 1f), new Vector33(3f, 3f, -1f), a, b, c, Vector33.UnitZ));
		Assert.False(GeometryIntersections.IntersectsTriangle(new Vector33(1f, 1f, 1f), new Vector33(2f, 1f, 1f), a, b, c, Vector33.UnitZ));
	}

	// Support placement and picking take the nearest point of a mesh triangle: a point above the
	// triangle drops straight onto its plane.
	[Fact]
	public void PointAboveATriangleDropsOntoIt()
	{
		Vector33 a = Vector33.Zero, b = new Vector33(4f, 0f, 0f), c = new Vector33(0f, 4f, 0f);
		Near(new Vector33(1f, 1f, 0f), new SlicePlane(Vector33.UnitZ, a).ProjectPoint(new Vector33(1f, 1f, 5f)));
		Near(new Vector33(1f, 1f, 0f), GeometryQueries.ClosestPointOnTriangleEdges(new[] { a, b, c }, Vector33.UnitZ, new Vector33(1f, 1f, 5f)));
	}

	// Outlines are thinned before slicing: collinear points go, corners stay.
	[Fact]
	public void DouglasPeuckerKeepsCornersOnly()
	{
		var line = new List<Point2D> { new Point2D(0, 0), new Point2D(1, 0), new Point2D(2, 0), new Point2D(2, 1), new Point2D(2, 2) };
		Assert.Equal(new List<Point2D> { new Point2D(0, 0), new Point2D(2, 0), new Point2D(2, 2) }, PolylineTools.SimplifyDouglasPeucker(line, 0.01f));
	}

	// Slice outlines are clipped to the print window; corners given in any order are put in order first.
	[Fact]
	public void LineClipperKeepsThePartInsideTheWindow()
	{
		var window = new Bounds(10, 10, 0, 0);
		window.Normalize();
		int[] xs = new int[2], ys = new int[2];
		Assert.Equal(2, LineClipper.ClipSegmentToBounds(-5, 5, 15, 5, window, xs, ys));
		Assert.Equal(new[] { 0, 10 }, xs);
		Assert.Equal(new[] { 5, 5 }, ys);
		Assert.Equal(0, LineClipper.ComputeOutCode(5, 5, window));
		Assert.Equal(1 | 2, LineClipper.ComputeOutCode(11, 12, window));
		Assert.Equal(4 | 8, LineClipper.ComputeOutCode(-1, -1, window));
	}
}
