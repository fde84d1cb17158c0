/*
 * Draws a fixed scene from hard-coded fractional coordinates: a gray rectangle, two polygons in
 * the text colour that share one table string and get false for isPath, a white rectangle with a
 * negative first coordinate, and a dark blue label from another table string.
 */
using SkiaSharp;

internal sealed class ShapesScene : SceneBase
{
    public ShapesScene(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        base.DrawRectangle(0.2f, 0.2f, 0.6f, 0.6f, SKColors.Gray, true, 1f);
        // These four points form a slanted band from the top-right corner toward the centre, while
        // array2 is a triangle in that same corner.
        SKPoint[] array = new SKPoint[]
        {
            new SKPoint(0.9f, 0f),
            new SKPoint(1f, 0.1f),
            new SKPoint(0.5f, 0.6f),
            new SKPoint(0.4f, 0.5f)
        };
        SKColor color = RenderDefaults.GetTextColor();
        bool isPath = false;
        string text = StringTable.lkx(-1394830532);
        base.DrawPolygon(array, color, isPath, text);
        SKPoint[] array2 = new SKPoint[]
        {
            new SKPoint(0.5f, 0f),
            new SKPoint(1f, 0f),
            new SKPoint(1f, 0.5f)
        };
        SKColor color2 = RenderDefaults.GetTextColor();
        bool isPath2 = false;
        string text2 = StringTable.lkx(-1394830532);
        base.DrawPolygon(array2, color2, isPath2, text2);
        base.DrawRectangle(-0.1f, 0.4f, 1.2f, 0.6f, SKColors.White, false, 1f);
        base.DrawLabel(SKColors.DarkBlue, StringTable.lkx(-1394819639), 0f, 0.4f, 1f, false);
    }
}
