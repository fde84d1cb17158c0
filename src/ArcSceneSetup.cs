using SkiaSharp;

internal sealed class ArcSceneSetup : SceneBase
{
	protected override void __n96ad68c24d624fef7a1f9edd()
	{
		// Two discs of radius 0.6 overlap in the middle, one darker (-60) and one lighter (+30)
		// than the text color.
		nwa(new SKPoint(0.7f, 0.5f), 0.6f, DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), -60), true);
		nwa(new SKPoint(0.3f, 0.5f), 0.6f, DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30), true);
	}
}
