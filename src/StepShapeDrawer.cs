/*
 * Draws a dark blue polygon with a notch between x 0.2 and 0.8 down to 0.35 and a cut corner at
 * the top right, plus a dark blue and a white rectangle, all in coordinates from 0 to 1.
 */
using SkiaSharp;

internal sealed class StepShapeDrawer : SceneBase
{
    public StepShapeDrawer(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawPolygon(new SKPoint[]
        {
        new SKPoint(0f, 0f),
        new SKPoint(0f, 1f),
        new SKPoint(1f, 1f),
        new SKPoint(1f, 0.2f),
        new SKPoint(0.8f, 0f),
        new SKPoint(0.8f, 0.35f),
        new SKPoint(0.2f, 0.35f),
        new SKPoint(0.2f, 0f)
        }, SKColors.DarkBlue, false, StringTable.GetString(-1394830532));
        DrawRectangle(0.55f, 0f, 0.15f, 0.25f, SKColors.DarkBlue, false, 1f);
        DrawRectangle(0.2f, 0.5f, 0.6f, 0.35f, SKColors.White, false, 1f);
    }
}
