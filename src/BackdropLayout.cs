/// <summary>
/// Draws three foreground-colored lines that meet at (0.5, 0.4), then two text-colored rectangles
/// spanning the full width at the top and bottom, all in 0–1 coordinates.
/// </summary>
internal sealed class BackdropLayout : SceneBase
{
	public BackdropLayout(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawLine(0.5f, 0.2f, 0.5f, 0.4f, RenderDefaults.GetForeColor(), 2f);
		DrawLine(0.25f, 0.8f, 0.5f, 0.4f, RenderDefaults.GetForeColor(), 2f);
		DrawLine(0.75f, 0.8f, 0.5f, 0.4f, RenderDefaults.GetForeColor(), 2f);
		DrawRectangle(0f, 0f, 1f, 0.2f, RenderDefaults.GetTextColor(), false, 1f);
		DrawRectangle(0f, 0.7f, 1f, 0.3f, RenderDefaults.GetTextColor(), false, 1f);
	}
}
