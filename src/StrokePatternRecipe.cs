/*
 * Draws line art in fractional coordinates: vertical strokes ending at y 0.95 that get shorter
 * from x 0.1 and then longer from x 0.7. It adds a four-point polygon in the frame color and a
 * base line along y 0.95.
 */
using SkiaSharp;

internal sealed class StrokePatternRecipe : SceneBase
{
    public StrokePatternRecipe(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        float top = (float)0.2;
        float x = (float)0.1;
        while (x < (float)0.7)
        {
            DrawLine(x, top, x, (float)0.95, RenderDefaults.GetForeColor(), (float)1.0);
            top += (float)0.1;
            x += (float)0.1;
        }
        // The second run restarts top at 0.6 and lowers it each step, so line lengths grow: 0.35,
        // then 0.45.
        top = (float)0.6;
        float x2;
        for (x2 = (float)0.7; x2 < (float)1.0; x2 += (float)0.1)
        {
            DrawLine(x2, top, x2, (float)0.95, RenderDefaults.GetForeColor(), (float)1.0);
            top -= (float)0.1;
        }
        SKPoint[] points = new SKPoint[]
        {
            new SKPoint((float)0.05, (float)0.2),
            new SKPoint((float)0.6, (float)0.8),
            new SKPoint((float)0.95, (float)0.4),
            new SKPoint((float)0.2, (float)0.05)
        };
        DrawPolygon(points, RenderDefaults.GetFrameColor(), false, "");
        DrawLine((float)0.05, (float)0.95, (float)0.95, (float)0.95, RenderDefaults.GetTrackColor(), (float)1.0);
    }
}
