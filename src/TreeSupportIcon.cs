/// <summary>
/// Draws the tree support icon with coordinates mostly between 0 and 1. A black arc sits in the
/// 0.7-wide square starting at 0.15. A triangle on the left reaches past the edge to x -0.1. Two
/// crossed black rectangles form a plus near the centre, and further triangles point out at the
/// right and top edges.
/// </summary>
internal sealed class TreeSupportIcon : SceneBase
{
	public TreeSupportIcon(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawArc(SkiaSharp.SKColors.Black, 0.15f, 0.15f, 0.7f, 0.7f, 90, 90, 2f);

		DrawPolygon(new SkiaSharp.SKPoint[3]
		{
			new SkiaSharp.SKPoint(-0.1f, 0.5f),
			new SkiaSharp.SKPoint(0.4f, 0.5f),
			new SkiaSharp.SKPoint(0.15f, 0.15f)
		}, RenderDefaults.GetButtonColor(), false, StringTable.GetString(-1394830532));
		DrawRectangle(0.45f, 0.2f, 0.1f, 0.4f, SkiaSharp.SKColors.Black, false, 1);
		DrawRectangle(0.4f, 0.45f, 0.4f, 0.1f, SkiaSharp.SKColors.Black, false, 1);
		DrawPolygon(new SkiaSharp.SKPoint[3]
		{
			new SkiaSharp.SKPoint(0.77f, 0.25f),
			new SkiaSharp.SKPoint(1f, 0.5f),
			new SkiaSharp.SKPoint(0.77f, 0.75f)
		}, RenderDefaults.GetButtonColor(), false, StringTable.GetString(-1394830532));
		DrawPolygon(new SkiaSharp.SKPoint[3]
		{
			new SkiaSharp.SKPoint(0.5f, 0f),
			new SkiaSharp.SKPoint(0.25f, 0.23f),
			new SkiaSharp.SKPoint(0.75f, 0.23f)
		}, RenderDefaults.GetButtonColor(), false, StringTable.GetString(-1394830532));
	}
}
