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
	// A 3MF model part as ThreeMfExporter builds it is read back the way ThreeMfImporter reads it:
	// the vertex list, the triangles' v1..v3 indices and the build item; broken XML is refused.
	[Fact]
	public void ThreeMfModelPartRoundTrips()
	{
		ModelObject mesh = new ModelObject
		{
			Vertices = new VerticesXml { Vertices = new List<VertexRecord> { new VertexRecord { X = 0, Y = 0, Z = 0 }, new VertexRecord { X = 10, Y = 0, Z = 0 }, new VertexRecord { X = 0, Y = 10, Z = 2.5f } } },
			Triangles = new VertexList { Triangles = new List<ObjectTriangle> { new ObjectTriangle { Vertex1 = 0, Vertex2 = 1, Vertex3 = 2 } } }
		};
		ModelDocument document = new ModelDocument
		{
			Metadata = new List<MetadataEntry> { new MetadataEntry { Name = "Title", Value = "part" } },
			Resources = new ResourceCollection { Objects = new List<ModelObject2> { new ModelObject2 { Id = 1, Name = "part", Meshes = new List<ModelObject> { mesh } } } },
			Build = new Build { Items = new List<ModelItem> { new ModelItem { ObjectId = 1, Transform = "1 0 0 0 1 0 0 0 1 5 5 0" } } }
		};
		XmlSerializer serializer = new XmlSerializer(typeof(ModelDocument));
		StringWriter text = new StringWriter();
		serializer.Serialize(text, document);
		Assert.Contains("<triangle v1=\"0\" v2=\"1\" v3=\"2\"", text.ToString());
		Assert.Contains("<vertex x=\"0\" y=\"10\" z=\"2.5\"", text.ToString());

		ModelDocument back = (ModelDocument)serializer.Deserialize(new StringReader(text.ToString()));
		Assert.Equal(1, back.SumObjectVolumes());
		ModelObject part = back.Resources.Objects[0].Meshes[0];
		ObjectTriangle triangle = part.Triangles.Triangles[0];
		Assert.Equal(2.5f, part.Vertices.Vertices[triangle.Vertex3].Z);
		Assert.Equal(1, back.Build.Items[0].ObjectId);
		Assert.Equal("part", back.Metadata[0].Value);

		Assert.Throws<InvalidOperationException>(() => serializer.Deserialize(new StringReader("<model xmlns=\"http://schemas.microsoft.com/3dmanufacturing/core/2015/02\"><resources>")));
	}

	// An AMF document as AmfExporter builds it is read back the way AmfLoader reads it: vertex
	// coordinates through the triangles' indices, the volume's material and its colour.
	[Fact]
	public void AmfDocumentRoundTrips()
	{
		AmfObject amfObject = new AmfObject { Id = "0", Mesh = new MeshData { Vertices = new VertexList2 { Items = new List<Vertex2>() }, Volumes = new List<VolumeData>() } };
		foreach (float x in new[] { 0f, 10f, 0f })
		{
			amfObject.Mesh.Vertices.Items.Add(new Vertex2 { Coordinates = new Vector32 { X = x, Y = x == 0f ? 0f : 1f, Z = 3f } });
		}
		amfObject.Mesh.Volumes.Add(new VolumeData { MaterialId = "0", Triangles = new List<Triangle> { new Triangle { Vertex1 = 0, Vertex2 = 1, Vertex3 = 2 } } });
		AmfDocument document = new AmfDocument
		{
			Metadata = new List<MetadataItem> { new MetadataItem { type = "name", Text = "part" } },
			Objects = new List<AmfObject> { amfObject },
			Materials = new List<Material> { new Material { Id = "0", Color = new XmlColor { Red = 0.5f, Green = 0.25f, Blue = 1f, Alpha = 1f } } }
		};
		XmlSerializer serializer = new XmlSerializer(typeof(AmfDocument));
		StringWriter text = new StringWriter();
		serializer.Serialize(text, document);
		AmfDocument back = (AmfDocument)serializer.Deserialize(new StringReader(text.ToString()));

		AmfObject part = back.Objects[0];
		Assert.Equal(1, part.GetTriangleCount());
		Assert.Equal(1, back.CountObjectEntries());
		Triangle triangle = part.Mesh.Volumes[0].Triangles[0];
		Assert.Equal(10f, part.Mesh.Vertices.Items[triangle.Vertex2].Coordinates.X);
		Assert.Equal(0.25f, back.Materials.Find(m => m.Id == part.Mesh.Volumes[0].MaterialId).Color.Green);
		Assert.Equal("part", back.Metadata[0].Text);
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
