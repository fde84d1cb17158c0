/*
 * Draws a fixed picture in unit coordinates: a light gray rectangle over y 0 to 0.5 labelled from
 * StringTable, two joined gray lines and a black line at y 0.95.
 */
using SkiaSharp;

internal sealed class GlyphOverlay : SceneBase
{
	public GlyphOverlay(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawPolygon(new SKPoint[4]
		{
			new SKPoint(0f, 0f),
			new SKPoint(0f, 0.5f),
			new SKPoint(1f, 0.5f),
			new SKPoint(1f, 0f)
		}, SKColors.LightGray, false, StringTable.lkx(-1394830532));
		DrawLine(0.7f, 0.1f, 0.35f, 0.5f, SKColors.Gray, 3f);
		DrawLine(0.35f, 0.5f, 0.35f, 1f, SKColors.Gray, 3f);
		DrawLine(0f, 0.95f, 0.7f, 0.95f, SKColors.Black, 3f);
	}
}
