/*
 * Draws a fixed figure: two 4-pixel lines in the button colour meeting at (0.2, 0.7), then
 * foreground dots on all three line endpoints.
 */
using SkiaSharp;

internal sealed class DefaultSketch : SceneBase
{
	public DefaultSketch(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawLine(0.5f, 0.2f, 0.2f, 0.7f, RenderDefaults.GetButtonColor(), 4f);
		DrawLine(0.8f, 0.7f, 0.2f, 0.7f, RenderDefaults.GetButtonColor(), 4f);
		DrawDot(new SKPoint(0.5f, 0.2f), 0.4f, RenderDefaults.GetForeColor(), false);
		DrawDot(new SKPoint(0.2f, 0.7f), 0.4f, RenderDefaults.GetForeColor(), false);
		DrawDot(new SKPoint(0.8f, 0.7f), 0.4f, RenderDefaults.GetForeColor(), false);
	}
}
