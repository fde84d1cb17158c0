/*
 * Draws a black circle at (0.5, 0.5) with two lines running out from its centre.
 */
using SkiaSharp;

internal sealed class CrosshairDrawable : SceneBase
{
    public CrosshairDrawable(int reso) : base(reso)
    {
    }


    protected override void DrawScene()
    {
        var color = SKColors.Black;
        DrawStrokedCircle(new SKPoint(0.5f, 0.5f), 0.8f, color, 1.5f);
        // Both lines share a shade offset from the circle colour and end at (0.5, 0.25) and (0.7,
        // 0.65).
        DrawLine(0.5f, 0.5f, 0.5f, 0.25f, DrawingHelpers.OffsetColor(color, 0x46), 1.5f);
        DrawLine(0.5f, 0.5f, 0.7f, 0.65f, DrawingHelpers.OffsetColor(color, 0x46), 1.5f);
    }
}
