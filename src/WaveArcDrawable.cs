/*
 * Draws five horizontal lines in the fore colour, then overlays two black polygons that meet at
 * (0.5, 0.5).
 */
using System.Text;
using SkiaSharp;

internal sealed class WaveArcDrawable : SceneBase
{
    public WaveArcDrawable(int reso) : base(reso)
    {
    }


    protected override void DrawScene()
    {
        // Each line runs from x 0.15 to 1.0, and y steps down by 0.18 from 1.0: 1.0, 0.82, 0.64,
        // 0.46, 0.28.
        for (int i = 0; i < 5; i++)
        {
            DrawLine(0.15f, 1.0f - i * 0.18f, 1.0f, 1.0f - i * 0.18f, RenderDefaults.GetForeColor(), 2f);
        }
        DrawPolygon(new SKPoint[] { new (0.0f, 0.1f), new (0.1f, 0.0f), new (0.5f, 0.5f), new (0.4f, 0.6f) }, SKColors.Black, false, StringTable.GetString(-1394830532));
        DrawPolygon(new SKPoint[] { new (0.5f, 0.5f), new (0.0f, 0.5f), new (0.5f, 0.0f) }, SKColors.Black, false, StringTable.GetString(-1394830532));
    }
}
