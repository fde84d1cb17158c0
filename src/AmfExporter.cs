/*
 * Exports the filtered STL models as an AMF file: BuildAmfDocument turns each model into one
 * object and one material, XmlSerializer writes the document to memory, and Run stores that XML as
 * the single entry of a new zip archive at the output path. Each mesh of a model, and each mesh of
 * its attachments, becomes one volume of the model's object. appendStdData shares
 * _vertexStartIndex across its calls: it is reset for each object and advanced by each mesh's
 * point count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;

[Command(".amf", SettingsCategory.Save, "\nThe additive manufacturing format is a zipped .xml format used in the 3d printing industry. It's an alternative standard to the old stl files. \n", 0)]
internal sealed class AmfExporter : ProjectFileBase
{
	private int _vertexStartIndex;

	public AmfExporter(StatusCallback status, LogMessageHandler log, string path, bool bb) : base(status, log, path, bb)
	{
		setVertexStartIndex(0);
	}

	private int getVertexStartIndex()
	{
		return _vertexStartIndex;
	}

	private void setVertexStartIndex(int a)
	{
		_vertexStartIndex = a;
	}

	// Writes the AMF document as a zipped .xml file to the output path.
	protected override void Run()
	{
		if (string.IsNullOrEmpty(GetFilePath()))
			throw new ArgumentNullException(StringTable.GetString(-1394798753));

		StartTiming();
		Progress?.Invoke(ResourceStrings.GetExportingMessage(), 1, 100, string.Empty);

		var document = BuildAmfDocument();
		var serializer = new XmlSerializer(typeof(AmfDocument));
		var xmlStream = new MemoryStream();
		serializer.Serialize(xmlStream, document);
		xmlStream.Position = 0;
		// FileMode.Create replaces an existing file. The nested usings dispose the entry stream,
		// then the archive, then the file, and the zip's central directory is only written when
		// the archive is disposed.
		using (var fs = new FileStream(GetFilePath(), FileMode.Create))
		using (var archive = new ZipArchive(fs, ZipArchiveMode.Create, false))
		using (var stream = archive.CreateEntry(GetFileName()).Open())
			xmlStream.WriteTo(stream);

		StopTiming();
		Finished?.Invoke(false, null);
	}

	// Returns the AMF document with one object and one material per model.
	private AmfDocument BuildAmfDocument()
	{
		AmfDocument document = new AmfDocument();
		document.Metadata = new List<MetadataItem>();
		document.Metadata.Add(new MetadataItem()
		{
			type = StringTable.GetString(-1394798780),
			Text = GetFileName()
		});
		document.Metadata.Add(new MetadataItem()
		{
			type = StringTable.GetString(-1394798775),
			Text = GetFileName()
		});

		//construct the per-model objects
		document.Objects = new List<AmfObject>();
		document.Materials = new List<Material>();
		AmfObject amfObject;
		var index = 0;
		// index numbers the models from 0 and serves both as the material Id and as each volume's
		// MaterialId, tying an object's volumes to its own material.
		foreach (StlModel model in GetFilteredStls(GetIsLoaded()))
		{
			// The color comes from the model's first item only, so a model with no items makes
			// First throw. Each channel is divided by 256, so 128 becomes 0.5 and 255 becomes
			// 0.99609375.
			var red = model.GetItems().First().getColor().Red / 256f;
			var green = model.GetItems().First().getColor().Green / 256f;
			var blue = model.GetItems().First().getColor().Blue / 256f;
			var alpha = model.GetItems().First().getColor().Alpha / 256f;
			document.Materials.Add(new Material()
			{
				Color = new XmlColor()
				{
					Alpha = alpha,
					Blue = blue,
					Green = green,
					Red = red
				},
				Id = index.ToString()
			});

			amfObject = new AmfObject();
			amfObject.Mesh = new MeshData();
			amfObject.Mesh.Vertices = new VertexList2();
			amfObject.Mesh.Vertices.Items = new List<Vertex2>();
			amfObject.Mesh.Volumes = new List<VolumeData>();
			setVertexStartIndex(0);
			foreach (Mesh2 item in model.GetItems())
				appendStdData(amfObject.Mesh, item, index);

			foreach (AttachableBase attachment in model.GetAttachments())
				foreach (Mesh2 attachedMesh in attachment.GetMeshes())
					appendStdData(amfObject.Mesh, attachedMesh, index);

			document.Objects.Add(amfObject);
			index++;
		}
		return document;
	}

	// Adds per-point data to tris and vertices of an object.
	private void appendStdData(MeshData meshData, Mesh2 mesh, int materialIndex)
	{
		for (int pointIndex = 0; pointIndex < mesh.getPoints().Length; pointIndex++)
		{
			var point = mesh.getPoint(mesh.getPoints()[pointIndex]);
			meshData.Vertices.Items.Add(new Vertex2()
			{
				Coordinates = new Vector32() { X = point.X, Y = point.Y, Z = point.Z }
			});
		}
		VolumeData volume = new VolumeData();
		volume.MaterialId = materialIndex.ToString();
		volume.Triangles = new List<Triangle>();

		// Each index is shifted by the count of vertices already added to this object: if a first
		// mesh added 4 points, this mesh's index 0 becomes vertex 4.
		for (int triangleIndex = 0; triangleIndex < mesh.getTriangles().Length; triangleIndex++)
		{
			var triangle = new Triangle();

			triangle.Vertex1 = mesh.getTriangles()[triangleIndex].Indices[0] + getVertexStartIndex();
			triangle.Vertex2 = mesh.getTriangles()[triangleIndex].Indices[1] + getVertexStartIndex();
			triangle.Vertex3 = mesh.getTriangles()[triangleIndex].Indices[2] + getVertexStartIndex();

			volume.Triangles.Add(triangle);
		}

		meshData.Volumes.Add(volume);
		// The offset is advanced only after the triangles are written, so they use this mesh's
		// starting offset and the next mesh starts past its points.
		setVertexStartIndex(getVertexStartIndex() + mesh.getPoints().Length);
	}
}
