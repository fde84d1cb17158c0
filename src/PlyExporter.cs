using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MiteZa.fui.io2;

/// <summary>
/// Writes the models to one binary little-endian PLY file (the polygon format of 3D scanners):
/// every mesh of every model, attachments included, in world coordinates. The PLY settings hold
/// no option yet.
/// </summary>
internal sealed class PlyExporter : ProjectFileBase
{
	public PlyExporter(StatusCallback status, LogMessageHandler log, string path, FExportPlySettings settings, bool selectedOnly) : base(status, log, path, selectedOnly)
	{
	}

	protected override void Run()
	{
		if (string.IsNullOrEmpty(GetFilePath()))
			throw new ArgumentNullException(StringTable.GetString(-1394798753));

		StartTiming();
		Progress?.Invoke(ResourceStrings.GetExportingMessage(), 1, 100, string.Empty);
		List<Mesh2> meshes = new List<Mesh2>();
		foreach (StlModel model in GetFilteredStls(GetIsLoaded()))
		{
			meshes.AddRange(model.GetItems());
			foreach (AttachableBase attachment in model.GetAttachments())
				meshes.AddRange(attachment.GetMeshes());
		}
		int vertexCount = 0;
		int faceCount = 0;
		foreach (Mesh2 mesh in meshes)
		{
			vertexCount += mesh.getPoints().Length;
			faceCount += mesh.getTriangles().Length;
		}
		using (BinaryWriter writer = new BinaryWriter(File.Create(GetFilePath())))
		{
			writer.Write(Encoding.ASCII.GetBytes("ply\nformat binary_little_endian 1.0\nelement vertex " + vertexCount + "\nproperty float x\nproperty float y\nproperty float z\nelement face " + faceCount + "\nproperty list uchar int vertex_indices\nend_header\n"));
			foreach (Mesh2 mesh in meshes)
			{
				foreach (Vector33 local in mesh.getPoints())
				{
					Vector33 point = mesh.getPoint(local);
					writer.Write(point.X);
					writer.Write(point.Y);
					writer.Write(point.Z);
				}
			}
			// Each mesh's indices are moved past the vertices of the meshes written before it.
			int offset = 0;
			foreach (Mesh2 mesh in meshes)
			{
				foreach (Triangle3 triangle in mesh.getTriangles())
				{
					writer.Write((byte)3);
					writer.Write(triangle.Vertices[0] + offset);
					writer.Write(triangle.Vertices[1] + offset);
					writer.Write(triangle.Vertices[2] + offset);
				}
				offset += mesh.getPoints().Length;
			}
		}
		StopTiming();
		Finished?.Invoke(false, null);
	}
}
