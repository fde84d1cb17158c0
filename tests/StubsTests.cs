// Jobs of the program that run through the outside-library stand-ins: outline offsets and polygon
// operations in Geometry2 (ClipperLib, on Clipper2) and the triangulations of MeshBuilder (TriangleNet).
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class StubsTests
{
	private static List<Vector2> Square(float x, float y, float size) =>
		new List<Vector2> { new Vector2(x, y), new Vector2(x + size, y), new Vector2(x + size, y + size), new Vector2(x, y + size) };

	private static double Area(Triangle2 t) =>
		((t.GetVertex1().X - t.GetVertex0().X) * (t.GetVertex2().Y - t.GetVertex0().Y) - (t.GetVertex1().Y - t.GetVertex0().Y) * (t.GetVertex2().X - t.GetVertex0().X)) / 2.0;

	[Fact]
	public void InflatePolygonGrowsShrinksAndKeepsTheLargestPiece()
	{
		List<Vector2> grown = Geometry2.InflatePolygon(Square(0, 0, 10), 1f);
		Assert.InRange(grown.Min(p => p.X), -1.01f, -0.99f);
		Assert.InRange(grown.Max(p => p.Y), 10.99f, 11.01f);
		Assert.Empty(Geometry2.InflatePolygon(Square(0, 0, 10), -6f));
		// A 1-wide neck joins a notched 10x10 square to a 4x4 one; a 0.6 inset cuts it, and the square
		// with more rounded inner corners, the notched one, is the piece kept.
		var dumbbell = new List<Vector2> { new Vector2(0, 0), new Vector2(10, 0), new Vector2(10, 4.5f), new Vector2(14, 4.5f), new Vector2(14, 3),
			new Vector2(18, 3), new Vector2(18, 7), new Vector2(14, 7), new Vector2(14, 5.5f), new Vector2(10, 5.5f), new Vector2(10, 10),
			new Vector2(0, 10), new Vector2(0, 7), new Vector2(2, 7), new Vector2(2, 3), new Vector2(0, 3) };
		List<Vector2> inset = Geometry2.InflatePolygon(dumbbell, -0.6f);
		Assert.InRange(inset.Max(p => p.X), 9f, 10f);
	}

	[Fact]
	public void TriangulateRegionCutsTheInnerRingOutAndRaisesTheOuterOne()
	{
		List<Triangle2> triangles = MeshBuilder.TriangulateRegion(Square(0, 0, 10), Square(3, 3, 4), 1f, 0f, false);
		Assert.Equal(84, triangles.Sum(Area), 3);
		foreach (Vector33 v in triangles.SelectMany(t => t.GetVertices()))
			Assert.Equal(v.X == 0 || v.X == 10 || v.Y == 0 || v.Y == 10 ? 1f : 0f, v.Z);
	}

	[Fact]
	public void TriangulateContoursCutsHolesAndReversesOnRequest()
	{
		var contours = new List<List<Vector2>> { Square(0, 0, 10), Enumerable.Reverse(Square(3, 3, 4)).ToList() };
		List<Triangle2> up = MeshBuilder.TriangulateContours(contours, 2f, false, true);
		Assert.Equal(84, up.Sum(Area), 3);
		Assert.All(up, t => Assert.Equal(2f, t.GetVertex0().Z));
		Assert.Equal(-84, MeshBuilder.TriangulateContours(contours, 2f, true, false).Sum(Area), 3);
	}

	[Fact]
	public void TriangulatePointsMarksTheHullEdges()
	{
		var points = new List<Vector33> { new Vector33(0, 0, 0), new Vector33(4, 0, 0), new Vector33(4, 4, 0), new Vector33(0, 4, 0), new Vector33(2, 2, 0) };
		List<TriangleEdge> triangles = MeshBuilder.TriangulatePoints(points);
		Assert.Equal(4, triangles.Count);
		Assert.All(triangles, t => Assert.Equal(1, new[] { t.IsFirstBoundary, t.IsSecondBoundary, t.IsThirdBoundary }.Count(b => b)));
	}
}
