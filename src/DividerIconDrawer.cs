/*
 * Draws a divider icon: a black vertical line at x 0.5 with an unfilled triangle on each side. The
 * two triangles mirror each other about the line and use the button colour and the same label
 * string.
 */
using SkiaSharp;

internal sealed class DividerIconDrawer : SceneBase
{
    public DividerIconDrawer(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawLine(0.5f, 0f, 0.5f, 0.95f, SKColors.Black, 1f);
        // Each triangle's upright edge sits 0.1 from the line, at 0.4 and 0.6, which leaves a gap
        // on both sides.
        SKPoint[] array = new SKPoint[3]
        {
            new SKPoint(0.4f, 0f),
            new SKPoint(0.4f, 0.95f),
            new SKPoint(0f, 0.95f)
        };
        SKColor sKColor = RenderDefaults.GetButtonColor();
        string text = StringTable.GetString(-1394830532);
        DrawPolygon(array, sKColor, false, text);
        SKPoint[] array2 = new SKPoint[3]
        {
            new SKPoint(0.6f, 0f),
            new SKPoint(0.6f, 0.95f),
            new SKPoint(0.95f, 0.95f)
        };
        SKColor sKColor2 = RenderDefaults.GetButtonColor();
        bool filled = false;
        string text2 = StringTable.GetString(-1394830532);
        DrawPolygon(array2, sKColor2, filled, text2);
    }
}
