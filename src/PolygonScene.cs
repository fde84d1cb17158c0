/*
 * Draws three filled triangles that share the edge from (0.1, 0.9) to (0.9, 0.1), each with a
 * different third vertex, in the text colour and in that colour offset by -60 and +30.
 */
using SkiaSharp;

internal sealed class PolygonScene : SceneBase
{
    public PolygonScene(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawPolygon(new SKPoint[3]
        {
        new SKPoint(0.1f, 0.9f),
        new SKPoint(0.9f, 0.1f),
        new SKPoint(1f, 0.8f)
        }, RenderDefaults.GetTextColor(), true, StringTable.GetString(-1394808970));
        DrawPolygon(new SKPoint[3]
        {
        new SKPoint(0.1f, 0.9f),
        new SKPoint(0.9f, 0.1f),
        new SKPoint(0f, 0.3f)
        }, DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), -60), true, StringTable.GetString(-1394808970));
        DrawPolygon(new SKPoint[3]
        {
        new SKPoint(0.1f, 0.9f),
        new SKPoint(0.9f, 0.1f),
        new SKPoint(0.3f, 0f)
        }, DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30), true, StringTable.GetString(-1394808970));
        // Drawn last, so the red line of width 2 lies over the shared edge.
        DrawLine(0.1f, 0.9f, 0.9f, 0.1f, SKColors.Red, 2f);
    }
}
