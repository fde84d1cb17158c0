/*
 * Draws a fixed figure in unit coordinates: a gold quad, a goldenrod quad sharing its edge from
 * (0, 1) to (0.8, 1) and offset by (0.2, -0.4), and two green 3-wide lines crossing at (0.75,
 * 0.25).
 */
using SkiaSharp;

internal sealed class ShapeDemo : SceneBase
{
	public ShapeDemo(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		SKPoint[] front = new SKPoint[] { new SKPoint(0f, 0.2f), new SKPoint(0f, 1f), new SKPoint(0.8f, 1f), new SKPoint(0.8f, 0.2f) };
		DrawPolygon(front, SKColors.Gold, false, StringTable.GetString(-1394830532));

		SKPoint[] top = new SKPoint[] { new SKPoint(0f, 1f), new SKPoint(0.8f, 1f), new SKPoint(1f, 0.6f), new SKPoint(0.2f, 0.6f) };
		DrawPolygon(top, SKColors.Goldenrod, false, StringTable.GetString(-1394830532));

		DrawLine(0.75f, 0f, 0.75f, 0.5f, SKColors.ForestGreen, 3f);
		DrawLine(0.5f, 0.25f, 1f, 0.25f, SKColors.ForestGreen, 3f);
	}
}
