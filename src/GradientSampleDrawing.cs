/*
 * Draws four arrows in the theme's foreground and button colors, all with the same two 0.2 size
 * values: one between (0.3, 0.3) and (0.7, 0.7), and three whose second point lies near that
 * diagonal.
 */
using SkiaSharp;

internal sealed class GradientSampleDrawing : SceneBase
{
    public GradientSampleDrawing(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.15f, 0.6f), new SKPoint(0.3f, 0.3f), 0.2f, 0.2f);
        DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.4f, 0.85f), new SKPoint(0.7f, 0.7f), 0.2f, 0.2f);
        DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.3f, 0.3f), new SKPoint(0.7f, 0.7f), 0.2f, 0.2f);
        DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.85f, 0.15f), new SKPoint(0.6f, 0.4f), 0.2f, 0.2f);
    }
}
