using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiteZa.io;
using SkiaSharp;
using Xunit;

public class DocumentTests
{
	// A closed box from the origin to (x, y, z), built from loose triangles as the importers do.
	private static List<Triangle2> BoxTriangles(float x, float y, float z, float dx = 0f)
	{
		var c = new[]
		{
			new Vector33(dx, 0, 0), new Vector33(dx + x, 0, 0), new Vector33(dx + x, y, 0), new Vector33(dx, y, 0),
			new Vector33(dx, 0, z), new Vector33(dx + x, 0, z), new Vector33(dx + x, y, z), new Vector33(dx, y, z),
		};
		int[][] faces =
		{
			new[] { 0, 2, 1 }, new[] { 0, 3, 2 }, new[] { 4, 5, 6 }, new[] { 4, 6, 7 }, new[] { 0, 1, 5 }, new[] { 0, 5, 4 },
			new[] { 1, 2, 6 }, new[] { 1, 6, 5 }, new[] { 2, 3, 7 }, new[] { 2, 7, 6 }, new[] { 3, 0, 4 }, new[] { 3, 4, 7 },
		};
		return faces.Select(f => new Triangle2(c[f[0]], c[f[1]], c[f[2]])).ToList();
	}

	private static StlModel Part(string name, float x, float y, float z)
	{
		return new StlModel(name, new SurfaceMesh(SKColors.Gray, BoxTriangles(x, y, z)));
	}

	private static MemoryStream Write(Action<ISettingSetter> write)
	{
		var stream = new MemoryStream();
		using (var writer = new BinarySettingWriter(stream))
		{
			write(writer);
		}
		stream.Position = 0;
		return stream;
	}

	// A project with two parts, one moved, is written and read back with the same parts, ids,
	// places and volumes.
	[Fact]
	public void SavedProjectOpensWithItsParts()
	{
		StlModel a = Part("a", 10, 20, 30);
		StlModel b = Part("b", 5, 5, 5);
		b.Transform(40f, 0f, 0f);
		var file = new RenvatixFileV2();
		file.SetStls(new List<StlModel> { a, b });

		var read = new RenvatixFileV2();
		using (var reader = new FBuffer(Write(file.WriteTo)))
		{
			read.ReadFrom(reader);
		}

		Assert.Equal(new[] { "a", "b" }, read.GetStls().Select(s => s.GetLabel()));
		Assert.Equal(a.GetUniqueId(), read.GetStls()[0].GetUniqueId());
		Assert.Equal(6000f, read.GetStls()[0].GetVolume(), 2);
		Assert.Equal(new Vector33(40, 0, 0), read.GetStls()[1].GetBounds().GetMin());
		Assert.Equal(new Vector33(45, 5, 5), read.GetStls()[1].GetBounds().GetMax());
		Assert.Empty(read.GetLinkedCopies());
	}

	// A file written by a newer format version, or a damaged one, is refused instead of misread.
	[Fact]
	public void NewerOrDamagedProjectIsRefused()
	{
		var header = new RenvatixFileTest();
		header.version = Workspace.RenvatixFileVersion + 1;
		using (var reader = new FBuffer(Write(header.WriteTo)))
		{
			Assert.Throws<Exception>(() => new RenvatixFileTest().ReadFrom(reader));
		}
		using (var reader = new FBuffer(Write(w => w.Write(int.MaxValue))))
		{
			Assert.Throws<InvalidDataException>(() => reader.ReadByteArray());
		}
	}

	// Select all selects every part; paste then adds a copy of each beside the originals.
	[Fact]
	public void SelectAllThenPasteCopiesTheParts()
	{
		Workspace.NewProject();
		Workspace.Parts.Add(Part("a", 10, 10, 10));
		Workspace.Parts.Add(Part("b", 10, 10, 10));

		new SelectAllCommand().Activate();
		Assert.All(Workspace.Stls, s => Assert.True(s.IsSelected()));

		new PasteGcodesAction().Activate();
		Assert.Equal(4, Workspace.Stls.Count);
		Assert.NotEqual(Workspace.Stls[0].GetUniqueId(), Workspace.Stls[2].GetUniqueId());
		Assert.True(Workspace.Stls[2].GetBounds().GetMin().X >= 10f);
	}

	// A mesh made of two separate boxes splits into one piece per box.
	[Fact]
	public void DisjointShellsSplitIntoPieces()
	{
		var triangles = BoxTriangles(10, 10, 10);
		triangles.AddRange(BoxTriangles(5, 5, 5, 20f));
		var mesh = new SurfaceMesh(SKColors.Gray, triangles);

		List<SurfaceMesh> pieces = mesh.SplitIntoComponents();

		Assert.Equal(2, pieces.Count);
		Assert.All(pieces, p => Assert.Equal(12, p.GetTriangleCount()));
		Assert.Equal(1000f + 125f, pieces.Sum(p => p.GetVolume()), 2);
	}

	// A ray from above hits the top face of a part; one beside it misses.
	[Fact]
	public void RayHitsThePartTop()
	{
		StlModel part = Part("a", 10, 10, 10);
		Vector33? hit = part.RayCast(new Frame(new Vector33(5, 5, 50), new Vector33(0, 0, -1)));
		Assert.True(hit.HasValue);
		Assert.Equal(10f, hit.Value.Z, 3);
		Assert.False(part.RayCast(new Frame(new Vector33(50, 5, 50), new Vector33(0, 0, -1))).HasValue);
	}
}
