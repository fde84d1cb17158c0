internal sealed class LogoDrawer : SceneBase
{
    protected override void DrawLogo()
    {
        // Two full 360° arcs in red and black, with the text drawn between them.
        nwk(SkiaSharp.SKColors.Red, 0.05f, -0.1f, 0.9f, 0.9f, 0f, 360f, 1f);
        this.nwa(new SkiaSharp.SKPoint(0.5f, 0.1f), 0.9f, RenderDefaults.GetTextColor(), false);
        nwk(SkiaSharp.SKColors.Black, 0.05f, -0.35f, 0.9f, 0.9f, 0f, 360f, 1f);
    }
}
