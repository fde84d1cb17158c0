using SkiaSharp;

internal sealed class ThreePointDiagram : SceneBase
{
    public ThreePointDiagram(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        drawLine(0.2f, 0.15f, 0.5f, 0.6f, SKColors.DarkRed, 2);
        drawLine(0.8f, 0.15f, 0.5f, 0.6f, SKColors.LightGray, 2);
        drawLine(0.5f, 0.6f, 0.5f, 1f, SKColors.LightGray, 2);

        drawCircle(new SKPoint(0.2f, 0.15f), 0.3f, RenderDefaults.GetButtonColor(), false);
        drawCircle(new SKPoint(0.8f, 0.15f), 0.3f, RenderDefaults.GetButtonColor(), false);
        drawCircle(new SKPoint(0.5f, 0.6f), 0.3f, RenderDefaults.GetButtonColor(), false);
    }
}
