using SkiaSharp;
using MiteZa.objects;
using MiteZa.interfaces;

internal sealed class ShadedTriangleIcon : SceneBase
{
    protected override void DrawIcon()
    {
        SKColor black = SKColors.Black;

        // A light gray band sits behind a black triangle that points right.
        nwn(SKColors.LightGray, 0.1f, 0.3f, 0.8f, 0.4f, 2f);
        nwf(new SKPoint[] { new SKPoint(0.4f, 0.45f), new SKPoint(0.4f, 0.85f), new SKPoint(0.7f, 0.65f), }, black, false, StringTable.lkx(-1394830532));
    }
}
