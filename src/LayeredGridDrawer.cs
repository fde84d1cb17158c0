/// <summary>
/// Draws five horizontal lines in the text colour from x 0.15 to 1 at y = 1, 0.82, 0.64, 0.46,
/// 0.28, then an unfilled black rectangle.
/// </summary>
internal sealed class LayeredGridDrawer : SceneBase
{
    public LayeredGridDrawer(int reso) : base(reso)
    {
    }

    protected override void DrawScene() {
        for (int i = 0; i < 5; i++) {
            base.DrawLine(0.15f, 1 - (i * 0.18f), 1, 1 - (i * 0.18f), RenderDefaults.GetTextColor(), 2);
        }
        base.DrawRectangle(0, 0, 0.6f, 0.6f, SkiaSharp.SKColors.Black, false, 1);
    }
}
