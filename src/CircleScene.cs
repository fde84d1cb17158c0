/*
 * Draws a dot in the text colour offset by 30, then a black crosshair over it, both centred at
 * (0.5, 0.5).
 */
using SkiaSharp;

internal sealed class CircleScene : SceneBase
{
    public CircleScene(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawDot(new SKPoint(0.5f, 0.5f), 0.9f, DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30), false);
        DrawCrosshair(new SKPoint(0.5f, 0.5f), 0.9f, SKColors.Black);
    }
}
