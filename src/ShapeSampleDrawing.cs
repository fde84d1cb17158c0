/*
 * Draws an open black outline with 4-unit strokes: three sides of the square from 0 to 1, with the
 * top and right edges broken, an unfilled corner triangle at (1, 0), and a diagonal heading from
 * that corner toward (0.5, 0.5).
 */
using SkiaSharp;

internal sealed class ShapeSampleDrawing : SceneBase
{
    public ShapeSampleDrawing(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        var col = SKColors.Black;
        var sizestrich = 4f;

        DrawLine(0f, 0f, 0.4f, 0f, col, sizestrich);
        DrawLine(0f, 0f, 0f, 1f, col, sizestrich);
        DrawLine(0f, 1f, 1f, 1f, col, sizestrich);
        DrawLine(1f, 1f, 1f, 0.6f, col, sizestrich);
        var pt3 = new[]
                  {
                      new SKPoint(0.6f, 0f),
                      new SKPoint(1f, 0f),
                      new SKPoint(1f, 0.4f)
                  };

        DrawPolygon(pt3, col, false, "ESCAPE");

        DrawLine(0.9f, 0.1f, 0.5f, 0.5f, col, 4f);
    }
}
