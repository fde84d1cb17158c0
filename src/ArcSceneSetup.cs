/*
 * Scene of two dots, size 0.6 at y 0.5 and x 0.7 and 0.3, tinted from the text colour by -60 and
 * +30.
 */
using SkiaSharp;

internal sealed class ArcSceneSetup : SceneBase
{
	public ArcSceneSetup(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawDot(new SKPoint(0.7f, 0.5f), 0.6f, DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), -60), true);
		DrawDot(new SKPoint(0.3f, 0.5f), 0.6f, DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30), true);
	}
}
