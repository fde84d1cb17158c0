/*
 * Draws five horizontal text-coloured lines from x 0.15 to 1, stepping down from y 1 by 0.18, then
 * two black polygons. The first is a thin four-sided strip running diagonally from near the origin
 * to (0.5, 0.5), and the second is a triangle.
 */
using Skia = SkiaSharp;

internal sealed class WireframeScene : SceneBase
{
    public WireframeScene(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        for (int i = 0; i < 5; i++)
        {
            DrawLine(0.15f, 1f - (float)i * 0.18f, 1f, 1f - (float)i * 0.18f, RenderDefaults.GetTextColor(), 2f);
        }
        DrawPolygon(new Skia.SKPoint[4]
        {
            new Skia.SKPoint(0f, 0.1f),
            new Skia.SKPoint(0.1f, 0f),
            new Skia.SKPoint(0.5f, 0.5f),
            new Skia.SKPoint(0.4f, 0.6f)
        }, Skia.SKColors.Black, false, StringTable.lkx(-1394830532));
        // The triangle's first corner is (0.5, 0.5), the strip's third point, and both polygons
        // pass the same StringTable entry.
        DrawPolygon(new Skia.SKPoint[3]
        {
            new Skia.SKPoint(0.5f, 0.5f),
            new Skia.SKPoint(0f, 0.5f),
            new Skia.SKPoint(0.5f, 0f)
        }, Skia.SKColors.Black, false, StringTable.lkx(-1394830532));
    }
}
