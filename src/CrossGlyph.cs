/*
 * Draws a red X with a black outline into a SceneBase.
 */
using SkiaSharp;

internal sealed class CrossGlyph :
	SceneBase
{
	public CrossGlyph(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawLine(0.15f, 0.15f, 0.85f, 0.85f, SKColors.Black, 5f);
		DrawLine(0.85f, 0.15f, 0.15f, 0.85f, SKColors.Black, 5f);
		// The thinner red strokes go over the wider black ones, leaving a black edge on each side.
		DrawLine(0.15f, 0.15f, 0.85f, 0.85f, SKColors.Red, 3f);
		DrawLine(0.85f, 0.15f, 0.15f, 0.85f, SKColors.Red, 3f);
	}
}
