using SkiaSharp;

internal sealed class IconPainter : SceneBase
{
    public IconPainter(int reso) : base(reso)
    {
    }

    /// <summary>
    /// Drawn in this order, so the black circle and polygon paint over the dot. All three use
    /// positions relative to the area, centred on (0.5, 0.5).
    /// </summary>
    protected override void DrawScene()
    {
        // Draw out a dot in the middle of the area
        DrawDot(new SKPoint(0.5f, 0.5f), 0.8f, RenderDefaults.GetTextColor(), false);

        // Draw out a stroked circle around the same point
        DrawStrokedCircle(new SKPoint(0.5f, 0.5f), 0.8f, SKColors.Black, 1f);

        // Draw an open polygon
        DrawPolygon(new SKPoint[] {new SKPoint(0.45f, 0.50f), new SKPoint(0.45f, 0.9f),
                                    new SKPoint(0.05f, 0.95f)},
                                    SKColors.Black, false, "WatermarkPath");
    }
}
