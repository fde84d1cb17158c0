using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.code;
using MiteZa.objects;
using SkiaSharp;
using Xunit;

// The placement jobs all reach Workspace (or a hidden string) around their transforms; a test calls
// the job's own method where it runs here, else keeps to the rule of the job that is reached.
public class PlacementTests
{
	// Closed boxes from min to max, built from loose triangles as the importers do.
	private static List<Triangle2> BoxTriangles(Vector33 min, Vector33 max) =>
		MeshToolTests.Moved(DocumentModelTests.BoxTriangles(max.X - min.X, max.Y - min.Y, max.Z - min.Z), min);

	private static StlModel Part(params List<Triangle2>[] shells)
	{
		var mesh = new SurfaceMesh(0u, SKColors.Gray);
		mesh.LoadFaces(shells.SelectMany(s => s).ToList());
		return new StlModel("part", mesh);
	}

	private static StlModel Box(float x, float y, float z) => Part(BoxTriangles(Vector33.Zero, new Vector33(x, y, z)));

	// Where a corner the part was loaded with lies now.
	private static Vector33 Corner(StlModel part, Vector33 loaded)
	{
		Mesh2 mesh = part.GetMeshItems().First();
		return mesh.LocalToWorld(mesh.GetVertices().First(v => (v - loaded).Length() < 1e-4f));
	}

	private static void Near(Vector33 expected, Vector33 actual)
	{
		Assert.True((expected - actual).Length() < 1e-3f, $"expected {expected}, got {actual}");
	}

	// Auto-orientation, largest flat surface: PlacementSolver.Run stops at its first line (the
	// thread culture, a hidden string), so only its rule PlaceByGrid is reached here: the turn it
	// gives lays the largest coplanar faces down, so a 2 x 10 x 10 slab standing on its edge comes
	// out 10 x 10 x 2.
	[Fact]
	public void AutoOrientLaysTheLargestFaceDown()
	{
		StlModel part = Box(2, 10, 10);
		var solver = new PlacementSolver((m, v, max, s) => { }, (ok, m) => { }, new MiteZa.fsettings.Machine { SizeX = 100, SizeY = 100, SizeZ = 100 },
			new List<StlModel> { part }, 8, OptimizationGoal.LargestFlatSurface, 45f, 0f);
		MeshSettings best = solver.PlaceByGrid(part.GetMeshItems().First(), part);
		Near(new Vector33(10, 10, 2), best.MaxBounds - best.MinBounds);
	}

	// Arrange, rectangular: ImportPlacementJob reaches Workspace from its constructor on, so only its
	// rule PlacementSolver2.Arrange is reached here: each footprint, largest first, moves against
	// those placed before, grown by the margin, so no two overlap, all lie on the plate, kept the
	// margin apart, the first in the anchor's corner.
	[Fact]
	public void ArrangedPartsKeepApartOnThePlate()
	{
		var plate = new BoundingBox(new Vector2(-50f, -50f), new Vector2(50f, 50f));
		var placed = new List<BoundingBox>();
		foreach (Vector2 size in new[] { new Vector2(40f, 40f), new Vector2(30f, 10f), new Vector2(20f, 20f), new Vector2(20f, 20f), new Vector2(10f, 10f) })
		{
			var box = new BoundingBox(Vector2.Origin, size);
			Vector2 centre = new PlacementSolver2(box, placed, plate, ImportPartPlacement.AutoArrangeBottomLeft, 2f).Arrange();
			Assert.Equal(centre, box.Center);
			Assert.True(box.Min.X >= -50f && box.Min.Y >= -50f && box.Max.X <= 50f && box.Max.Y <= 50f, $"{box.Min} {box.Max} off the plate");
			Assert.Equal(size + new Vector2(2f, 2f), box.Size);
			foreach (BoundingBox other in placed)
			{
				Assert.True(box.Max.X <= other.Min.X + 1e-3f || other.Max.X <= box.Min.X + 1e-3f || box.Max.Y <= other.Min.Y + 1e-3f || other.Max.Y <= box.Min.Y + 1e-3f, $"{box.Min} overlaps {other.Min}");
			}
			placed.Add(box);
		}
		Assert.Equal(new Vector2(-50f, -50f), placed[0].Min);

		// Centred arranging takes the free spot nearest the centre, also against the middle of an
		// edge of a box placed before (here the second box's bottom edge).
		var centred = new List<BoundingBox>();
		var spots = new List<Vector2>();
		foreach (BoundingBox box in new[] { new BoundingBox(Vector2.Origin, new Vector2(15f, 25f)), new BoundingBox(Vector2.Origin, new Vector2(15f, 25f)), new BoundingBox(Vector2.Origin, new Vector2(25f, 6f)) })
		{
			spots.Add(new PlacementSolver2(box, centred, plate, ImportPartPlacement.AutoArrange, 0f).Arrange());
			centred.Add(box);
		}
		Assert.Equal(new[] { new Vector2(0f, 0f), new Vector2(-15f, 0f), new Vector2(-2.5f, -15.5f) }, spots);
	}

	// Orient to face (OrientToFaceTool.HandleFaceClick): the picked face is turned to -Z about the
	// part's centre, then the part is put on the plate. A pick on the x = 10 side of a 10 x 20 x 30 box
	// lays that side down.
	[Fact]
	public void OrientToFaceLaysThePickedFaceDown()
	{
		StlModel part = Box(10, 20, 30);
		part.FaceToZAxis(new Vector33(10f, 5f, 5f), new Vector33(0f, 0f, -1f), part.GetTransform().GetRotation());
		part.PlaceOnPlatform(0f);

		Near(new Vector33(30, 20, 10), part.GetBounds().GetSize());
		Assert.Equal(0f, Corner(part, new Vector33(10, 0, 0)).Z, 3);
		Assert.Equal(0f, Corner(part, new Vector33(10, 20, 30)).Z, 3);
	}

	// Orient to plane: OrientToPlaneCommand.Execute reaches Workspace (isAutoRotate) before it
	// turns the part, so only its rule GeometryQueries.FitPlane is reached here: points picked on
	// the x = 10 side give a plane whose normal lies along X; points on one line give none.
	[Fact]
	public void OrientToPlaneLaysThePickedSideDown()
	{
		var starts = new List<Vector33> { new Vector33(10, 2, 3), new Vector33(10, 15, 4), new Vector33(10, 8, 25), new Vector33(10, 18, 20) };
		Vector33 normal = GeometryQueries.FitPlane(starts).Value.GetNormal();
		Near(Vector33.UnitX, normal.X > 0f ? normal : normal * -1f);
		Assert.Null(GeometryQueries.FitPlane(new List<Vector33> { Vector33.Zero, Vector33.UnitX, 2f * Vector33.UnitX }));
	}

	// Scale and mirror: ScalePanel.ApplyScale and MirrorViewController reach Workspace
	// (isAutoRotate, the selection) before they change a part, so only their rule Mate.Displacement
	// is reached here: it scales, or with -1 mirrors, about the reference point, which stays put.
	[Fact]
	public void ScaleAndMirrorKeepTheReferencePoint()
	{
		Vector33 centre = new Vector33(5, 10, 20);
		Near(new Vector33(-15, 30, 25), Vector33.Transform(new Vector33(15, 20, 30), Mate.Displacement(-2f, 2f, 0.5f, centre)));
		Near(centre, Vector33.Transform(centre, Mate.Displacement(-2f, 2f, 0.5f, centre)));
	}

	// Turning (KeyboardController's step, NestingPlanner, the gumball): the angles are degrees, so a
	// turn of 90 about Z lays a 10 x 20 x 30 box's long side along X, about the same centre.
	[Fact]
	public void TurnsAreInDegrees()
	{
		StlModel part = Box(10, 20, 30);
		part.Move(0f, 0f, 90f, part.GetCenterPosition());
		part.ComputeBounds();
		Near(new Vector33(20, 10, 30), part.GetBounds().GetSize());
		Near(new Vector33(5, 10, 15), part.GetBounds().GetCenter());
	}

	// Z-bleed correction in slicing (ShapeModifier, a pre-step of SliceService): before slicing the
	// corners of downward faces go up by the correction, after it they come back. With ignore-bottom
	// the part's lowest level stays; a floating block's underside still goes up.
	[Fact]
	public void ZBleedLiftsDownwardFaces()
	{
		foreach (bool ignoreBottom in new[] { false, true })
		{
			StlModel part = Part(BoxTriangles(Vector33.Zero, new Vector33(10, 10, 10)), BoxTriangles(new Vector33(20, 0, 5), new Vector33(30, 10, 10)));
			Mesh2 mesh = part.GetMeshItems().First();
			int[] corners = new[] { Vector33.Zero, new Vector33(20, 0, 5), new Vector33(30, 10, 10) }
				.Select(c => Array.FindIndex(mesh.GetVertices(), v => (v - c).Length() < 1e-4f)).ToArray();
			var step = new ShapeModifier(0.5f, ignoreBottom);
			step.ExportStl(part);
			Assert.Equal(new[] { ignoreBottom ? 0f : 0.5f, 5.5f, 10f }, corners.Select(i => (float)Math.Round(mesh.GetVertex(i).Z, 3)));
			step.ImportStl(part);
			Assert.Equal(new[] { 0f, 5f, 10f }, corners.Select(i => (float)Math.Round(mesh.GetVertex(i).Z, 3)));
		}
	}

	// Matching shells (OrientationSearch.Run): each face is scored by its area and the scores summed
	// per shell; a shell whose total differs from the reference's by the tolerance (a percentage) or
	// more is not searched, so a 10 x 10 x 20 block beside a 10 x 10 x 10 reference leaves only the
	// reference, unturned, with its box and grid. (A matching shell's search reaches a hidden string.)
	[Fact]
	public void ShapeSearchLeavesOutShellsOfAnotherArea()
	{
		StlModel part = Part(BoxTriangles(Vector33.Zero, new Vector33(10, 10, 10)), BoxTriangles(new Vector33(20, 0, 0), new Vector33(30, 10, 20)));
		Mesh2 mesh = part.GetMeshItems().First();
		int[] groups = Enumerable.Range(0, mesh.GetFaces().Length).Select(i => i < 12 ? 0 : 1).ToArray();
		List<BeamGridSampler> found = null;
		var search = new OrientationSearch((m, v, max, s) => { }, (cancelled, result, message) => found = (List<BeamGridSampler>)result,
			SearchAccuracy.Fast, part, mesh.GetVertices(), 1f, 0, groups, 2);
		search.Start(true);

		BeamGridSampler reference = Assert.Single(found);
		Assert.Equal(0, reference.GroupId);
		Assert.Equal(600f, reference.SampleRadius, 2);
		Assert.Equal(Matrix4.IdentityMatrix, reference.SampleMode);
		Near(new Vector33(10, 10, 10), reference.GridSetup.GetMax());
		Assert.Equal(600f, reference.Grid.Cast<float>().Sum(), 2);
	}

	// Nesting, irregular shapes (NestingPlanner): a part's outline seen from above is grown by the
	// margin and thinned into the shape to place (BuildShapes); a placed shape is cut out of the free
	// plate area where it was put against the edge (PlaceShape). Finding the spot (RoutePlanner) ends
	// at a hidden string in its log line.
	[Fact]
	public void NestingShapeKeepsTheMarginAndIsCutFromThePlate()
	{
		StlModel part = Box(10, 20, 5);
		List<Vector2> outline = part.GetFootprintOutline(out bool isOpen, false, 100);
		if (outline[0] == outline[outline.Count - 1])
		{
			outline.RemoveAt(0);
		}
		List<Vector2> expanded = Geometry2.InflatePolygon(outline, 1f);
		var simplified = new List<Vector2>();
		PolylineTools.SimplifyByHalves(expanded, 1f / 3f, simplified);
		List<Vector2> thinned = PolylineTools.ThinByAngle(PolylineTools.ThinByDistance(simplified, 1f / 30f), 5f);
		var shape = new Polygon(SKColors.Orange);
		shape.SetPoints(thinned.Select(p => new Point2D(p.X, (double)p.Y)).ToList());
		shape.RebuildEdges();

		Assert.Equal(-1.0, shape.GetPoints().Min(p => p.X), 2);
		Assert.Equal(11.0, shape.GetPoints().Max(p => p.X), 2);
		Assert.Equal(-1.0, shape.GetPoints().Min(p => p.Y), 2);
		Assert.Equal(21.0, shape.GetPoints().Max(p => p.Y), 2);
		double shapeArea = Math.Abs(Geometry2.SignedArea(shape.GetPoints()));
		Assert.InRange(shapeArea, 260.0, 264.0);

		var plate = new List<Point2D> { new Point2D(50, 0), new Point2D(50, 50), new Point2D(-50, 50), new Point2D(-50, -50), new Point2D(50, -50) };
		shape.Translate(new Point2D(-49, -49));
		shape.Translate(new Point2D(-0.1f, 0d));
		List<List<Point2D>> free = Geometry2.SubtractPathFromPolygons(new List<List<Point2D>> { plate }, shape.GetPoints(), 1000000);
		Assert.InRange(Math.Abs(Geometry2.SignedArea(Assert.Single(free))), 10000.0 - shapeArea, 10000.0 - shapeArea + 2.2);
	}
}
