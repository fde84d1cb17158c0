/*
 * Draws a sprue icon in coordinates from 0 to 1, passing the resolution to the base class.
 */
using MiteZa.objects;
using SkiaSharp;

internal sealed class SprueIconPainter : SceneBase
{
    public SprueIconPainter(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawPolygon(new SKPoint[5]
        {
            new SKPoint(0f, 0f),
            new SKPoint(1f, 0f),
            new SKPoint(0.75f, 0.8f),
            new SKPoint(0.5f, 0.3f),
            new SKPoint(0.25f, 0.8f)
        }, RenderDefaults.GetTextColor(), false, "ConvexHull");
        // Each pair, a larger black rectangle around a smaller green-yellow one, sits under one
        // leg of the polygon, at x 0.25 and 0.75.
        DrawRectangle(0.1f, 0.65f, 0.3f, 0.3f, SKColors.Black, false, 1f);
        DrawRectangle(0.6f, 0.65f, 0.3f, 0.3f, SKColors.Black, false, 1f);
        DrawRectangle(0.15f, 0.7f, 0.2f, 0.2f, SKColors.GreenYellow, false, 1f);
        DrawRectangle(0.65f, 0.7f, 0.2f, 0.2f, SKColors.GreenYellow, false, 1f);
    }
}
