/*
 * Paints the upward cube faces in three colours derived from the default text colour: offset by
 * 30, unchanged, and complementary.
 */
using SkiaSharp;

internal sealed class TitleDrawing : SceneBase
{
    public TitleDrawing(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawUpCubeFaces(DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30), RenderDefaults.GetTextColor(), DrawingHelpers.ToComplementaryHsv(RenderDefaults.GetTextColor()));
    }
}
