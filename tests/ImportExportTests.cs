using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Xunit;

public class ImportExportTests
{
	// 3MF import: ThreeMfImporter.ReadModel reaches Workspace (DefaultColor) before it hands on a
	// part, so only the rule it reads the file by is reached here: the model classes bind a 3MF
	// model part as the format writes it, its vertex list, the triangles' v1..v3 and the build item.
	[Fact]
	public void ThreeMfModelPartIsReadAsTheFormatWritesIt()
	{
		string text = "<model unit=\"millimeter\" xmlns=\"http://schemas.microsoft.com/3dmanufacturing/core/2015/02\"><resources><object id=\"1\" name=\"part\" type=\"model\"><mesh>"
			+ "<vertices><vertex x=\"0\" y=\"0\" z=\"0\"/><vertex x=\"10\" y=\"0\" z=\"0\"/><vertex x=\"0\" y=\"10\" z=\"2.5\"/></vertices>"
			+ "<triangles><triangle v1=\"0\" v2=\"1\" v3=\"2\"/></triangles></mesh></object></resources>"
			+ "<build><item objectid=\"1\" transform=\"1 0 0 0 1 0 0 0 1 5 5 0\"/></build></model>";
		ModelDocument document = (ModelDocument)new XmlSerializer(typeof(ModelDocument)).Deserialize(new StringReader(text));
		Assert.Equal(1, document.SumObjectVolumes());
		ModelObject2 part = document.Resources.Objects[0];
		ObjectTriangle triangle = part.Meshes[0].Triangles.Triangles[0];
		Assert.Equal(2.5f, part.Meshes[0].Vertices.Vertices[triangle.Vertex3].Z);
		Assert.Equal("part", part.Name);
		Assert.Equal(part.Id, document.Build.Items[0].ObjectId);
		Assert.Equal("1 0 0 0 1 0 0 0 1 5 5 0", document.Build.Items[0].Transform);
	}

	// STLC holds one point list, then one face list: the faces of a second part point past the
	// first part's points at that part's own corners, placed in the world.
	[Fact]
	public void StlcKeepsEachPartsFaces()
	{
		var first = new SurfaceMesh(0u, SkiaSharp.SKColors.Gray);
		first.LoadFaces(DocumentModelTests.BoxTriangles(10, 10, 10));
		var second = new SurfaceMesh(0u, SkiaSharp.SKColors.Gray);
		second.LoadFaces(DocumentModelTests.BoxTriangles(5, 5, 5));
		second.Translate(20f, 0f, 0f);
		var exporter = new StlcFileExporter(null, null, first, "parts.stlc");
		((List<Mesh2>)typeof(StlcFileExporter).GetField("meshes", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(exporter)).Add(second);

		using (var zip = new ZipArchive(exporter.BuildArchive()))
		using (var reader = new BinaryReader(zip.GetEntry("parts.stlc").Open()))
		{
			int pointCount = reader.ReadInt32(), faceCount = reader.ReadInt32();
			Vector33[] points = Enumerable.Range(0, pointCount).Select(_ => new Vector33(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle())).ToArray();
			Vector33[][] faces = Enumerable.Range(0, faceCount).Select(_ => new[] { points[reader.ReadInt32()], points[reader.ReadInt32()], points[reader.ReadInt32()] }).ToArray();
			Vector33[][] expected = new[] { first, second }.SelectMany(m => Enumerable.Range(0, m.GetTriangleCount()).Select(m.GetTriangle)).ToArray();
			Assert.Equal(16, pointCount);
			Assert.Equal(expected, faces);
		}
	}
}
