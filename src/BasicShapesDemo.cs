/*
 * Draws a fixed scene with SceneBase helpers, in this order: a rectangle, an arc, a three-point
 * polygon and a label.
 */
using SkiaSharp;

internal sealed class BasicShapesDemo : SceneBase
{
	public BasicShapesDemo(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		base.DrawRectangle(0.5f, 0.5f, 0.5f, 0.5f, RenderDefaults.GetButtonColor(), false, 1f);
		base.DrawArc(SKColors.Black, 0.1f, 0.1f, 0.8f, 0.8f, 200f, 90f, 2f);
		// One vertex has y = -0.1, which is below the 0 to 1 span that the other coordinates use.
		base.DrawPolygon(new SKPoint[]
		{
			new SKPoint(0.4f, -0.1f),
			new SKPoint(0.7f, 0.2f),
			new SKPoint(0.4f, 0.4f)
		}, RenderDefaults.GetButtonColor(), false, StringTable.GetString(-1394830532));
		base.DrawLabel(SKColors.Black, StringTable.GetString(-1394808946), 0f, 0.4f, 1f, false);
	}
}
