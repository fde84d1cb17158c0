/*
 * Draws a fixed sample composition: a filled gray rectangle, two outlined polygons in the text
 * color, a white rectangle and a dark-blue label. All of them are placed in coordinates that
 * mostly lie between 0 and 1.
 */
using SkiaSharp;

internal sealed class ShapeSampleScene : SceneBase
{
    public ShapeSampleScene(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        this.DrawRectangle(0.2f, 0.2f, 0.6f, 0.6f, SKColors.Gray, true, 1f);
        SKPoint[] ps = { new SKPoint(0.9f, 0), 
        new SKPoint(1, 0.1f),
        new SKPoint(0.5f, 0.6f), 
        new SKPoint(0.4f, 0.5f)
    };
        this.DrawPolygon(ps, RenderDefaults.GetTextColor(), false, StringTable.Get(-1394830532));
        SKPoint[] ps1 = { new SKPoint(0.5f, 0), 
        new SKPoint(1f, 0),
        new SKPoint(1f, 0.5f), 
    };
        this.DrawPolygon(ps1, RenderDefaults.GetTextColor(), false, StringTable.Get(-1394830532));

        // This rectangle starts at -0.1 and is 1.2 wide, so it reaches past both edges of the 0 to
        // 1 range.
        this.DrawRectangle(-0.1f, 0.4f, 1.2f, 0.6f, SKColors.White, false, 1f);

        this.DrawLabel(SKColors.DarkBlue, StringTable.Get(-1394808968), 0f, 0.4f, 1, false);
    }
}
