using SkiaSharp;

internal sealed class BoxIconDrawer : SceneBase
{
    /// <summary>
    /// Coordinates are fractions of the icon size, with a 0.05 margin on each side.
    /// </summary>
    protected override void DrawIcon()
    {
        nwo(0.05f, 0.05f,
            0.05f, 0.95f,
            SKColors.Black, 2f);

        nwo(0.95f, 0.05f,
            0.95f, 0.95f,
            SKColors.Black, 2f);

        nwo(0.05f, 0.05f,
            0.95f, 0.05f,
            SKColors.Black, 2f);

        // The line at 0.45 splits the box into upper and lower sections; the bottom edge is left
        // open.
        nwo(0.05f, 0.45f,
            0.95f, 0.45f,
            SKColors.Black, 2f);

        // Each section gets two corner triangles that meet at x 0.5 and reach 0.2 down from the
        // section's top edge.
        nwf(new SKPoint[] { new SKPoint(0.05f, 0.05f), new SKPoint(0.5f, 0.05f), new SKPoint(0.05f, 0.25f), }, SKColors.Black, false, StringTable.lkx(-1394830532));
        nwf(new SKPoint[] { new SKPoint(0.05f, 0.45f), new SKPoint(0.5f, 0.45f), new SKPoint(0.05f, 0.65f), }, SKColors.Black, false, StringTable.lkx(-1394830532));

        nwf(new SKPoint[] { new SKPoint(0.5f, 0.05f), new SKPoint(0.95f, 0.05f), new SKPoint(0.95f, 0.25f), }, SKColors.Black, false, StringTable.lkx(-1394830532));
        nwf(new SKPoint[] { new SKPoint(0.5f, 0.45f), new SKPoint(0.95f, 0.45f), new SKPoint(0.95f, 0.65f), }, SKColors.Black, false, StringTable.lkx(-1394830532));
    }
}
