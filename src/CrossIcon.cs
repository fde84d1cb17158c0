/// <summary>
/// Draws in unit coordinates a full-size rectangle in the text color offset by 30, then a triangle
/// from the centre to (0.15, 1) and (0.85, 1) in the text color offset by -60, then black lines: a
/// shallow diagonal across the icon and three spokes from the centre to the triangle's corners and
/// the top edge.
/// </summary>
internal sealed class CrossIcon : SceneBase {
    public CrossIcon(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawRectangle(0f, 0f, 1f, 1f, DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30), false, 1f);
        DrawPolygon(new SkiaSharp.SKPoint[] { new SkiaSharp.SKPoint(0.5f, 0.5f), new SkiaSharp.SKPoint(0.15f, 1f), new SkiaSharp.SKPoint(0.85f, 1f) }, DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), -60), false, StringTable.Get(-1394830532));
        DrawLine(0f, 0.4f, 1f, 0.6f, SkiaSharp.SKColors.Black, 1f);
        DrawLine(0.5f, 0.5f, 0.15f, 1f, SkiaSharp.SKColors.Black, 1f);
        DrawLine(0.5f, 0.5f, 0.5f, 0f, SkiaSharp.SKColors.Black, 1f);
        DrawLine(0.5f, 0.5f, 0.85f, 1f, SkiaSharp.SKColors.Black, 1f);
    }
}
