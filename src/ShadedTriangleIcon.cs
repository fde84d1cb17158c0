/*
 * Draws an icon of a light gray oval with a black triangle over it in fractional coordinates; the
 * resolution goes to SceneBase.
 */
using SkiaSharp;
using MiteZa.objects;

internal sealed class ShadedTriangleIcon : SceneBase
{
    public ShadedTriangleIcon(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        SKColor black = SKColors.Black;

        DrawOval(SKColors.LightGray, 0.1f, 0.3f, 0.8f, 0.4f, 2f);
        DrawPolygon(new SKPoint[] { new SKPoint(0.4f, 0.45f), new SKPoint(0.4f, 0.85f), new SKPoint(0.7f, 0.65f), }, black, false, StringTable.lkx(-1394830532));
    }
}
