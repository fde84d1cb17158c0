/*
 * Paints a dark gray rectangle over the whole unit square, then a white dot at its center.
 */
using SkiaSharp;

internal sealed class BackdropPainter : SceneBase
{
    public BackdropPainter(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawRectangle(0f, 0f, 1f, 1f, SKColors.DarkGray, false, 1f);
        DrawDot(new SKPoint(0.5f, 0.5f), 0.8f, SKColors.White, false);
    }
}
