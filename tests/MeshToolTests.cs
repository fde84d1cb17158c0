using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SkiaSharp;
using Xunit;

public class MeshToolTests
{
	private static List<Triangle2> Box(float size) => DocumentModelTests.BoxTriangles(size, size, size);

	internal static List<Triangle2> Moved(List<Triangle2> faces, Vector33 by) =>
		faces.Select(t => new Triangle2(t.GetVertex0() + by, t.GetVertex1() + by, t.GetVertex2() + by)).ToList();

	// Pick id 0, as in DocumentModelTests: the ids the jobs take come from Workspace.
	private static SurfaceMesh Surface(List<Triangle2> faces)
	{
		var mesh = new SurfaceMesh(0u, SKColors.Gray);
		mesh.LoadFaces(faces);
		return mesh;
	}

	// A 10 mm box whose every side is an n x n grid of squares, facing outwards.
	private static List<Triangle2> GridBox(int n)
	{
		Vector33 x = new Vector33(10, 0, 0), y = new Vector33(0, 10, 0), z = new Vector33(0, 0, 10), o = Vector33.Zero;
		var sides = new[] { (o, y, x), (z, x, y), (o, x, z), (y, z, x), (o, z, y), (x, y, z) };
		return sides.SelectMany(s => Grid(s.Item1, s.Item2, s.Item3, n)).ToList();
	}

	private static IEnumerable<Triangle2> Grid(Vector33 o, Vector33 u, Vector33 v, int n)
	{
		for (int i = 0; i < n; i++)
		{
			for (int j = 0; j < n; j++)
			{
				Vector33 p = o + u * ((float)i / n) + v * ((float)j / n), du = u / n, dv = v / n;
				yield return new Triangle2(p, p + du, p + du + dv);
				yield return new Triangle2(p, p + du + dv, p + dv);
			}
		}
	}

	// The hollow and shrink wrap jobs mesh a density field of the part at -wall and +offset. Build
	// logs each step's time under a hidden string, so its steps are run here in Build's order.
	// The surface lies at the offset from the box (inside for a wall, outside for a wrap) and faces
	// higher values, as the slice importers' solids need: the wrap faces outwards as it comes.
	// (Samples lying on the level give a few flat slivers, hence >= 0.)
	[Theory]
	[InlineData(-1f)]
	[InlineData(1f)]
	public void OffsetSurfaceLiesAtTheOffsetFacingOutwards(float offset)
	{
		var field = new DensitySource(Surface(Box(10)), 0.5f, true, offset);
		foreach (string step in new[] { "AllocateGrids", "ComputeDistances", "ComputeWindingCounts", "ApplySigns" })
		{
			typeof(DensitySource).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(field, null);
		}
		var mesher = new MarchingCubesMesher(field, offset, true);
		mesher.Generate();

		var points = new Vector34[mesher.VertexCount];
		foreach (KeyValuePair<Vector34, int> vertex in mesher.VertexIndices)
		{
			points[vertex.Value] = vertex.Key;
		}
		var centre = new Vector34(5, 5, 5);
		Assert.True(mesher.Triangles.Count > 100);
		foreach (Vector34 p in points)
		{
			// Signed distance to the box: outside the length past its faces, inside minus the depth.
			Vector34 q = new Vector34(Math.Abs(p.X - 5) - 5, Math.Abs(p.Y - 5) - 5, Math.Abs(p.Z - 5) - 5);
			double distance = new Vector34(Math.Max(q.X, 0), Math.Max(q.Y, 0), Math.Max(q.Z, 0)).Length() + Math.Min(Math.Max(q.X, Math.Max(q.Y, q.Z)), 0);
			Assert.Equal(offset, distance, 1);
		}
		foreach (FaceIndices f in mesher.Triangles)
		{
			Vector34 normal = Vector34.Cross(points[f.B] - points[f.A], points[f.C] - points[f.A]);
			Assert.True(Vector34.Dot(normal, points[f.A] - centre) >= 0);
		}
	}

	// Mesh checks: a closed box has no open edges, holes or flipped faces; without its top it has
	// four open edges in one flat hole; a face turned over is marked; two boxes are two shells.
	[Fact]
	public void MeshChecksFindHolesFlippedFacesAndShells()
	{
		SurfaceMesh closed = Surface(Box(10));
		closed.FindBoundaryLoops();
		closed.MarkSharpEdges();
		Assert.Empty(closed.NakedEdges);
		Assert.Empty(closed.PlanarHoles);
		Assert.Empty(closed.InvertedNormals);
		Assert.Equal(1, closed.LabelComponents(null).Item2);

		SurfaceMesh open = Surface(Box(10).Where((t, i) => i != 2 && i != 3).ToList());
		open.FindBoundaryLoops();
		Assert.Equal(4, open.NakedEdges.Count);
		Assert.Equal(4, Assert.Single(open.PlanarHoles).Count);
		Assert.Empty(open.NonPlanarHoles);

		List<Triangle2> faces = Box(10);
		faces[0] = new Triangle2(faces[0].GetVertex0(), faces[0].GetVertex2(), faces[0].GetVertex1());
		SurfaceMesh flipped = Surface(faces);
		flipped.MarkSharpEdges();
		Assert.Contains(0, flipped.InvertedNormals);

		Assert.Equal(2, Surface(Box(10).Concat(Moved(Box(4), new Vector33(20, 0, 0))).ToList()).LabelComponents(null).Item2);

		// A disc whose rim climbs a little at each of 40 steps and drops back at the last has a hole
		// that is not flat.
		var rim = Enumerable.Range(0, 40).Select(i => new Vector33(10 * (float)Math.Cos(i * Math.PI / 20), 10 * (float)Math.Sin(i * Math.PI / 20), i * 0.002f)).ToList();
		SurfaceMesh warped = Surface(Enumerable.Range(0, 40).Select(i => new Triangle2(Vector33.Zero, rim[i], rim[(i + 1) % 40])).ToList());
		warped.FindBoundaryLoops();
		Assert.Empty(warped.PlanarHoles);
		Assert.Equal(40, Assert.Single(warped.NonPlanarHoles).Count);
	}

	// An open box whose face beside the hole is turned over still gives its one hole: the chain
	// goes on from the far end of the edge it had to turn.
	[Fact]
	public void HoleEdgeTurnedOverStillClosesTheLoop()
	{
		List<Triangle2> faces = Box(10).Where((t, i) => i != 2 && i != 3).ToList();
		faces[3] = new Triangle2(faces[3].GetVertex0(), faces[3].GetVertex2(), faces[3].GetVertex1());
		SurfaceMesh open = Surface(faces);
		open.FindBoundaryLoops();
		Assert.Equal(4, Assert.Single(open.PlanarHoles).Count);
	}

	// The island job hands on each shell's lowest corners in world space: a box on the plate and
	// one floating at 5 mm give four each.
	[Fact]
	public void IslandJobFindsTheLowestCornersOfEachShell()
	{
		var part = new StlModel("a", Surface(Box(10).Concat(Moved(Box(4), new Vector33(20, 0, 5))).ToList()));
		bool finished = false;
		var job = new IslandBuilder(null, (cancelled, message) => finished = !cancelled, part, false, false, false, false);
		job.Start(true);
		Assert.True(finished);
		List<IslandBuilder.ZMinimum> minima = Assert.Single(job.islandsByPart.Values);
		Assert.Equal(new[] { 0f, 0f, 0f, 0f, 5f, 5f, 5f, 5f }, minima.Select(m => m.worldPosition.Z).OrderBy(z => z));
	}

	// The island job's islands and cups, on the part's slices 0.5 mm apart, each linked to those it
	// joins below and above (the builder's own steps: its set-up logs under hidden strings). A stub
	// hanging from an arm is an island up to where it joins the arm; a hole closed below is a cup,
	// one open below is none.
	[Fact]
	public void IslandsHangFreeUpToTheirJoinAndCupsAreClosedBelow()
	{
		Func<int, int, int, bool> solid = (x, y, z) => x >= 0 && y >= 0 && z >= 0 && (y < 2 && z < 10 && (x < 2 || x < 10 && z >= 8 || x >= 8 && x < 10 && z >= 4)
			|| x >= 12 && x < 26 && x != 18 && x != 19 && y < 6 && z < 6 && !(y >= 2 && y < 4 && (x == 14 || x == 15) && z >= 2 || y >= 2 && y < 4 && (x == 22 || x == 23)));
		var faces = new List<Triangle2>();
		var sides = new[] { Vector33.UnitX, -Vector33.UnitX, new Vector33(0, 1, 0), new Vector33(0, -1, 0), Vector33.UnitZ, -Vector33.UnitZ };
		for (int x = 0; x < 26; x++)
			for (int y = 0; y < 6; y++)
				for (int z = 0; z < 10; z++)
					foreach (Vector33 side in sides.Where(d => solid(x, y, z) && !solid(x + (int)d.X, y + (int)d.Y, z + (int)d.Z)))
					{
						Vector33 c = new Vector33(x + 0.5f, y + 0.5f, z + 0.5f) + side * 0.5f, u = side.X != 0 ? new Vector33(0, 0.5f, 0) : new Vector33(0.5f, 0, 0), v = Vector33.Cross(side, u);
						faces.Add(new Triangle2(c - u - v, c + u - v, c + u + v));
						faces.Add(new Triangle2(c - u - v, c + u + v, c - u + v));
					}
		SurfaceMesh mesh = Surface(faces);
		var slices = new ContourBuilder(Guid.NewGuid(), mesh) { trimIndices = true };
		Action<string, object> set = (name, value) => typeof(ContourBuilder).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(slices, new[] { value });
		set("SetSlicedVertices", mesh.GetVertices().Select(p => new Vector34(p.X, p.Y, p.Z)).ToArray());
		set("SetFaceNormals", mesh.GetFaceNormals2D());
		set("SetLevelTriangles", Enumerable.Range(0, 20).Select(i => Enumerable.Range(0, mesh.GetTriangles().Length).ToList()).ToArray());
		slices.SetContours(Enumerable.Range(0, 20).Select(i => new List<Contour>()).ToArray());
		foreach (string step in new[] { "SliceLevel", "LinkLevel" })
		{
			for (int i = 0; i < 20; i++)
			{
				typeof(ContourBuilder).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(slices, step == "SliceLevel" ? new object[] { 0.25 + i * 0.5, i } : new object[] { i, null });
			}
		}
		MethodInfo find = typeof(IslandBuilder).GetMethod("FindGroups", BindingFlags.Static | BindingFlags.NonPublic);
		foreach (var (holes, x, bottom) in new[] { (false, 8, 4.25), (true, 14, 2.25) })
		{
			IslandGroup group = Assert.Single((List<IslandGroup>)find.Invoke(null, new object[] { slices.GetContours(), holes }));
			Assert.Equal(Enumerable.Range(0, 8).Select(i => bottom + i * 0.5), group.Islands.Select(c => c.Height));
			Assert.All(group.Islands, c => Assert.Equal(x, c.BoundsMin.X));
		}
	}

	// Plane cut repair (StrokeGrouper.GroupStrokes): a piece without a hole is reported and kept as
	// it is. (An open piece's cap is built as a new mesh, whose pick ids come from Workspace.)
	[Fact]
	public void PlaneCutRepairReportsAClosedPieceAndKeepsIt()
	{
		ChangeState closed = GarleRio.StrokeGrouper.GroupStrokes(Surface(Box(10)));
		Assert.True(closed.HasChanges);
		Assert.Equal(ResourceStrings.GroupingStrokes(), closed.Label);
		Assert.Null(closed.SecondaryItem);
	}

	// Text outlines (Contourer): twelve letters with fifteen holes between them use up the labels
	// counting down from 255, so the last hole would be labelled 0 like the gap itself. Every
	// letter and hole still gets its own label, and tracing ends.
	[Fact]
	public void TextOutlinesLabelEveryLetterAndHoleApart()
	{
		byte[] pixels = new byte[97 * 15];
		for (int letter = 0; letter < 12; letter++)
		{
			int left = 1 + letter * 8, bottom = letter < 3 ? 13 : 7;
			for (int x = left; x < left + 7; x++)
			{
				for (int y = 1; y <= bottom; y++)
				{
					if (x == left || x == left + 6 || y == 1 || y == 7 || y == 13)
					{
						pixels[y * 97 + x] = 255;
					}
				}
			}
		}
		var outlines = new Contourer(97, 15, pixels);
		Assert.True(System.Threading.Tasks.Task.Run(() => { outlines.TraceRegions(); outlines.FillGaps(); }).Wait(10000));
		Assert.Equal(12, outlines.GetRegions().Count);
		List<Hole> holes = outlines.GetRegions().SelectMany(r => r.GetHoles()).ToList();
		Assert.Equal(15, holes.Count);
		List<byte> labels = outlines.GetRegions().Select(r => r.GetColor()).Concat(holes.Select(h => h.GetKind())).ToList();
		Assert.Equal(27, labels.Distinct().Count());
		Assert.DoesNotContain((byte)0, labels);
		Assert.DoesNotContain((byte)50, labels);
		Assert.All(holes, h => Assert.Equal(25, outlines.CountValue(h.GetKind())));
	}

	// The reduce job: half the faces of a finely split box go, on a copy handed back as an undo
	// step, and the box stays closed and the same size; with borders kept, the open edge of a
	// split square does not move.
	[Fact]
	public void ReduceHalvesTheFacesAndKeepsShapeAndBorders()
	{
		var part = new StlModel("a", Surface(GridBox(4)));
		ActionBatch steps = null;
		new MeshSimplifier((m, c, l, s) => { }, (cancelled, result, message) => steps = (ActionBatch)result, new List<StlModel> { part }, 50, false).Start(true);
		Mesh2 box = ((TrackController)Assert.Single(steps.Children)).GetSelectedItems()[0];
		Assert.Equal(192, part.GetMeshItems()[0].GetFaces().Length);
		Assert.InRange(box.GetFaces().Length, 80, 96);
		Assert.Empty(box.NakedEdges);
		Assert.Equal(Vector33.Zero, box.GetBounds().GetMin());
		Assert.Equal(new Vector33(10, 10, 10), box.GetBounds().GetMax());

		SurfaceMesh square = Surface(Grid(Vector33.Zero, new Vector33(10, 0, 0), new Vector33(0, 10, 0), 4).ToList());
		Vector33[] border = square.GetVertices().Where(p => p.X % 10 == 0 || p.Y % 10 == 0).ToArray();
		Simplifier.Reduce(square, 50, true);
		Assert.True(square.GetFaces().Length < 32);
		Assert.All(border, p => Assert.Contains(p, square.GetVertices()));
		Assert.Equal(16, square.NakedEdges.Count);
	}
}
