/*
 * Draws in black a three-point polygon with a text label, its apex at (0.5, 0) and base from (0.3,
 * 0.3) to (0.7, 0.3), then a dot centred at (0.5, 0.5) and finally a white arc.
 */
using SkiaSharp;

internal sealed class TriangleScene : SceneBase
{
    public TriangleScene(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        SKColor color = SKColors.Black;
        SKPoint[] points = new SKPoint[]
        {
            new SKPoint(0.5f, 0f),
            new SKPoint(0.3f, 0.3f),
            new SKPoint(0.7f, 0.3f)
        };
        DrawPolygon(points, color, false, StringTable.lkx(-1394830532));
        DrawDot(new SKPoint(0.5f, 0.5f), 0.6f, color, false);
        DrawArc(SKColors.White, 0.3f, 0.3f, 0.4f, 0.4f, 90f, 90f, 1f);
    }
}
