using System;
using System.IO;
using MiteZa.io;

/// <summary>
/// Opens the program's own project file, as ProfileRunner writes it: the models with their
/// supports and the linked copies.
/// </summary>
internal sealed class ModelDocument2 : ObjectImporter
{
    public ModelDocument2(CompletionCallback callback, LogMessageHandler log, string path) : base(callback, log, path)
    {
    }

    protected override void Run()
    {
        if (string.IsNullOrEmpty(FilePath))
        {
            throw new ArgumentNullException("File");
        }
        RenvatixFileV2 file = new RenvatixFileV2();
        using (FileStream stream = File.OpenRead(FilePath))
        using (FBuffer reader = new FBuffer(stream))
        {
            file.ReadFrom(reader);
        }
        ImportedObjects.AddRange(file.GetStls());
        LinkedCopies.AddRange(file.GetLinkedCopies());
    }
}
