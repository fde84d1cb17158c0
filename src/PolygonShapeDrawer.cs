/*
 * Fills two quadrilaterals in unit coordinates: a front rectangle spanning 0 to 0.8 in X and 0.2
 * to 1 in Y, and a slanted face shifted 0.2 in X. They use two gold shades.
 */
using SkiaSharp;

internal sealed class PolygonShapeDrawer : SceneBase
{
    public PolygonShapeDrawer(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        SKPoint[] frontFace = new SKPoint[]
        {
        new SKPoint(0f, 0.2f),
        new SKPoint(0f, 1f),
        new SKPoint(0.8f, 1f),
        new SKPoint(0.8f, 0.2f)
        };
        SKPoint[] topFace = new SKPoint[]
        {
        new SKPoint(0f, 1f),
        new SKPoint(0.8f, 1f),
        new SKPoint(1f, 0.6f),
        new SKPoint(0.2f, 0.6f)
        };
        DrawPolygon(frontFace, SKColors.Gold, false, StringTable.lkx(-1394830532));
        // The slanted face is drawn second, so it covers the front face where they overlap.
        DrawPolygon(topFace, SKColors.Goldenrod, false, StringTable.lkx(-1394830532));
    }
}
