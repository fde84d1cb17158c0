/// <summary>
/// Draws the support-base icon with coordinates between 0 and 1. A polygon covers the band from y 0
/// to 0.5, a vertical post drops from 0.5 to 1 at x 0.35, and a foot line runs along y 0.95. Four
/// dark red strokes step up and right, each 0.3 long.
/// </summary>
internal sealed class SupportBaseIcon : SceneBase
{
	public SupportBaseIcon(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawPolygon(new SkiaSharp.SKPoint[4]
		{
			new SkiaSharp.SKPoint(0f, 0f),
			new SkiaSharp.SKPoint(0f, 0.5f),
			new SkiaSharp.SKPoint(1f, 0.5f),
			new SkiaSharp.SKPoint(1f, 0f)
		}, RenderDefaults.GetTextColor(), false, StringTable.GetString(-1394830532));

		DrawLine(0.35f, 0.5f, 0.35f, 1f, RenderDefaults.GetForeColor(), 3);
		DrawLine(0f, 0.95f, 0.7f, 0.95f, RenderDefaults.GetButtonColor(), 3);

		DrawLine(0.2f, 0.7f, 0.5f, 0.7f, SkiaSharp.SKColors.DarkRed, 2f);
		DrawLine(0.3f, 0.5f, 0.6f, 0.5f, SkiaSharp.SKColors.DarkRed, 2f);
		DrawLine(0.4f, 0.3f, 0.7f, 0.3f, SkiaSharp.SKColors.DarkRed, 2f);
		DrawLine(0.5f, 0.1f, 0.8f, 0.1f, SkiaSharp.SKColors.DarkRed, 2f);
	}
}
