using System;
using System.IO;
using MiteZa.fsettings;

/// <summary>
/// Base of the print formats that hold the whole job in one binary file: a header, then one
/// record per layer. Writing opens the file and writes the header in PrepareDirectory, each layer
/// in ReportLayer and the end of the file in Save; Load reads the header, then LayerCount layers.
/// </summary>
internal abstract class FileExporter : ExporterBase
{
    private Stream outputStream;

    public FileExporter(Machine machine, PrintProfile profile, string filePath) : base(machine, profile, filePath)
    {
        FileExtension = Path.GetExtension(filePath);
    }

    public FileExporter(string filePath) : base(filePath)
    {
        FileExtension = Path.GetExtension(filePath);
    }

    public string FileExtension { get; set; }

    /// <summary>Writes the header; Save closes the file.</summary>
    protected abstract void WriteHeader(Stream stream);

    /// <summary>Reads the header and sets the canvas and LayerCount.</summary>
    protected abstract void WriteHeaderMapped(Stream stream);

    /// <summary>Reads the record of layer index and adds the layer.</summary>
    protected abstract void WriteItem(Stream stream, int index);

    /// <summary>Writes what follows the last layer.</summary>
    protected virtual void FinalizeStream(Stream stream)
    {
    }

    /// <summary>Reads what follows the last layer.</summary>
    protected virtual void WriteTrailer(Stream stream)
    {
    }

    /// <summary>
    /// The second value some formats pass ("anycubic", "PHZS", a machine name) is no extension:
    /// the file keeps its path's, which the export dialog offers.
    /// </summary>
    public void SetOutputPath(string filePath, string extension)
    {
        FilePath = filePath;
        FileExtension = Path.GetExtension(filePath);
    }

    public override string GetFormatName()
    {
        return FilePath;
    }

    /// <summary>
    /// The job is one file: its path is checked, as a folder job's archive is, and no folder is
    /// made at its name; PrepareDirectory makes the folder it lies in.
    /// </summary>
    public override bool EnsureDirectory()
    {
        return ArgumentQuoter.IsValidFolderPath(FilePath) && ArgumentQuoter.CanOpenForWriting(FilePath);
    }

    public override void PrepareDirectory()
    {
        string folder = Path.GetDirectoryName(Path.GetFullPath(FilePath));
        Directory.CreateDirectory(folder);
        outputStream = new FileStream(FilePath, FileMode.Create, FileAccess.ReadWrite);
        WriteHeader(outputStream);
    }

    protected override void ReportLayer(int layerIndex)
    {
        ((ExportWriterBase)GetLayers()[layerIndex]).WriteBody(outputStream, this);
    }

    public override void Save()
    {
        FinalizeStream(outputStream);
        outputStream.Dispose();
        outputStream = null;
    }

    public override void Load(Func<bool> isCancelled)
    {
        using (FileStream stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
        {
            WriteHeaderMapped(stream);
            for (int i = 0; i < LayerCount; i++)
            {
                if (isCancelled())
                {
                    return;
                }
                WriteItem(stream, i);
            }
            WriteTrailer(stream);
        }
    }
}
