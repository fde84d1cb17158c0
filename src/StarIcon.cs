/*
 * Draws a ten-point black star outline. The points are laid out on a 14 by 14 grid and then
 * divided by 14.
 */
using SkiaSharp;

internal sealed class StarIcon : SceneBase {
	public StarIcon(int reso) : base(reso)
	{
	}

	protected override void DrawScene() {
		SKPoint[] array = new SKPoint[10] {
			new SKPoint(0f, 5.5f),
			new SKPoint(3.5f, 9f),
			new SKPoint(2f, 14f),
			new SKPoint(6.5f, 11.5f),
			new SKPoint(12f, 14f),
			new SKPoint(10.5f, 9f),
			new SKPoint(14f, 5.5f),
			new SKPoint(9f, 5f),
			new SKPoint(6.5f, 0f),
			new SKPoint(5f, 5f)
		};
		// For example, (3.5, 9) becomes (0.25, about 0.643), so every coordinate lies between 0
		// and 1.
		for (int num = 0; num < array.Length; num++) {
			array[num].X /= 14f;
			array[num].Y /= 14f;
		}
		DrawPolygon(array, SKColors.Black, false, StringTable.GetString(-1394830532));
	}
}
