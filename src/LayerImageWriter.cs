using System.Collections.Generic;
using System.IO;
using MiteZa.fsettings;
using SkiaSharp;

/// <summary>
/// Print output as a folder (or archive) of PNG images, one a layer, 8-bit grey, 24-bit or 32-bit.
/// For mono screens that take three pixels in one RGB pixel along X, each PNG pixel holds three
/// canvas pixels. Layer files are named by their label, or else by the machine's slice file name
/// template.
/// </summary>
internal class LayerImageWriter : ExporterBase
{
    private int bitDepth = 8;

    private bool mirrorX;

    public LayerImageWriter(string path) : base(path)
    {
    }

    public LayerImageWriter(string path, Machine machine, PrintProfile profile, SKBitmap preview, int layerCount, float layerHeight) : base(machine, profile, path)
    {
        bitDepth = machine.SliceFormatId == SliceFormat.Png32 ? 32 : machine.SliceFormatId == SliceFormat.Png24 || machine.SliceFormatId == SliceFormat.Png24_MonoScreenXDir ? 24 : 8;
        mirrorX = machine.SliceFormatId == SliceFormat.Png24_MonoScreenXDir;
        LayerCount = layerCount;
        SetIsReady(true);
    }

    public int GetBitDepth()
    {
        return bitDepth;
    }

    public void SetBitDepth(int value)
    {
        bitDepth = value;
    }

    public bool GetMirrorX()
    {
        return mirrorX;
    }

    public override string GetFormatName()
    {
        return FilePath;
    }

    public override void EncodeLayers(List<LayerItem> layerItems)
    {
        foreach (LayerItem item in layerItems)
        {
            PngCodec layer = new PngCodec(GetLayers().Count, item.GetOrigin(), item.GetExtent(), null);
            layer.ReplaceLayers(item.GetLayers());
            GetLayers().Add(layer);
        }
    }

    protected override void ReportLayer(int layerIndex)
    {
        LayerItem layer = GetLayers()[layerIndex];
        // A layer without a label takes the name it is written under, which the job file's slice
        // list (WriteJob, after the layers) then gives.
        if (string.IsNullOrEmpty(layer.GetLabel()))
        {
            layer.SetLabel(layer.ExpandTokens(GetSliceFileName(), this));
        }
        string path = FilePath + "/" + layer.GetLabel();
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (FileStream stream = new FileStream(path, FileMode.Create))
        {
            ((ExportWriterBase)layer).WriteBody(stream, this);
        }
    }

    /// <summary>
    /// Every PNG file of the folder or archive becomes a layer, labelled with its name there, so
    /// that an export writes it back under that name.
    /// </summary>
    public override bool TryParseFile(Stream stream, string fileName)
    {
        if (!fileName.EndsWith(".png", System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        PngCodec layer = new PngCodec(GetLayers().Count, 0f, 0f, fileName);
        layer.WriteHeader(stream, this);
        GetLayers().Add(layer);
        return true;
    }
}
