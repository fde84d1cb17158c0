/*
 * A scene that draws a single green triangle through DrawPolygon, from three points whose
 * coordinates lie between 0.1 and 0.9.
 */
using SkiaSharp;

internal sealed class TriangleSampleScene : SceneBase
{
	public TriangleSampleScene(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		SKPoint[] positions = new SKPoint[3]
		{
			new SKPoint(0.5f, 0.1f),
			new SKPoint(0.9f, 0.9f),
			new SKPoint(0.1f, 0.9f)
		};
		DrawPolygon(positions, SKColors.Green, false, "http://www.google.com");
	}
}
