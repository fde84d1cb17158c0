/*
 * Draws in black a stroked circle centred at 0.5, a 4-wide line from (0.7, 0.7) to (1, 1), and a
 * centred 2-wide plus sign.
 */
using SkiaSharp;
#nullable disable
internal sealed class CrossIcon2 : SceneBase
{
  public CrossIcon2(int reso) : base(reso)
  {
  }

  protected override void DrawScene()
  {
    this.DrawStrokedCircle(new SKPoint(0.5f, 0.5f), 0.7f, SKColors.Black, 2f);
    this.DrawLine(0.7f, 0.7f, 1f, 1f, SKColors.Black, 4f);
    this.DrawLine(0.3f, 0.5f, 0.7f, 0.5f, SKColors.Black, 2f);
    this.DrawLine(0.5f, 0.3f, 0.5f, 0.7f, SKColors.Black, 2f);
  }
}
