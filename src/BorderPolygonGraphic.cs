/*
 * Draws an icon scene in unit coordinates: a gray rectangle first, then a light-gray eight-point
 * polygon.
 */
using SkiaSharp;

internal sealed class BorderPolygonGraphic : SceneBase
{
    public BorderPolygonGraphic(int reso) : base(reso)
    {
    }

    #region Methods

    protected override void DrawScene()
    {
        DrawRectangle(0.1f, 0.5f, 0.8f, 0.4f, SKColors.Gray, false, 1f);
        // The points trace the unit square with a notch cut from x 0.2 to 0.8 reaching down to y
        // 0.8, leaving a U-shaped frame.
        DrawPolygon(new SKPoint[8]
        {
            new SKPoint(0.0f, 0.0f),
            new SKPoint(0.2f, 0.0f),
            new SKPoint(0.2f, 0.8f),
            new SKPoint(0.8f, 0.8f),
            new SKPoint(0.8f, 0.0f),
            new SKPoint(1f, 0.0f),
            new SKPoint(1f, 1f),
            new SKPoint(0.0f, 1f)
        }, SKColors.LightGray, false, StringTable.GetString(-1394830532));
    }

    #endregion
}
