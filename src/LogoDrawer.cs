/// <summary>
/// Draws a red full circle, then a dot in the theme text color, then a black full circle at a
/// different vertical offset.
/// </summary>
internal sealed class LogoDrawer : SceneBase
{
    public LogoDrawer(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawArc(SkiaSharp.SKColors.Red, 0.05f, -0.1f, 0.9f, 0.9f, 0f, 360f, 1f);
        this.DrawDot(new SkiaSharp.SKPoint(0.5f, 0.1f), 0.9f, RenderDefaults.GetTextColor(), false);
        DrawArc(SkiaSharp.SKColors.Black, 0.05f, -0.35f, 0.9f, 0.9f, 0f, 360f, 1f);
    }
}
