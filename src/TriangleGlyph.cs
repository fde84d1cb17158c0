/*
 * Draws a black triangle glyph into a SceneBase, its apex at (0.5, 0.3) above a base along y 0.65
 * from x 0.25 to 0.75.
 */
using SkiaSharp;

internal sealed class TriangleGlyph :
	SceneBase
{
	public TriangleGlyph(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		var p1 = new SKPoint(0.25f, 0.65f);
		var p2 = new SKPoint(0.75f, 0.65f);
		var p3 = new SKPoint(0.5f, 0.3f);
		DrawPolygon(new[] { p1, p2, p3 }, SKColors.Black, false, StringTable.GetString(-1394808970));
	}
}
