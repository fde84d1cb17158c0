using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.code;
using MiteZa.objects;
using SkiaSharp;
using Xunit;

// The placement jobs all reach Workspace (or a hidden string) around their transforms, so each test
// runs the steps the job runs, in its order, and leaves out the Workspace calls (flags, refresh).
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
		Mesh2 mesh = part.wel().First();
		return mesh.wzd(mesh.GetVertices().First(v => (v - loaded).Length() < 1e-4f));
	}

	private static void Near(Vector33 expected, Vector33 actual)
	{
		Assert.True((expected - actual).Length() < 1e-3f, $"expected {expected}, got {actual}");
	}

	// Auto-orientation, largest flat surface (PlacementSolver.Run): PlaceByGrid turns the largest
	// coplanar faces down; Run applies that turn and lifts the lowest point onto zOffset. A 2 x 10 x 10
	// slab standing on its edge ends lying on a 10 x 10 face.
	[Fact]
	public void AutoOrientLaysTheLargestFaceDown()
	{
		StlModel part = Box(2, 10, 10);
		Mesh2 mesh = part.wel().First();
		var solver = new PlacementSolver((m, v, max, s) => { }, (ok, m) => { }, new MiteZa.fsettings.Machine { SizeX = 100, SizeY = 100, SizeZ = 100 },
			new List<StlModel> { part }, 8, OptimizationGoal.LargestFlatSurface, 45f, 0f);

		MeshSettings best = solver.PlaceByGrid(mesh, part);
		Assert.Equal(2f, best.MaxBounds.Z - best.MinBounds.Z, 3);
		mesh.xae(mesh.xaf(false).qpq() * Matrix4.qqf(mesh.xaf(false).qpw()) * best.transform);
		mesh.Translate(0f, 0f, -best.MinBounds.Z + 0.5f);
		part.ComputeBounds();

		Near(new Vector33(10, 10, 2), part.GetBounds().GetSize());
		Assert.Equal(0.5f, part.GetMinZ(), 3);
	}

	// Arrange, rectangular (ImportPlacementJob.Run): footprints, largest first, each go through
	// PlacementSolver2.Arrange against those placed before, and the part moves from its old box
	// centre to the answer. No two parts overlap, all lie on the plate, kept the margin apart.
	[Fact]
	public void ArrangedPartsKeepApartOnThePlate()
	{
		var parts = new List<StlModel> { Box(20, 20, 5), Box(30, 10, 5), Box(20, 20, 5), Box(40, 40, 5), Box(10, 10, 5) };
		var plate = new BoundingBox(new Vector2(-50f, -50f), new Vector2(50f, 50f));
		List<BoundingBox> boxes = parts.Select(p => new BoundingBox(p.abmc().xqy().abvm(), p.abmc().xqw().abvm(), p.__n8761370d600beaf104d18dc0()))
			.OrderByDescending(b => b.Size.abxn()).ToList();
		var placed = new List<BoundingBox>();
		foreach (BoundingBox box in boxes)
		{
			Vector33 centerOffset = new Vector33(-box.Center.X, -box.Center.Y, 0f);
			Vector2 position = new PlacementSolver2(box, placed, plate, ImportPartPlacement.AutoArrangeBottomLeft, 2f).Arrange();
			StlModel part = parts.First(p => p.__n8761370d600beaf104d18dc0() == box.Key);
			part.Transform(centerOffset + new Vector33(0f, 0f, -part.abmc().xqy().Z) + new Vector33(position.X, position.Y, 0f));
			placed.Add(box);
		}

		Near(new Vector33(-49, -49, 0), parts[3].GetBounds().GetMin());
		foreach (StlModel a in parts)
		{
			BoundingBox2 box = a.GetBounds();
			Assert.True(box.GetMin().X >= -50f && box.GetMin().Y >= -50f && box.GetMax().X <= 50f && box.GetMax().Y <= 50f, $"{box.GetMin()} {box.GetMax()} off the plate");
			foreach (StlModel b in parts.Where(b => b != a))
			{
				BoundingBox2 other = b.GetBounds();
				Assert.True(box.GetMax().X + 2f <= other.GetMin().X + 1e-3f || other.GetMax().X + 2f <= box.GetMin().X + 1e-3f
					|| box.GetMax().Y + 2f <= other.GetMin().Y + 1e-3f || other.GetMax().Y + 2f <= box.GetMin().Y + 1e-3f, $"{box.GetMin()} overlaps {other.GetMin()}");
			}
		}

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

	// Orient to plane (OrientToPlaneCommand.Execute): a plane is fitted to the picked points, its
	// normal is turned to the side the picks' End vectors face, then onto -Z about the centre, and
	// the part is put on the plate. Picks on the x = 10 side with outward Ends lay that side down.
	[Fact]
	public void OrientToPlaneLaysThePickedSideDown()
	{
		StlModel part = Box(10, 20, 30);
		var starts = new List<Vector33> { new Vector33(10, 2, 3), new Vector33(10, 15, 4), new Vector33(10, 8, 25), new Vector33(10, 18, 20) };
		Vector33 sum = Vector33.UnitX * starts.Count;

		SlicePlane? plane = GeometryQueries.FitPlane(starts);
		Assert.True(plane.HasValue);
		Vector33 normal = plane.Value.GetNormal();
		if (MathHelper.yhc(sum, plane.Value.GetNormal()) > 90f)
		{
			normal = plane.Value.GetNormal() * -1f;
		}
		part.ApplyMatrix(Mate.AxisRotation(normal, new Vector33(0f, 0f, -1f), part.abma().xra()));
		part.abnk(0f);

		Near(new Vector33(30, 20, 10), part.GetBounds().GetSize());
		Assert.Equal(0f, Corner(part, new Vector33(10, 0, 0)).Z, 3);
		Assert.Null(GeometryQueries.FitPlane(new List<Vector33> { Vector33.Zero, Vector33.UnitX, 2f * Vector33.UnitX }));
	}

	// Move to height (CommandTool.MoveToHeight): each part gets a StyleApplier nudging it along Z by
	// the height less its bottom; its Redo moves the part and rebuilds the box before it reaches
	// Workspace. The part's bottom ends at the height, up or down, with X and Y kept.
	[Fact]
	public void MoveToHeightPutsTheBottomAtTheHeight()
	{
		StlModel part = Box(10, 10, 10);
		foreach (float height in new[] { 5f, 2f })
		{
			part.AddModifyTrl(height - part.GetMinZ(), false);
			part.AddModifyStl(false);
			Near(new Vector33(0, 0, height), part.GetBounds().GetMin());
		}
	}

	// Scale (ScalePanel.ApplyScale): the part is scaled about its centre, then moved so its bottom
	// stays where it was. A single-axis mode scales that axis only.
	[Fact]
	public void ScaleKeepsTheBottomInPlace()
	{
		StlModel part = Part(BoxTriangles(new Vector33(0, 0, 5), new Vector33(10, 20, 35)));
		foreach (var (fx, fy, fz) in new[] { (2f, 2f, 2f), (1f, 1f, 0.5f) })
		{
			float oldz = part.abmc().xqy().Z;
			Vector33 center = part.abma().xra();
			Vector33 zd = Vector33.abvj(new Vector33(0, 0, oldz), Mate.Displacement(fx, fy, fz, center));
			part.__n15abcfad9c3fa3773d8fa7ab(fx, fy, fz, center);
			foreach (Mesh2 mesh in part.wel())
			{
				mesh.xab(new Vector33(0, 0, oldz - zd.Z));
			}
			part.ComputeBounds();
			Assert.Equal(5f, part.GetMinZ(), 3);
		}
		Near(new Vector33(20, 40, 30), part.GetBounds().GetSize());
		Near(new Vector33(5, 10, 20), part.GetBounds().GetCenter());
	}

	// Undo and redo of placing (Workspace.EndUndoStep): a change made while Workspace.isAutoRotate
	// (Mesh2.RecordsChanges) is set is pending, and so is a gumball drag, which moves the part as it
	// goes, once EndDrag hands it to ApplyTransform; BuildItemSetFor gives each mesh with a pending
	// change a CopyTransformAction, whose Apply commits it, Undo takes that change back alone and Redo
	// makes it again. A move made outside (an undo step's own) leaves nothing pending.
	[Fact]
	public void UndoAndRedoTakeBackOneStep()
	{
		StlModel part = Box(10, 10, 10);
		Mesh2 mesh = part.wel().First();
		// CopyTransformAction's Apply and Redo commit the step's matrix, its Undo the inverse.
		Func<Matrix4> endUndoStep = () =>
		{
			Mesh2.RecordsChanges = false;
			Matrix4 change = mesh.GetTransform();
			mesh.CommitTransform(change);
			return change;
		};
		Action<Vector33, float> at = (min, size) =>
		{
			part.ComputeBounds();
			Near(min, part.GetBounds().GetMin());
			Assert.Equal(size, part.GetBounds().GetSize().X, 3);
		};

		part.Transform(10f, 0f, 0f);
		Mesh2.RecordsChanges = true;
		part.ApplyTransform(Matrix4.CreateTranslation(10f, 0f, 0f), false);
		Matrix4 drag = endUndoStep();
		at(new Vector33(10, 0, 0), 10f);
		Mesh2.RecordsChanges = true;
		part.Scale(2f, 2f, 2f, part.GetCenterPosition());
		Matrix4 scale = endUndoStep();
		at(new Vector33(5, -5, -5), 20f);

		mesh.CommitTransform(scale.Inverted());
		at(new Vector33(10, 0, 0), 10f);
		mesh.CommitTransform(drag.Inverted());
		at(Vector33.Zero, 10f);
		mesh.CommitTransform(drag);
		mesh.CommitTransform(scale);
		at(new Vector33(5, -5, -5), 20f);
		part.Transform(1f, 0f, 0f);
		Assert.Equal(Matrix4.Identity, mesh.GetTransform());
	}

	// Turning (KeyboardController's step, NestingPlanner, the gumball): the angles are degrees, so a
	// turn of 90 about Z lays a 10 x 20 x 30 box's long side along X, about the same centre.
	[Fact]
	public void TurnsAreInDegrees()
	{
		StlModel part = Box(10, 20, 30);
		part.__n2c26aef885d066bec4d578bb(0f, 0f, 90f, part.GetCenterPosition());
		part.ComputeBounds();
		Near(new Vector33(20, 10, 30), part.GetBounds().GetSize());
		Near(new Vector33(5, 10, 15), part.GetBounds().GetCenter());
	}

	// Mirror (MirrorViewController): in place, the part is mirrored about its centre over the flipped
	// axes, then moved down by the mirrored bottom (plus its height when Z flips). A part on the plate
	// keeps its bounds and stays on it, with its corners swapped over.
	[Fact]
	public void MirrorSwapsThePartOverItsCentre()
	{
		foreach (var (doX, doY, doZ) in new[] { (-1, 1, 1), (1, 1, -1) })
		{
			StlModel part = Box(10, 20, 30);
			Vector33 pivot = part.GetTransform().GetScale();
			Vector33 bottom = Vector33.Transform(new Vector33(0, 0, part.getBoundary().GetMin().Z), Mate.Displacement(doX, doY, doZ, pivot));
			float z = doZ < 0 ? part.getBoundary().GetMax().Z - part.getBoundary().GetMin().Z : 0f;
			part.Mirror(doX, doY, doZ, pivot);
			foreach (Mesh2 mesh in part.GetItems())
			{
				mesh.Translate(new Vector33(0, 0, -bottom.Z + z));
			}
			part.ComputeBounds();

			Near(Vector33.Zero, part.GetBounds().GetMin());
			Near(new Vector33(10, 20, 30), part.GetBounds().GetMax());
			Near(new Vector33(doX < 0 ? 10 : 0, 0, doZ < 0 ? 30 : 0), Corner(part, Vector33.Zero));
		}

		// As copies: the clone is mirrored about the source's centre, moved its size along the flipped
		// axes so it stands beside the source, and its faces turned so that they face outward again.
		StlModel source = Box(10, 20, 30);
		StlModel copy = source.getDeepClone();
		copy.Mirror(-1, 1, 1, source.GetTransform().GetScale());
		copy.Stretch(source.getBoundary().GetSize().X, 0f, 0f);
		copy.InvertNormals();
		copy.checkEdges(true);
		copy.ComputeBounds();
		Near(new Vector33(10, 0, 0), copy.GetBounds().GetMin());
		Near(new Vector33(20, 0, 0), Corner(copy, Vector33.Zero));
		Near(Vector33.Zero, source.GetBounds().GetMin());
		Mesh2 mirrored = copy.GetItems()[0];
		for (int face = 0; face < mirrored.GetTriangleCount(); face++)
		{
			Vector33[] t = mirrored.GetTriangle(face);
			Vector33 outward = (t[0] + t[1] + t[2]) / 3f - copy.GetBounds().GetCenter();
			Assert.True(Vector33.Dot(mirrored.GetFaceNormal(face), outward) > 0f, $"face {face} faces inward");
			Assert.True(Vector33.Dot(Vector33.Cross(t[1] - t[0], t[2] - t[0]), outward) > 0f, $"face {face} is wound inward");
		}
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
			Mesh2 mesh = part.wel().First();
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
		Mesh2 mesh = part.wel().First();
		int[] groups = Enumerable.Range(0, mesh.wxd().Length).Select(i => i < 12 ? 0 : 1).ToArray();
		List<BeamGridSampler> found = null;
		var search = new OrientationSearch((m, v, max, s) => { }, (cancelled, result, message) => found = (List<BeamGridSampler>)result,
			SearchAccuracy.Fast, part, mesh.wxb(), 1f, 0, groups, 2);
		search.Start(true);

		BeamGridSampler reference = Assert.Single(found);
		Assert.Equal(0, reference.GroupId);
		Assert.Equal(600f, reference.SampleRadius, 2);
		Assert.Equal(Matrix4.qnm, reference.SampleMode);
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
		List<Vector2> outline = part.abno(out bool isOpen, false, 100);
		if (outline[0] == outline[outline.Count - 1])
		{
			outline.RemoveAt(0);
		}
		List<Vector2> expanded = Geometry2.jpz(outline, 1f);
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
		double shapeArea = Math.Abs(Geometry2.jpu(shape.GetPoints()));
		Assert.InRange(shapeArea, 260.0, 264.0);

		var plate = new List<Point2D> { new Point2D(50, 0), new Point2D(50, 50), new Point2D(-50, 50), new Point2D(-50, -50), new Point2D(50, -50) };
		shape.Translate(new Point2D(-49, -49));
		shape.Translate(new Point2D(-0.1f, 0d));
		List<List<Point2D>> free = Geometry2.jqa(new List<List<Point2D>> { plate }, shape.GetPoints(), 1000000);
		Assert.InRange(Math.Abs(Geometry2.jpu(Assert.Single(free))), 10000.0 - shapeArea, 10000.0 - shapeArea + 2.2);
	}
}
