/*
 * Draws three lines that meet at (0.5, 0.6), with button-coloured dots of size 0.3 at that
 * junction and at both upper endpoints.
 */
using SkiaSharp;

internal sealed class ThreePointDiagram : SceneBase
{
    public ThreePointDiagram(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        // The left arm is dark red; the right arm and the vertical stem down to y = 1 are light
        // grey.
        DrawLine(0.2f, 0.15f, 0.5f, 0.6f, SKColors.DarkRed, 2);
        DrawLine(0.8f, 0.15f, 0.5f, 0.6f, SKColors.LightGray, 2);
        DrawLine(0.5f, 0.6f, 0.5f, 1f, SKColors.LightGray, 2);

        DrawDot(new SKPoint(0.2f, 0.15f), 0.3f, RenderDefaults.GetButtonColor(), false);
        DrawDot(new SKPoint(0.8f, 0.15f), 0.3f, RenderDefaults.GetButtonColor(), false);
        DrawDot(new SKPoint(0.5f, 0.6f), 0.3f, RenderDefaults.GetButtonColor(), false);
    }
}
