using System;
using System.Globalization;
using System.IO;

/// <summary>
/// Writes the parts (and their attachments) as one Wavefront .obj file: a "v x y z" line per point and
/// an "f a b c" line per triangle. OBJ indices are 1-based and count across the whole file, so each
/// mesh's indices are shifted by the points written before it. ObjModelImporter reads this form back.
/// </summary>
[Command(".obj", SettingsCategory.Save, "\nThe Wavefront .obj text format: the points and triangles of every part.\n", 0)]
internal sealed class ObjExporter : ProjectFileBase
{
	private int _vertexStartIndex;

	public ObjExporter(StatusCallback status, LogMessageHandler log, string path, bool selectedOnly) : base(status, log, path, selectedOnly)
	{
	}

	protected override void Run()
	{
		if (string.IsNullOrEmpty(GetFilePath()))
			throw new ArgumentNullException(StringTable.GetString(-1394798753));

		StartTiming();
		Progress?.Invoke(ResourceStrings.GetExportingMessage(), 1, 100, string.Empty);
		_vertexStartIndex = 0;
		using (var writer = new StreamWriter(GetFilePath(), false))
		{
			foreach (StlModel model in GetFilteredStls(GetIsLoaded()))
			{
				foreach (Mesh2 item in model.GetItems())
					WriteMesh(writer, item);
				foreach (AttachableBase attachment in model.GetAttachments())
					foreach (Mesh2 attachedMesh in attachment.GetMeshes())
						WriteMesh(writer, attachedMesh);
			}
		}
		StopTiming();
		Finished?.Invoke(false, null);
	}

	private void WriteMesh(StreamWriter writer, Mesh2 mesh)
	{
		for (int pointIndex = 0; pointIndex < mesh.getPoints().Length; pointIndex++)
		{
			var point = mesh.getPoint(mesh.getPoints()[pointIndex]);
			writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "v {0} {1} {2}", point.X, point.Y, point.Z));
		}
		for (int triangleIndex = 0; triangleIndex < mesh.getTriangles().Length; triangleIndex++)
		{
			var indices = mesh.getTriangles()[triangleIndex].Indices;
			writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "f {0} {1} {2}", indices[0] + _vertexStartIndex + 1, indices[1] + _vertexStartIndex + 1, indices[2] + _vertexStartIndex + 1));
		}
		_vertexStartIndex += mesh.getPoints().Length;
	}
}
