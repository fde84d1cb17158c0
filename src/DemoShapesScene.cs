/*
 * Draws a fixed demo scene with SkiaSharp colours: a dark-blue polygon outline, a small dark-blue
 * rectangle, a white rectangle and a grey dashed line.
 */
using SkiaSharp;

internal sealed class DemoShapesScene : SceneBase
{
	public DemoShapesScene(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		// Corners are in a 0–1 range and are traced in order: up the left side, across the top,
		// then down into a notch from x 0.2 to x 0.8 that ends at y 0.35.
		SKPoint[] points = new SKPoint[8]
		{
			new SKPoint(0f, 0f),
			new SKPoint(0f, 1f),
			new SKPoint(1f, 1f),
			new SKPoint(1f, 0.2f),
			new SKPoint(0.8f, 0f),
			new SKPoint(0.8f, 0.35f),
			new SKPoint(0.2f, 0.35f),
			new SKPoint(0.2f, 0f)
		};
		DrawPolygon(points, SKColors.DarkBlue, false, StringTable.lkx(-1394830532));
		DrawRectangle(0.55f, 0f, 0.15f, 0.25f, SKColors.DarkBlue, false, 1f);
		DrawRectangle(0.2f, 0.5f, 0.6f, 0.35f, SKColors.White, false, 1f);
		DrawDashedLine(0.3f, 0.7f, 0.7f, 0.7f, SKColors.Gray, 2f);
	}
}
