/*
 * Draws a large dodger-blue dot centred in the scene with a white text label drawn after it.
 */
using SkiaSharp;

internal sealed class DodgerBlueScene : SceneBase
{
    public DodgerBlueScene(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawDot(new SKPoint(0.5f, 0.5f), 0.9f, SKColors.DodgerBlue, true);
        DrawLabel(SKColors.White, StringTable.lkx(-1394823651), 0.3f, 0.2f, 1f, true);
    }
}
