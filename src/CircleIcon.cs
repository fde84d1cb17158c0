/*
 * Draws one centred dot of size 0.9 in the text colour offset by 30.
 */
using SkiaSharp;
#nullable disable
internal sealed class CircleIcon : SceneBase
{
  public CircleIcon(int reso) : base(reso)
  {
  }

  protected override void DrawScene()
  {
    this.DrawDot(new SKPoint(0.5f, 0.5f), 0.9f, DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30), false);
  }
}
