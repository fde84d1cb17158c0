using SkiaSharp;

internal sealed class DefaultSketch : SceneBase
{
	public DefaultSketch(int reso) : base(reso)
	{
	}

	/// <summary>
	/// Three circles at the line ends in unit coordinates; both lines meet at (0.2, 0.7).
	/// </summary>
	protected override void DrawScene()
	{
		AddLine(0.5f, 0.2f, 0.2f, 0.7f, RenderDefaults.GetButtonColor(), 4f);
		AddLine(0.8f, 0.7f, 0.2f, 0.7f, RenderDefaults.GetButtonColor(), 4f);
		AddCircle(new SKPoint(0.5f, 0.2f), 0.4f, RenderDefaults.GetForeColor(), false);
		AddCircle(new SKPoint(0.2f, 0.7f), 0.4f, RenderDefaults.GetForeColor(), false);
		AddCircle(new SKPoint(0.8f, 0.7f), 0.4f, RenderDefaults.GetForeColor(), false);
	}
}
