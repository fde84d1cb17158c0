/*
 * Draws an icon made of a black rectangle over the full unit area with a white dot centred on it.
 */
using SkiaSharp;

internal sealed class SquareIcon : SceneBase
{
    public SquareIcon(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawRectangle(0f, 0f, 1f, 1f, SKColors.Black, false, 1f);
        DrawDot(new SKPoint(.5f, .5f), .8f, SKColors.White, false);
    }
}
