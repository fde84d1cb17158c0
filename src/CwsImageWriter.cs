using System.Collections.Generic;
using MiteZa.fsettings;
using SkiaSharp;

/// <summary>
/// Print output packed for machines that read a CWS archive: PNG layers named by GetLayerLabel;
/// Annotation.WriteJob adds the build settings, the manifest and the G-code.
/// </summary>
internal sealed class CwsImageWriter : LayerImageWriter
{
    public CwsImageWriter(string path) : base(path)
    {
    }

    public CwsImageWriter(string path, Machine machine, PrintProfile profile, SKBitmap preview, int layerCount, float layerHeight) : base(path, machine, profile, preview, layerCount, layerHeight)
    {
    }

    public override void EncodeLayers(List<LayerItem> layerItems)
    {
        foreach (LayerItem item in layerItems)
        {
            int index = GetLayers().Count;
            PngCodec layer = new PngCodec(index, item.GetOrigin(), item.GetExtent(), GetLayerLabel(index + 1, item.GetExtent(), LayerCount, null));
            layer.ReplaceLayers(item.GetLayers());
            GetLayers().Add(layer);
        }
    }
}
