/*
 * Draws a black rectangle starting at the origin, then a red dot centred at (0.7, 0.7).
 */
using SkiaSharp;

sealed class RectangleArtwork : SceneBase
{
    public RectangleArtwork(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawRectangle(0.0f, 0.0f, 0.9f, 0.9f, SKColors.Black, true, 1);
        DrawDot(new SKPoint(0.7f, 0.7f), 0.2f, SKColors.Red, false);
    }
}
