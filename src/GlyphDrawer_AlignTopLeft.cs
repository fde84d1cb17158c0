/*
 * Draws a glyph in coordinates running from 0 to 1: four corner triangles, all with the same
 * colour and string argument, then two arrows crossing at the centre. Each triangle's legs are
 * 0.45 long, so neighbouring corners leave a 0.1 gap along each edge, for example from 0.45 to
 * 0.55 on the top edge.
 */
using SkiaSharp;

internal sealed class GlyphDrawer_AlignTopLeft : SceneBase
{
    public GlyphDrawer_AlignTopLeft(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        //top right
        DrawPolygon(new[] { new SKPoint(0.55f, 0), new SKPoint(1, 0), new SKPoint(1, 0.45f) }, RenderDefaults.GetTextColor(), false, StringTable.GetString(-1394830532));
        //bottom left
        DrawPolygon(new[] { new SKPoint(0, 0.55f), new SKPoint(0, 1), new SKPoint(0.45f, 1) }, RenderDefaults.GetTextColor(), false, StringTable.GetString(-1394830532));
        //top left
        DrawPolygon(new[] { new SKPoint(0, 0), new SKPoint(0.45f, 0), new SKPoint(0, 0.45f) }, RenderDefaults.GetTextColor(), false, StringTable.GetString(-1394830532));
        //bottom right
        DrawPolygon(new[] { new SKPoint(1, 0.55f), new SKPoint(1, 1), new SKPoint(0.55f, 1) }, RenderDefaults.GetTextColor(), false, StringTable.GetString(-1394830532));
        //center arrows
        DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.75f, 0.25f), new SKPoint(0.25f, 0.75f), 0.3f, 0.3f);
        // This arrow runs top-left to bottom-right, crossing the first at (0.5, 0.5) with the same
        // colours and 0.3 sizes.
        DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.25f, 0.25f), new SKPoint(0.75f, 0.75f), 0.3f, 0.3f);
    }
}
