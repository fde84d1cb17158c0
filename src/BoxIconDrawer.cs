/*
 * Draws a box-outline icon in DrawScene from black lines and triangles, with coordinates given as
 * fractions from 0.05 to 0.95; the resolution goes unchanged to SceneBase.
 */
using SkiaSharp;

internal sealed class BoxIconDrawer : SceneBase
{
    public BoxIconDrawer(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        // Left and right sides, then the top edge and a crossbar at 0.45, each 2 wide; no bottom
        // edge is drawn.
        DrawLine(0.05f, 0.05f,
            0.05f, 0.95f,
            SKColors.Black, 2f);

        DrawLine(0.95f, 0.05f,
            0.95f, 0.95f,
            SKColors.Black, 2f);

        DrawLine(0.05f, 0.05f,
            0.95f, 0.05f,
            SKColors.Black, 2f);

        DrawLine(0.05f, 0.45f,
            0.95f, 0.45f,
            SKColors.Black, 2f);

        // Each triangle has its right angle at a corner of the top edge or crossbar and spans 0.45
        // across and 0.2 down; the crossbar pairs repeat the top pairs shifted down by 0.4.
        DrawPolygon(new SKPoint[] { new SKPoint(0.05f, 0.05f), new SKPoint(0.5f, 0.05f), new SKPoint(0.05f, 0.25f), }, SKColors.Black, false, StringTable.lkx(-1394830532));
        DrawPolygon(new SKPoint[] { new SKPoint(0.05f, 0.45f), new SKPoint(0.5f, 0.45f), new SKPoint(0.05f, 0.65f), }, SKColors.Black, false, StringTable.lkx(-1394830532));

        DrawPolygon(new SKPoint[] { new SKPoint(0.5f, 0.05f), new SKPoint(0.95f, 0.05f), new SKPoint(0.95f, 0.25f), }, SKColors.Black, false, StringTable.lkx(-1394830532));
        DrawPolygon(new SKPoint[] { new SKPoint(0.5f, 0.45f), new SKPoint(0.95f, 0.45f), new SKPoint(0.95f, 0.65f), }, SKColors.Black, false, StringTable.lkx(-1394830532));
    }
}
