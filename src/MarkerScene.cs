/*
 * Paints a marker in unit coordinates: a gray dot at the centre, then a light gray 180-degree
 * filled arc.
 */
using SkiaSharp;

internal sealed class MarkerScene : SceneBase
{
    public MarkerScene(int reso) :
        base(reso)
    {

    }

    protected override void DrawScene()
    {

        DrawDot(new SKPoint(0.5f, 0.5f), 0.8f, SKColors.Gray, false);
        DrawFilledArc(SKColors.LightGray, 0.1f, 0.1f, 0.8f, 0.8f, 0f, 180f);
    }
}
