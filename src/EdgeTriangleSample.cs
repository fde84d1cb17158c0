/*
 * Draws four triangles, one on each edge of the unit square, all pointing at its centre and all
 * filled with the button colour from RenderDefaults.
 */
using SkiaSharp;

internal sealed class EdgeTriangleSample : SceneBase
{
	public EdgeTriangleSample(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		// The base runs from 0.25 to 0.75 along one edge (here y = 0), and the apex is (0.5, 0.5),
		// so all four tips meet at one point.
		SKPoint[] vertices = new SKPoint[]
		{
			new SKPoint(0.25f, 0f),
			new SKPoint(0.75f, 0f),
			new SKPoint(0.5f, 0.5f)
		};
		// The colour and the string are fetched again before each DrawPolygon call, so each call
		// gets whatever those helpers return at that moment.
		SKColor color = RenderDefaults.GetButtonColor();
		bool alpha = false;
		string text = StringTable.GetString(-1394830532);
		base.DrawPolygon(vertices, color, alpha, text);
		// This is the same shape on the opposite edge, y = 1.
		SKPoint[] vertices2 = new SKPoint[]
		{
			new SKPoint(0.25f, 1f),
			new SKPoint(0.75f, 1f),
			new SKPoint(0.5f, 0.5f)
		};
		SKColor color2 = RenderDefaults.GetButtonColor();
		bool alpha2 = false;
		text = StringTable.GetString(-1394830532);
		base.DrawPolygon(vertices2, color2, alpha2, text);
		// The remaining two triangles do the same on the x = 0 and x = 1 edges.
		SKPoint[] vertices3 = new SKPoint[]
		{
			new SKPoint(0f, 0.25f),
			new SKPoint(0f, 0.75f),
			new SKPoint(0.5f, 0.5f)
		};
		SKColor color3 = RenderDefaults.GetButtonColor();
		bool alpha3 = false;
		text = StringTable.GetString(-1394830532);
		base.DrawPolygon(vertices3, color3, alpha3, text);
		SKPoint[] vertices4 = new SKPoint[]
		{
			new SKPoint(1f, 0.25f),
			new SKPoint(1f, 0.75f),
			new SKPoint(0.5f, 0.5f)
		};
		SKColor color4 = RenderDefaults.GetButtonColor();
		bool alpha4 = false;
		text = StringTable.GetString(-1394830532);
		base.DrawPolygon(vertices4, color4, alpha4, text);
	}
}
