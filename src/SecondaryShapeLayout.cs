/*
 * Draws a black circle at (0.5, 0.5) and a thicker black line from (0.7, 0.7) to (1, 1).
 */
using SkiaSharp;

internal sealed class SecondaryShapeLayout : SceneBase
{
    public SecondaryShapeLayout(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawStrokedCircle(new SKPoint(0.5f, 0.5f), 0.7f, SKColors.Black, 2f);
        DrawLine(0.7f, 0.7f, 1f, 1f, SKColors.Black, 4f);
    }
}
