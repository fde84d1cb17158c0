/*
 * Draws a close glyph as two white lines of width 3, an X inset 0.2 from each edge.
 */
using SkiaSharp;

internal sealed class GlyphDrawer_Close : SceneBase
{
    public GlyphDrawer_Close(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawLine(0.2f, 0.2f, 0.8f, 0.8f, SKColors.White, 3);
        DrawLine(0.8f, 0.2f, 0.2f, 0.8f, SKColors.White, 3);
    }
}
