/*
 * Collects layers into an export job and writes them out through GcodeWriter. EncodeLayers turns
 * each LayerItem into an ExtrudeMove and appends it to the base class's layer list. ExportLayers
 * then prepares the directory, writes every stored layer to one file and saves. The full
 * constructor marks the job ready and takes the output filename from the machine; the name-only
 * constructor marks it not ready and leaves the filename unset.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using SkiaSharp;
using OpenTK;

internal sealed class GcodeExporter : ExportJobBase
{
    private string m_copied_gcode_filename;

    /// <summary>
    /// Marks the job ready, stores the layer count and copies the machine's filename, which
    /// ExportLayers later appends to the output path.
    /// </summary>
    public GcodeExporter(
        string name, 
        MiteZa.fsettings.Machine machine, 
        MiteZa.fsettings.PrintProfile? printProfile, 
        SkiaSharp.SKBitmap? imageSource, 
        int layers, 
        float imagexyScale)
        : base(machine, name)
    {
        SetIsReady(true);
        LayerCount = layers;
        SetGcodeFilename(machine.GcodeFilename);
    }

    /// <summary>
    /// The filename stays null here until SetGcodeFilename is called.
    /// </summary>
    public GcodeExporter(string name)
        : base(name)
    {
        SetIsReady(false);
    }

    public string GetGcodeFilename()
    {
        return m_copied_gcode_filename;
    }

    public void SetGcodeFilename(string filename)
    {
        this.m_copied_gcode_filename = filename;
    }

    public override string GetFormatName() 
    {
        return FilePath;
    }

    public override void EncodeLayers(List<LayerItem> layerItems)
    {
        foreach (var layerItem in layerItems) {
            // The index passed is the list count before the Add, so indices run on from any layers
            // already present: with 3 stored layers, the first new item gets index 3.
            ExtrudeMove layer = new ExtrudeMove(
                GetLayers().Count, 
                layerItem.GetOrigin(), 
                layerItem.GetExtent(), 
                null);
            // The item's own layers are carried over onto the new move.
            layer.SetLayers(layerItem.GetLayers());
            GetLayers().Add(layer);
        }
    }

    public override void ExportLayers(Func<bool> Satisfy)
    {
        // With no layers nothing is written and PrepareDirectory and Save are not called.
        if (GetLayers().Count == 0)
            return;

        // PrepareDirectory runs before the file is written and Save after it, so an exception from
        // the GcodeWriter skips Save.
        PrepareDirectory();

        // The output path is FilePath, then a separator string from the table, then the stored
        // filename, joined with no further checks.
        string filePath =
            FilePath +
            StringTable.Get(-1394823880) +
            GetGcodeFilename();

        new GcodeWriter(
            null,
            null,
            filePath,
            GetLayers())
        .Start(true);

        Save();
    }

    protected override void ReportLayer(int format)
    {
    }

    public override bool TryParseFile(Stream inputStream, string inputfilePath)
    {
        return false;
    }

    public override void BuildLayers(
        List<LayerInfo> layers, 
        List<ToolChange> gcpath, 
        bool checkerForCBDDLP, 
        Func<bool> Satisfy)
    {

    }
}
