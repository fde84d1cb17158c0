/*
 * Draws, in unit coordinates, a centre dot and a white horizontal line, then redraws the line's
 * left half in red.
 */
using SkiaSharp;

class CrossGuideOverlay : SceneBase
{
    public CrossGuideOverlay(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawDot(new SKPoint(0.5f, 0.5f), 0.8f, RenderDefaults.GetTextColor(), false);
        DrawLine(0.1f, 0.5f, 0.9f, 0.5f, SKColors.White, 1);
        DrawLine(0.1f, 0.5f, 0.5f, 0.5f, SKColors.Red, 1);

    }
}
