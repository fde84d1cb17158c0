using SkiaSharp;

internal sealed class DodgerBlueScene : SceneBase
{
    protected override void __n96ad68c24d624fef7a1f9edd()
    {
        // A circle centred in the unit square with a white text label above it.
        nwa(new SKPoint(0.5f, 0.5f), 0.9f, SKColors.DodgerBlue, true);
        nwj(SKColors.White, StringTable.lkx(-1394823651), 0.3f, 0.2f, 1f, true);
    }
}
