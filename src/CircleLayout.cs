/*
 * Draws four arrows in the foreground and button colors: three horizontal ones from x 0.1, of
 * lengths 0.6, 0.4 and 0.8, and one vertical from y 0.15 to 0.85.
 */
using SkiaSharp;

internal sealed class CircleLayout : SceneBase
{
	public CircleLayout(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.1f, 0.3f), new SKPoint(0.7f, 0.3f), 0.2f, 0.15f);
		DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.1f, 0.6f), new SKPoint(0.5f, 0.6f), 0.2f, 0.15f);
		DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.1f, 0.9f), new SKPoint(0.9f, 0.9f), 0.2f, 0.15f);
		// The vertical arrow passes 0.3 for both trailing sizes, where the others pass 0.2 and
		// 0.15.
		DrawArrow(RenderDefaults.GetForeColor(), RenderDefaults.GetButtonColor(), new SKPoint(0.15f, 0.15f), new SKPoint(0.15f, 0.85f), 0.3f, 0.3f);
	}
}
