/*
 * Draws a fixed scene on construction, with coordinates given as fractions of the bitmap side: two
 * filled, outlined polygons in shifted shades of the text color, then a red line from (0.8, 0.5)
 * to (0.4, 0.5).
 */
using SkiaSharp;

internal sealed class SampleScene : SceneBase
{
    public SampleScene(int reso) : base(reso) { }

    protected override void DrawScene()
    {
        SKPoint[] front = new SKPoint[] {
            new SKPoint(0.4f, 0f),
            new SKPoint(1f, 0.5f),
            new SKPoint(0.4f, 1f),
        };
        DrawPolygon(front, DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30), true, StringTable.GetString(-1394808970));

        SKPoint[] back = new SKPoint[] {
            new SKPoint(0f, 1f),
            new SKPoint(0.8f, 0.5f),
            new SKPoint(0.4f, 0.5f),
            new SKPoint(0.4f, 0.2f),
        };
        DrawPolygon(back, DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), -60), true, StringTable.GetString(-1394808970));

        // A width ratio of 2 gives twice the base stroke, which is a tenth of the side.
        DrawLine(0.8f, 0.5f, 0.4f, 0.5f, SKColors.Red, 2f);
    }
}
