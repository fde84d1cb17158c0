using MiteZa.fsettings;
using SkiaSharp;

/// <summary>
/// Print output for machines that read a job folder described by an .msvs file: 8-bit PNG layers;
/// Annotation.WriteJob writes the .msvs file with the layer list for the brands that use it.
/// </summary>
internal sealed class ChfImageWriter : LayerImageWriter
{
    public ChfImageWriter(string path) : base(path)
    {
    }

    public ChfImageWriter(string path, Machine machine, PrintProfile profile, SKBitmap preview, int layerCount, float layerHeight) : base(path, machine, profile, preview, layerCount, layerHeight)
    {
    }
}
