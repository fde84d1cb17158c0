/*
 * Draws a grid diagram: five horizontal lines in the theme's text colour, overlaid by two black
 * polygons labelled "X".
 */
using SkiaSharp;

internal sealed class GridDiagram : SceneBase
{
    public GridDiagram(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        // Rows step down by 0.18 from y = 1, so i = 4 puts the last line at 1 - 0.72 = 0.28; each
        // line runs from x = 0.15 to 1 with width 2.
        for (int i = 0; i < 5; i++)
        {
            DrawLine(0.15f, 1 - (i * 0.18f), 1f, 1 - (i * 0.18f), RenderDefaults.GetTextColor(), 2);
        }

        // A quadrilateral, then a triangle with its corner at (1, 0), both drawn with the same
        // arguments.
        DrawPolygon(new SKPoint[]{
             new SKPoint( 0.9f,0f) ,
             new SKPoint( 1f,0.1f) ,
             new SKPoint( 0.5f,0.6f) ,
             new SKPoint( 0.4f,0.5f)
             }, SKColors.Black, false, "X");

        DrawPolygon(new SKPoint[]{
             new SKPoint( 0.5f,0f) ,
             new SKPoint( 1f,0f) ,
             new SKPoint( 1f,0.5f)
             }, SKColors.Black, false, "X");
    }
}
