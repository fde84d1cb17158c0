/*
 * Draws a fixed scene on the SceneBase canvas using coordinates between 0 and 1. It draws a tall
 * strip along the left edge (x from 0 to 0.2), then three arrows.
 */
using SkiaSharp;


#nullable disable

internal sealed class CurveShapeSample : SceneBase
{
  public CurveShapeSample(int reso) : base(reso)
  {
  }

  protected override void DrawScene()
  {
    this.DrawPolygon(new SKPoint[4]
    {
      new SKPoint(0.0f, 0.0f),
      new SKPoint(0.2f, 0.0f),
      new SKPoint(0.2f, 1f),
      new SKPoint(0.0f, 1f)
    }, RenderDefaults.GetTextColor(), false, StringTable.GetString(-1394830532));
    // The arrows join end to start: (0.2,0.2) to (0.6,0.4), then down to (0.6,0.8), then back left
    // to (0.2,0.8), ending against the strip's right edge.
    this.DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.2f, 0.2f), new SKPoint(0.6f, 0.4f), 0.2f, 0.2f);
    this.DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.6f, 0.4f), new SKPoint(0.6f, 0.8f), 0.2f, 0.2f);
    this.DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.6f, 0.8f), new SKPoint(0.2f, 0.8f), 0.2f, 0.2f);
  }
}
