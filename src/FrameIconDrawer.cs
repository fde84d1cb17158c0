/*
 * Draws a frame icon: two vertical posts at x 0.2 and 0.8 with a dot on top of each, and two base
 * lines at y 0.95. The right-hand parts are gray.
 */
using SkiaSharp;

internal sealed class FrameIconDrawer : SceneBase
{
    public FrameIconDrawer(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawLine(0.2f, 0.2f, 0.2f, 1f, RenderDefaults.GetForeColor(), 2f);
        DrawLine(0.8f, 0.2f, 0.8f, 1f, SKColors.Gray, 2f);
        DrawLine(0f, 0.95f, 0.4f, 0.95f, RenderDefaults.GetButtonColor(), 3f);
        DrawLine(0.6f, 0.95f, 0.95f, 0.95f, SKColors.Gray, 3f);
        DrawDot(new SKPoint(0.2f, 0.2f), 0.4f, RenderDefaults.GetFrameColor(), false);
        DrawDot(new SKPoint(0.8f, 0.2f), 0.4f, SKColors.LightGray, false);
    }
}
