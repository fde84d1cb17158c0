/*
 * Draws a fixed scene of three shapes: a triangle on the (0.55, 0), (1, 0), (1, 0.45) corner, a
 * dot near the middle and an arrow from (0.75, 0.25) to (0.25, 0.75).
 */
using System.Text;

internal sealed class PrimaryShapeLayout : SceneBase
{
    public PrimaryShapeLayout(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawPolygon(new SkiaSharp.SKPoint[] { new SkiaSharp.SKPoint(0.55f, 0f), new SkiaSharp.SKPoint(1f, 0f), new SkiaSharp.SKPoint(1f, 0.45f) }, RenderDefaults.GetTextColor(), false, StringTable.GetString(-1394830532));
        DrawDot(new SkiaSharp.SKPoint(0.47f, 0.47f), 0.5f, RenderDefaults.GetForeColor(), false);
        DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SkiaSharp.SKPoint(0.75f, 0.25f), new SkiaSharp.SKPoint(0.25f, 0.75f), 0.3f, 0.3f);
    }
}
