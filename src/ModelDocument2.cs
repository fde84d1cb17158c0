using System.IO;
using System.Linq;
using MiteZa.objects;
using MiteZa.io;

/// <summary>
/// Imports one of the program's own project files (RenvatixFileV2, as ProfileRunner writes it): its
/// parts and linked copies are handed to ImportAll, which places them as one undo step. The parts
/// keep the positions they were saved with.
/// </summary>
internal sealed class ModelDocument2 : ObjectImporter
{
	public ModelDocument2(CompletionCallback callback, LogMessageHandler log, string path)
		: base(callback, log, path)
	{
		autoPlace = false;
	}

	protected override void Run()
	{
		RenvatixFileV2 file = new RenvatixFileV2();
		using (FileStream stream = File.OpenRead(FilePath))
		using (FBuffer reader = new FBuffer(stream))
		{
			file.ReadFrom(reader);
		}
		// The meshes of the parts and of their supports and other attached objects get fresh pick
		// ids, which a file does not hold.
		foreach (StlModel model in file.GetStls())
		{
			foreach (Mesh2 mesh in model.GetItems().Concat(model.GetAttachments().SelectMany(a => a.GetItems())))
			{
				mesh.SetPickId(Workspace.NextId(mesh.GetTriangleCount()));
			}
		}
		ImportedObjects.AddRange(file.GetStls());
		LinkedCopies.AddRange(file.GetLinkedCopies());
	}

	/// <summary>
	/// A saved part opens where it was saved, with the pick ids Run gave it: only its meshes are
	/// prepared, and it is not set down on the platform as a new part is.
	/// </summary>
	protected override void PrepareObject(int index) => ImportedObjects[index].PrepareImported(LinkedCopies);
}
