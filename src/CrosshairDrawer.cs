/// <summary>
/// Draws, through the base helpers, a white stroked circle at (0.5, 0.5) and two white vertical
/// segments on x = 0.5, stroke width 2.
/// </summary>
internal sealed class CrosshairDrawer : SceneBase
{
    public CrosshairDrawer(int reso) : base(reso)
    {
    }

    protected override void DrawScene() {
        base.DrawStrokedCircle(new (0.5f, 0.5f), 0.8f, SkiaSharp.SKColors.White, 2);
        base.DrawLine(0.5f, 0.8f, 0.5f, 0.4f, SkiaSharp.SKColors.White, 2);
        base.DrawLine(0.5f, 0.2f, 0.5f, 0.3f, SkiaSharp.SKColors.White, 2);
    }
}
