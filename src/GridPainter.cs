/// <summary>
/// Draws a fixed picture in unit coordinates: four vertical fore-colored lines at x 0.2, 0.4, 0.6
/// and 0.8 from y 0.4 to 1, a text-colored dot at (0.5, 0.4), and a black X spanning x 0.4–0.9, y
/// 0–0.5.
/// </summary>
internal sealed class GridPainter : SceneBase
{
    public GridPainter(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawLine(0.2f, 0.4f, 0.2f, 1f, RenderDefaults.GetForeColor(), 2f);
        DrawLine(0.4f, 0.4f, 0.4f, 1f, RenderDefaults.GetForeColor(), 2f);
        DrawLine(0.6f, 0.4f, 0.6f, 1f, RenderDefaults.GetForeColor(), 2f);
        DrawLine(0.8f, 0.4f, 0.8f, 1f, RenderDefaults.GetForeColor(), 2f);
        DrawDot(new SkiaSharp.SKPoint(0.5f, 0.4f), 0.6f, RenderDefaults.GetTextColor(), false);
        DrawLine(0.9f, 0f, 0.4f, 0.5f, SkiaSharp.SKColors.Black, 3f);
        DrawLine(0.4f, 0f, 0.9f, 0.5f, SkiaSharp.SKColors.Black, 3f);
    }
}
