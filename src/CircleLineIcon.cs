/*
 * Draws an icon in unit coordinates: two text-coloured dots at the same height and a full-width
 * line in the button colour near one edge.
 */
using SkiaSharp;

internal sealed class CircleLineIcon : SceneBase
{
	public CircleLineIcon(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawDot(new SKPoint(0.3f, 0.4f), 0.4f, RenderDefaults.GetTextColor(), false);
		DrawDot(new SKPoint(0.7f, 0.4f), 0.4f, RenderDefaults.GetTextColor(), false);
		DrawLine(0f, 0.95f, 1f, 0.95f, RenderDefaults.GetButtonColor(), 3f);
	}
}
