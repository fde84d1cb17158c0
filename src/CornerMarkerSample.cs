/*
 * Draws two black arcs and two black triangles with SceneBase helpers; in each pair, the second
 * shape is set opposite the first.
 */
using SkiaSharp;

internal sealed class CornerMarkerSample : SceneBase
{
	public CornerMarkerSample(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		SKColor black = SKColors.Black;
		// The two arcs share every argument except the start value: 75 and 255, which differ by
		// 180.
		base.DrawArc(black, 0.2f, 0.2f, 0.6f, 0.6f, 75f, 105f, 2f);
		base.DrawArc(black, 0.2f, 0.2f, 0.6f, 0.6f, 255f, 105f, 2f);
		SKPoint[] vertices = new SKPoint[]
		{
			new SKPoint(0f, 0.5f),
			new SKPoint(0.4f, 0.5f),
			new SKPoint(0.2f, 0.2f)
		};
		bool alpha = false;
		string text = StringTable.GetString(-1394830532);
		base.DrawPolygon(vertices, black, alpha, text);
		// Each point is the matching point of the first triangle reflected through (0.5, 0.5), so
		// (0, 0.5) maps to (1, 0.5) and (0.2, 0.2) maps to (0.8, 0.8).
		SKPoint[] vertices2 = new SKPoint[]
		{
			new SKPoint(0.6f, 0.5f),
			new SKPoint(1f, 0.5f),
			new SKPoint(0.8f, 0.8f)
		};
		bool alpha2 = false;
		text = StringTable.GetString(-1394830532);
		base.DrawPolygon(vertices2, black, alpha2, text);
	}
}
