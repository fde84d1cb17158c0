using SkiaSharp;

internal sealed class MarkerScene : SceneBase
{
    public MarkerScene() :
        base()
    {

    }

    protected override void __n96ad68c24d624fef7a1f9edd()
    {

        // Draws a grey ring at the centre, then a light grey half arc from 0° to 180°.
        nwa(new SKPoint(0.5f, 0.5f), 0.8f, SKColors.Gray, false);
        nwl(SKColors.LightGray, 0.1f, 0.1f, 0.8f, 0.8f, 0f, 180f);
    }
}
