/*
 * Draws three dots in the text color, then a white triangle and a smaller black triangle whose
 * corners lie inside the white one's.
 */
using SkiaSharp;

sealed class TriangleArtwork : SceneBase
{
    public TriangleArtwork(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawDot(new SKPoint(0.2f, 0.3f), 0.35f, RenderDefaults.GetTextColor(), true);
        DrawDot(new SKPoint(0.2f, 0.7f), 0.35f, RenderDefaults.GetTextColor(), true);
        DrawDot(new SKPoint(0.8f, 0.5f), 0.35f, RenderDefaults.GetTextColor(), true);

        // The final string argument is passed through unchanged. Its meaning depends on DrawPolygon.
        DrawPolygon(new SKPoint[]
        {
            new SKPoint(0.25f, 0.25f),
            new SKPoint(0.25f, 0.75f),
            new SKPoint(0.75f, 0.5f),

        },
        SKColors.White, false, "X");

        // Drawn after the white triangle, so it is painted over it, leaving a white outline band
        // around the black shape.
        DrawPolygon(new SKPoint[]
        {
            new SKPoint(0.35f, 0.35f),
            new SKPoint(0.35f, 0.66f),
            new SKPoint(0.65f, 0.5f),

        },
        SKColors.Black, false, "X");
    }
}
