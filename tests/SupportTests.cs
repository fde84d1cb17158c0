using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.objects;
using SkiaSharp;
using Xunit;

public class SupportTests
{
	// The feet connector's minimal bars join every foot by the shortest route: four feet on a 10 x 2
	// rectangle get three bars (2 + 10 + 2), never the long diagonal, all lying on the plate.
	[Fact]
	public void MinimalFeetConnectorJoinsFeetByShortestBars()
	{
		var feet = new List<Vector33> { new Vector33(0f, 0f, 1f), new Vector33(10f, 2f, 1f), new Vector33(0f, 2f, 1f), new Vector33(10f, 0f, 1f) };
		List<Edge2> bars = Model3DHelper.GetContour(feet);
		Assert.Equal(3, bars.Count);
		Assert.Equal(14f, bars.Sum(b => (b.B - b.A).Length()), 3);
		Assert.All(bars, b => Assert.True(b.A.Z == 0f && b.B.Z == 0f));
		Assert.Empty(Model3DHelper.GetContour(feet.Take(1).ToList()));
	}

	// Round support and drainage shapes are revolved profiles: a wall going up at radius 1, turned
	// in 32 steps, gives two triangles a step, all facing away from the axis.
	[Fact]
	public void RevolvedProfileFacesOutward()
	{
		var profile = new List<Vector33> { new Vector33(1f, 0f, 0f), new Vector33(1f, 0f, 1f) };
		List<Triangle2> faces = BeamFactory.CreateRevolved(32, Vector33.Empty2, Vector33.UnitZ, profile, null);
		Assert.Equal(64, faces.Count);
		foreach (Triangle2 face in faces)
		{
			Vector33 normal = Vector33.Cross(face.GetVertex1() - face.GetVertex0(), face.GetVertex2() - face.GetVertex0());
			Vector33 centre = (face.GetVertex0() + face.GetVertex1() + face.GetVertex2()) / 3f;
			Assert.True(Vector33.Dot(normal, new Vector33(centre.X, centre.Y, 0f)) > 0f);
		}
	}

	// A small overhanging part: an L, 4 deep (y), standing on a 4 x 4 foot at x 0..4 and reaching
	// out to x 10 with an arm whose underside hangs at z 3; the top is at z 5.
	internal static SurfaceMesh OverhangingPart()
	{
		var l = new[] { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 3), new Vector2(10, 3), new Vector2(10, 5), new Vector2(0, 5) };
		Func<int, float, Vector33> at = (i, y) => new Vector33(l[i % 6].X, y, l[i % 6].Y);
		var faces = new List<Triangle2>();
		foreach (int[] f in new[] { new[] { 3, 4 }, new[] { 4, 5 }, new[] { 5, 0 }, new[] { 0, 1 } })
		{
			faces.Add(new Triangle2(at(2, 0), at(f[0], 0), at(f[1], 0)));
			faces.Add(new Triangle2(at(2, 4), at(f[1], 4), at(f[0], 4)));
		}
		for (int i = 0; i < 6; i++)
		{
			faces.Add(new Triangle2(at(i, 0), at(i + 1, 4), at(i + 1, 0)));
			faces.Add(new Triangle2(at(i, 0), at(i, 4), at(i + 1, 4)));
		}
		var mesh = new SurfaceMesh(0u, SKColors.Gray);
		mesh.LoadFaces(faces);
		return mesh;
	}

	// Point placement (SupportGenerator.PlacePoints, up to the crease and surface groups, whose
	// constructors stop at Workspace): the lowest points are the arm's two tips and the foot's
	// corners; only the 8 sharp edges beside a face turned down take part (none of the top's), and
	// the chains from the lowest points lead away from them around the foot's and the arm's
	// undersides; the faces pointing more than 60 degrees down grow into two surfaces, the arm's
	// underside and the foot.
	[Fact]
	public void AutoPointsFindTheOverhang()
	{
		SurfaceMesh mesh = OverhangingPart();
		var part = new StlModel("L", mesh);
		Vector33[] normals = mesh.GetFaces().Select(f => mesh.GetWorldNormal(f.Normal)).ToArray();
		Vector33[] points = mesh.GetVertices().Select(mesh.LocalToWorld).ToArray();

		List<int> lowest = mesh.FindLowestVertices(points);
		var expected = new[] { new Vector33(10, 0, 3), new Vector33(10, 4, 3), new Vector33(0, 0, 0), new Vector33(0, 4, 0), new Vector33(4, 0, 0), new Vector33(4, 4, 0) };
		Assert.True(new HashSet<Vector33>(lowest.Select(i => points[i])).SetEquals(expected));

		GridKey[] creases = mesh.GetCreaseKeys();
		Assert.Equal(18, creases.Length);
		var open = new HashSet<GridKey>(creases.Where(k => k.IsVisible && k.IsSelected));
		Assert.Equal(8, open.Count);
		float length = 0f;
		foreach (int first in lowest.Where(i => open.Any(k => k.Column == i || k.Row == i)))
		{
			var tree = new SupportTree(part);
			tree.ChainEdges(open, open.Where(k => k.Column == first || k.Row == first).ToList(), new HashSet<GridKey>(), true, first);
			Assert.All(tree.Layers.Take(2), chain => Assert.Equal(first, chain[0].StartVertex));
			Assert.All(tree.Layers.SelectMany(c => c), e => Assert.True(normals[e.LeftFace].Z < 0f || normals[e.RightFace].Z < 0f));
			length += tree.TotalLength(mesh);
		}
		Assert.Empty(open);
		Assert.Equal(36f, length, 3);

		var keys = new HashSet<EdgeKey>(creases.Where(k => k.IsSelected).Select(k => new EdgeKey(k.Column, k.Row)));
		var surfaces = Enumerable.Range(0, normals.Length).Where(f => normals[f].Z < -0.866f).Select(f => mesh.GrowFaceRegion(f, keys).GetRegionFaces().OrderBy(i => i).ToList()).GroupBy(r => string.Join(",", r)).Select(g => g.First()).ToList();
		Assert.Equal(2, surfaces.Count);
		float[] areas = surfaces.Select(r => r.Sum(f => mesh.GetFaces()[f].ComputeArea(points[mesh.GetFaces()[f].Vertices[0]], points[mesh.GetFaces()[f].Vertices[1]], points[mesh.GetFaces()[f].Vertices[2]], normals[f]))).OrderBy(a => a).ToArray();
		Assert.Equal(new[] { 16f, 24f }, areas);
		Assert.All(surfaces.SelectMany(r => r), f => Assert.Equal(-1f, normals[f].Z, 4));
	}

	// Contact evaluation up to the collision tree (whose debug drawing stops at Workspace): with the
	// part moved on the plate and lifted by 5, a contact on the arm's underside gets its pole top
	// TopBeamLength straight below it; one facing sideways gets its pole tilted down to z -0.88
	// before scaling. The tips are directions, so moving the part leaves them as they were.
	[Fact]
	public void ContactPoleTopHangsBelowTheContact()
	{
		SurfaceMesh mesh = OverhangingPart();
		mesh.Translate(20f, 10f, 5f);
		var profile = new MiteZa.fsettings.SupportProfile { TopBeamLength = 4f };
		var under = new SupportNode2 { LocalRoot = new Vector33(7, 2, 3), LocalTip = -Vector33.UnitZ, Kind = PlacementKind.Auto };
		var side = new SupportNode2 { LocalRoot = new Vector33(10, 2, 4), LocalTip = Vector33.UnitX, Kind = PlacementKind.Auto };
		foreach (SupportNode2 node in new[] { under, side })
		{
			node.UpdateWorldPositions(mesh);
			node.ApplyProfile(profile);
		}
		Assert.Equal(new Vector33(27, 12, 8), under.WorldRoot);
		Assert.Equal(new Vector33(27, 12, 4), under.TopPoint);
		Vector33 pole = side.TopPoint - side.WorldRoot;
		Assert.Equal(4f, pole.Length(), 4);
		Assert.Equal(0f, pole.Y, 4);
		Assert.Equal(-0.88f, pole.Z / pole.X, 4);
	}

	// Critical-area support: CriticalAreaSupportTool.GenerateSupports begins at Workspace, so only
	// its rule OutlineBuilder.ComputeHull is reached here: the corners of the arm's picked underside
	// give its outline, the corners of the 6 x 4 rectangle in turn (a corner met twice is kept
	// twice), and no point inside it.
	[Fact]
	public void CriticalAreaOutlineIsTheHullOfThePickedFaces()
	{
		SurfaceMesh mesh = OverhangingPart();
		var picked = Enumerable.Range(0, mesh.GetFaces().Length).Where(f => mesh.GetFaceNormal(f).Z < 0f && mesh.GetTriangle(f)[0].Z == 3f);
		List<Vector2> corners = picked.SelectMany(mesh.GetTriangle).Select(p => p.Xy()).ToList();
		corners.Add(new Vector2(7f, 2f));
		List<Vector2> outline = OutlineBuilder.ComputeHull(corners);
		Assert.Equal(new[] { new Vector2(10f, 0f), new Vector2(10f, 4f), new Vector2(4f, 4f), new Vector2(4f, 0f) }, outline.Distinct());
	}

	// A click on any face picks the part (its meshes hold one pick id a face), and the face picked
	// for the critical-area support (HandleCommandHost's face selection, read by
	// CriticalAreaSupportTool.GenerateSupports) names its part, which the tool finds the part by; so
	// do the faces of a whole shell.
	[Fact]
	public void PickedFaceNamesItsPart()
	{
		var part = new StlModel("L", OverhangingPart());
		Assert.True(part.IsInLayer(3u));
		Assert.Equal(part.GetId(), part.GetTriangle(3u, true).GetParentId());
		Assert.All(part.TrianglesOfShell(0), t => Assert.Equal(part.GetId(), t.GetParentId()));
	}

	// The support face octree splits: a face in each of two opposite corners of a 10 box goes to
	// the child box holding it, and a ray still picks it there.
	[Fact]
	public void FaceOctreePutsFacesInTheirChildBoxes()
	{
		Func<Vector33, Triangle5> face = p => new Triangle5(p, p, 0, p, 0u, Vector33.UnitZ, p, p + Vector33.UnitX, p + new Vector33(0, 1, 0));
		var tree = new OctreeNode2(new BoundingBox2(Vector33.Empty2, new Vector33(10)), new List<Triangle5> { face(new Vector33(1)), face(new Vector33(8)) });
		tree.Subdivide();
		Assert.True(tree.HasChildren());
		Assert.Single(tree.RayPick(new Frame(new Vector33(8.2f, 8.2f, 20), -Vector33.UnitZ)));
		// Moved up by 5 with its mesh, the face is picked 5 nearer.
		tree.NotifyTriangles(new Vector33(0, 0, 5));
		Assert.Equal(7f, Assert.Single(tree.RayPick(new Frame(new Vector33(8.2f, 8.2f, 20), -Vector33.UnitZ))).GetDepth(), 3);
	}

	// Scaling a spruce's selected nodes by 2 with two of its meshes selected scales them by 2 once
	// (the pending node scale), not by 2 for each mesh.
	[Fact]
	public void SpruceScalesItsSelectedNodesOnce()
	{
		var spruce = new BaseSpruce("s", false);
		spruce.SetFlags(1u);
		foreach (SurfaceMesh mesh in new[] { OverhangingPart(), OverhangingPart() })
		{
			mesh.Select();
			spruce.GetItems().Add(mesh);
		}
		spruce.Scale(2f, 2f, 2f, Vector33.Empty2);
		Assert.Equal(2f, typeof(BaseSpruce).GetField("mLayerScale", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(spruce));
	}

	// A node added again (as undoing or redoing an edit does for a node still in the spruce) keeps
	// one shape among the spruce's meshes, so it is neither moved nor drawn twice.
	[Fact]
	public void SpruceAddsANodeShapeOnce()
	{
		var spruce = new BaseSpruce("s", false);
		var node = new DiagramNode();
		node.SetShape(OverhangingPart());
		spruce.AddNode(node);
		spruce.AddNode(node);
		Assert.Single(spruce.GetNodes());
		Assert.Single(spruce.GetItems());
	}

	// A lattice cross bar (TubeShape, four fins round the bar's axis) counts into the support
	// volume by its own estimate, width times depth times length for each fin. Its constructor
	// reaches Workspace, so it is built past that: fins 1 wide, 0.4 thick and 0.8 long (an inset of
	// 0.1 at each end of the unit axis) give 4 x 0.32, what its faces enclose.
	[Fact]
	public void CrossBarVolumeMatchesItsFins()
	{
		var bar = (TubeShape)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(TubeShape));
		typeof(Mesh2).GetField("transform", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(bar, Matrix4.Identity);
		bar.SetSideCount(4);
		bar.BuildGeometry(0.1f, 1f, 1f);
		Assert.Equal(1.28f, Math.Abs(bar.GetVolume()), 3);
		bar.ResetCaches();
		Assert.Equal(1.28f, bar.GetCachedArea(), 3);
	}

	// Batch dialog (BatchPresenter over SupportProfileForm): each part's row gives its entry the
	// copies, type and profile, read back by the row's place; the Delete key takes no row away, so a
	// later part's values never land on the part before it. (Reading Entries back needs hidden texts.)
	[Fact]
	public void BatchDialogRowsStayWithTheirParts()
	{
		var form = (SupportProfileForm)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(SupportProfileForm));
		typeof(System.Windows.Forms.Form).GetConstructor(Type.EmptyTypes).Invoke(form, null);
		typeof(SupportProfileForm).GetMethod("InitializeComponent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, null);
		form.Entries = new List<SupportEntry> { new SupportEntry { Store = new StlModel("A", OverhangingPart()) }, new SupportEntry { Store = new StlModel("B", OverhangingPart()) } };
		var grid = (System.Windows.Forms.DataGridView)typeof(SupportProfileForm).GetField("dgvInfo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
		grid.Rows[0].Selected = true;
		typeof(System.Windows.Forms.DataGridView).GetMethod("ProcessDeleteKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(grid, new object[] { System.Windows.Forms.Keys.Delete });
		Assert.Equal(2, grid.Rows.Count);
	}
}
