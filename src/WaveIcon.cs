/// <summary>
/// Draws two black polygons in unit coordinates. The first is a triangle at the (0, 1) corner with
/// points (0.05, 0.75) and (0.25, 0.95). The second is a four-point strip from the (0.15, 0.65) to
/// (0.35, 0.85) edge across to the (0.95, 0.25) to (0.75, 0.05) edge. The triangle is drawn first.
/// Both calls pass the same StringTable entry as their last argument.
/// </summary>
internal sealed class WaveIcon : SceneBase {
    public WaveIcon(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        SkiaSharp.SKPoint c = new SkiaSharp.SKPoint(0.15f, 0.65f);
        SkiaSharp.SKPoint d = new SkiaSharp.SKPoint(0.35f, 0.85f);
        SkiaSharp.SKPoint e = new SkiaSharp.SKPoint(0.05f, 0.75f);
        SkiaSharp.SKPoint f = new SkiaSharp.SKPoint(0f, 1f);
        SkiaSharp.SKPoint g = new SkiaSharp.SKPoint(0.25f, 0.95f);
        SkiaSharp.SKPoint h = new SkiaSharp.SKPoint(0.95f, 0.25f);
        SkiaSharp.SKPoint i = new SkiaSharp.SKPoint(0.75f, 0.05f);
        SkiaSharp.SKPoint[] skpoints = new SkiaSharp.SKPoint[4]
        {
                c,
                d,
                h,
                i
        };
        SkiaSharp.SKPoint[] skpoints2 = new SkiaSharp.SKPoint[3]
        {
                f,
                e,
                g
        };
        DrawPolygon(skpoints2, SkiaSharp.SKColors.Black, false, StringTable.Get(-1394830532));
        DrawPolygon(skpoints, SkiaSharp.SKColors.Black, false, StringTable.Get(-1394830532));
    }
}
