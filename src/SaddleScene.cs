/*
 * Draws a filled half arc from 0 to 180 degrees in the text colour, then a saddle-brown oval over
 * it.
 */
using SkiaSharp;

internal sealed class SaddleScene : SceneBase
{
    public SaddleScene(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawFilledArc(RenderDefaults.GetTextColor(), 0.1f, 0.1f, 0.8f, 0.8f, 0f, 180f);
        DrawFilledOval(SKColors.SaddleBrown, 0.1f, 0.35f, 0.8f, 0.3f);
    }
}
