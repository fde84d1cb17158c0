/*
 * Draws a gray, point-symmetric figure: two matching arcs with a triangle at each end, like a
 * two-arrow cycle.
 */
using SkiaSharp;


#nullable disable

internal sealed class GrayShapeSample : SceneBase
{
  public GrayShapeSample(int reso) : base(reso)
  {
  }

  protected override void DrawScene()
  {
    SKColor skColor = SKColors.Gray;
    this.DrawArc(skColor, 0.2f, 0.2f, 0.6f, 0.6f, 75f, 105f, 2f);
    // The start angle 255 is 75 + 180, so this arc is the first one turned half a turn with the
    // same bounds.
    this.DrawArc(skColor, 0.2f, 0.2f, 0.6f, 0.6f, 255f, 105f, 2f);
    // Each point of this triangle maps to the other triangle's through (0.5,0.5): (0,0.5) to
    // (1,0.5), and apex (0.2,0.2) to (0.8,0.8).
    this.DrawPolygon(new SKPoint[3]
    {
      new SKPoint(0.0f, 0.5f),
      new SKPoint(0.4f, 0.5f),
      new SKPoint(0.2f, 0.2f)
    }, skColor, false, StringTable.GetString(-1394830532));
    this.DrawPolygon(new SKPoint[3]
    {
      new SKPoint(0.6f, 0.5f),
      new SKPoint(1f, 0.5f),
      new SKPoint(0.8f, 0.8f)
    }, skColor, false, StringTable.GetString(-1394830532));
  }
}
