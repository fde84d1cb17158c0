/*
 * Paints a fixed figure with coordinates between 0 and 1: a centred dot in the text colour, a
 * black full-circle arc and four black lines through or ending at the centre.
 */
using SkiaSharp;

internal sealed class SketchPainter : SceneBase
{
    public SketchPainter(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawDot(new SKPoint(0.5f, 0.5f), 0.9f, RenderDefaults.GetTextColor(), false);
        DrawArc(SKColors.Black, 0.05f, 0.05f, 0.9f, 0.9f, 0f, 360f, 1f);
        DrawLine(0.5f, 0.1f, 0.5f, 0.9f, SKColors.Black, 1f);
        DrawLine(0.1f, 0.5f, 0.9f, 0.5f, SKColors.Black, 1f);
        DrawLine(0.2f, 0.2f, 0.5f, 0.5f, SKColors.Black, 1f);
        DrawLine(0.2f, 0.8f, 0.5f, 0.5f, SKColors.Black, 1f);
    }
}
