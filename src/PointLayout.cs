/*
 * Draws two text-colored dots, the first with its color passed through OffsetColor with 40, then
 * two overlapping black rectangles, in that order.
 */
using SkiaSharp;

internal sealed class PointLayout : SceneBase
{
	public PointLayout(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawDot(new SKPoint(0.55f, 0.33f), 0.66f, DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 40), true);
		DrawDot(new SKPoint(0.33f, 0.5f), 0.66f, RenderDefaults.GetTextColor(), true);
		DrawRectangle(0.3f, 0.6f, 0.4f, 0.3f, SKColors.Black, true, 1.5f);
		DrawRectangle(0.45f, 0.45f, 0.4f, 0.3f, SKColors.Black, true, 1.5f);
	}
}
