/*
 * Draws a ring icon: a gray oval across the full width, then a white dot and a smaller gray dot at
 * the centre.
 */
using SkiaSharp;

internal sealed class CircleIconDrawer : SceneBase
{
    public CircleIconDrawer(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawFilledOval(SKColors.Gray, 0f, 0.15f, 1f, 0.7f);
        DrawDot(new SKPoint(0.5f, 0.5f), 0.55f, SKColors.White, false);
        DrawDot(new SKPoint(0.5f, 0.5f), 0.35f, SKColors.Gray, false);
    }
}
