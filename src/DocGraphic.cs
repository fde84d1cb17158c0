/*
 * Two scenes override DrawScene to paint fixed shapes through SceneBase's drawing helpers, with
 * every coordinate between 0 and 1 and the resolution passed straight to the base.
 */
using SkiaSharp;

sealed class DrawScenePolygons : SceneBase
{
    public DrawScenePolygons(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawPolygon(new SKPoint[]
        {
            new SKPoint(0.2f, 0.65f),
            new SKPoint(0.8f, 0.65f),
            new SKPoint(1f,   1),
            new SKPoint(0,   1) },
            DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30), true, StringTable.GetString(-1394808970));

        // The filled oval comes before the red outline with the same bounds, so the outline is
        // painted over it.
        DrawFilledOval(DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), -60), 0.2f, 0.45f, 0.6f, 0.2f);

        DrawOval(SKColors.Red, 0.2f, 0.45f, 0.6f, 0.2f, 2);

        // These two lines cross at (0.75, 0.25), each arm reaching 0.25 from the centre.
        DrawLine(0.75f, 0f, 0.75f, 0.5f, SKColors.ForestGreen, 3f);
        DrawLine(0.5f, 0.25f, 1f, 0.25f, SKColors.ForestGreen, 3f);

    }
}

sealed class DrawSceneLines : SceneBase
{
    public DrawSceneLines(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawRectangle(0.1f, 0.6f, 0.8f, 0.6f, RenderDefaults.GetForeColor(), false, 1f);
        DrawDot(new SKPoint(0.5f, 0.4f), 0.8f, RenderDefaults.GetTextColor(), false);
    }
}
