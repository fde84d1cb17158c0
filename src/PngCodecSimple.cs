/// <summary>
/// PNG codec like PngCodec, except that the encoder it creates always gets false for MirrorX; its
/// ExpandTokens override just returns PngCodec's result.
/// </summary>
sealed class PngCodecSimple : PngCodec
{
    public PngCodecSimple(int index, float height, float thickness, string label) : base(index, height, thickness, label) { }

    public override string ExpandTokens(string text, Annotation annotation)
    {
        return base.ExpandTokens(text, annotation);
    }

    protected override IRasterEncoder CreateBounds(ExporterBase exporter)
    {
        LayerImageWriter writer = (LayerImageWriter)exporter;
        return new PngImageWriter(exporter.GetCanvasSize().Width, exporter.GetCanvasSize().Height, exporter.GetDotsPerInch().X, exporter.GetDotsPerInch().Y, writer.GetBitDepth(), false);
    }
}
