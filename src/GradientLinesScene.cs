/*
 * Draws five horizontal text-coloured lines from x 0.15 to 1 at y = 1, 0.82, 0.64, 0.46 and 0.28,
 * then two red lines crossing at (0.75, 0.25).
 */
using Skia = SkiaSharp;

internal sealed class GradientLinesScene : SceneBase
{
    public GradientLinesScene(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        for (int i = 0; i < 5; i++)
        {
            DrawLine(0.15f, 1f - (float)i * 0.18f, 1f, 1f - (float)i * 0.18f, RenderDefaults.GetTextColor(), 2f);
        }
        DrawLine(0.75f, 0.0f, 0.75f, 0.5f, Skia.SKColors.Red, 3f);
        DrawLine(0.50f, 0.25f, 1f, 0.25f, Skia.SKColors.Red, 3f);
    }
}
