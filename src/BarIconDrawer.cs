/*
 * Draws a bar icon: a vertical line from 0.2 to 0.8 between two outlined rectangles spanning 0–0.2
 * and 0.7–1.
 */
using SkiaSharp;

internal sealed class BarIconDrawer : SceneBase
{
    public BarIconDrawer(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawLine(0.5f, 0.2f, 0.5f, 0.8f, RenderDefaults.GetForeColor(), 2f);
        DrawRectangle(0f, 0f, 1f, 0.2f, RenderDefaults.GetTextColor(), false, 1f);
        DrawRectangle(0f, 0.7f, 1f, 0.3f, RenderDefaults.GetTextColor(), false, 1f);
    }
}
