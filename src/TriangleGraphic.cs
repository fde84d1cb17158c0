/*
 * Draws a dark-blue icon scene in unit coordinates: an arc, a vertical line at x 0.8 from y 0.5 to
 * 0.8, and a triangle with its base on y 0.5 and its tip at (0.2, 0.8).
 */
using SkiaSharp;

internal sealed class TriangleGraphic : SceneBase
{
    public TriangleGraphic(int reso) : base(reso)
    {
    }

    #region Methods

    protected override void DrawScene()
    {
        SKColor skiaColor = SKColors.DarkBlue;
        DrawArc(skiaColor, 0.2f, 0.2f, 0.6f, 0.6f, 180f, 180f, 3f);
        DrawLine(0.8f, 0.5f, 0.8f, 0.8f, skiaColor, 3f);
        DrawPolygon(new SKPoint[3]
        {
            new SKPoint(0.4f, 0.5f),
            new SKPoint(0.0f, 0.5f),
            new SKPoint(0.2f, 0.8f)
        }, skiaColor, false, StringTable.GetString(-1394830532));
    }

    #endregion
}
