using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiteZa.io;
using SkiaSharp;
using Xunit;

public class DocumentModelTests
{
	// A closed box from the origin to (x, y, z), built from loose triangles as the importers do.
	internal static List<Triangle2> BoxTriangles(float x, float y, float z)
	{
		var c = new[]
		{
			new Vector33(0, 0, 0), new Vector33(x, 0, 0), new Vector33(x, y, 0), new Vector33(0, y, 0),
			new Vector33(0, 0, z), new Vector33(x, 0, z), new Vector33(x, y, z), new Vector33(0, y, z),
		};
		int[][] faces =
		{
			new[] { 0, 2, 1 }, new[] { 0, 3, 2 }, new[] { 4, 5, 6 }, new[] { 4, 6, 7 }, new[] { 0, 1, 5 }, new[] { 0, 5, 4 },
			new[] { 1, 2, 6 }, new[] { 1, 6, 5 }, new[] { 2, 3, 7 }, new[] { 2, 7, 6 }, new[] { 3, 0, 4 }, new[] { 3, 4, 7 },
		};
		return faces.Select(f => new Triangle2(c[f[0]], c[f[1]], c[f[2]])).ToList();
	}

	// The mesh gets pick id 0 rather than a block from Workspace, whose type initializer stops at a
	// hidden string.
	private static StlModel Part(string name, float x, float y, float z)
	{
		var mesh = new SurfaceMesh(0u, SKColors.Gray);
		mesh.LoadFaces(BoxTriangles(x, y, z));
		return new StlModel(name, mesh);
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

	// A project with two parts, one moved, and a slice part (as an SLC or SVG import makes) is
	// written and read back with the same parts, kinds, ids, places and volumes.
	[Fact]
	public void SavedProjectOpensWithItsParts()
	{
		StlModel a = Part("a", 10, 20, 30);
		StlModel b = Part("b", 5, 5, 5);
		b.Transform(40f, 0f, 0f);
		var file = new RenvatixFileV2();
		file.SetStls(new List<StlModel> { a, b, new ResinObject("c") });

		var read = new RenvatixFileV2();
		using (var reader = new FBuffer(Write(file.WriteTo)))
		{
			read.ReadFrom(reader);
		}

		Assert.Equal(new[] { "a", "b", "c" }, read.GetStls().Select(s => s.GetLabel()));
		Assert.IsType<ResinObject>(read.GetStls()[2]);
		Assert.Equal(a.GetUniqueId(), read.GetStls()[0].GetUniqueId());
		Assert.Equal(6000f, read.GetStls()[0].GetVolume(), 2);
		Assert.Equal(new Vector33(40, 0, 0), read.GetStls()[1].GetBounds().GetMin());
		Assert.Equal(new Vector33(45, 5, 5), read.GetStls()[1].GetBounds().GetMax());
		Assert.Empty(read.GetLinkedCopies());
	}

	// Opening a project (ModelDocument2) prepares each part read where it was saved: a part lifted
	// off the platform stays there instead of being set down as a new import is.
	[Fact]
	public void OpenedPartKeepsItsHeight()
	{
		StlModel lifted = Part("a", 10, 10, 10);
		lifted.Transform(0f, 0f, 5f);
		var open = new ModelDocument2(null, null, "a.project");
		open.ImportedObjects.Add(lifted);
		typeof(ModelDocument2).GetMethod("PrepareObject", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(open, new object[] { 0 });
		Assert.Equal(5f, lifted.GetBounds().GetMin().Z);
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

	// Select all activates each part, which selects it; the copy paste makes is a new, unselected
	// part with meshes of its own, so moving it leaves the original in place. (The commands
	// themselves stop at hidden strings: see README.)
	[Fact]
	public void SelectedPartCopiesApart()
	{
		StlModel a = Part("a", 10, 10, 10);
		a.OnActivate(0u);
		Assert.True(a.IsSelected());

		StlModel copy = a.duplicate();
		copy.Transform(11f, 0f, 0f);

		Assert.False(copy.IsSelected());
		Assert.NotEqual(a.GetUniqueId(), copy.GetUniqueId());
		Assert.Equal(new Vector33(0, 0, 0), a.GetBounds().GetMin());
		Assert.Equal(new Vector33(11, 0, 0), copy.GetBounds().GetMin());
		a.OnDeactivate(0u);
		Assert.False(a.IsSelected());
	}

	// A linked copy's box is its part's box moved by the copy's offset; asking for it, as each
	// cleanup does, leaves the part's own box, and so the copy's offset, as they were. (The copy
	// finds its part through Workspace; here it is handed the part.)
	[Fact]
	public void LinkedCopyBoxLeavesItsPartInPlace()
	{
		StlModel part = Part("a", 10, 10, 10);
		var copy = new MiteZa.fobject.FLinkedCopy();
		typeof(MiteZa.fobject.FLinkedCopy).GetField("source", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(copy, part);
		copy.SetPosition(part.GetPosition() + new Vector33(20, 0, 0));

		Assert.Equal(new Vector33(20, 0, 0), copy.GetBoundingBox().GetMin());
		Assert.Equal(new Vector33(20, 0, 0), copy.GetRelativePosition());
		Assert.Equal(new Vector33(0, 0, 0), part.GetBounds().GetMin());
	}

	// An export manifest from a newer version is written back with the settings this one does not
	// know, at its top and in its material and print blocks.
	[Fact]
	public void ManifestKeepsSettingsItDoesNotKnow()
	{
		string json = "{\"id\":\"m\",\"later\":1,\"materialParameters\":{\"name\":\"r\",\"later\":2},\"printParameters\":{\"sizeX_mm\":1,\"later\":3}}";
		var manifest = System.Text.Json.JsonSerializer.Deserialize<ExportManifest>(json);
		string written = System.Text.Json.JsonSerializer.Serialize(manifest);
		Assert.Contains("\"later\":1", written);
		Assert.Contains("\"later\":2", written);
		Assert.Contains("\"later\":3", written);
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
