/// <summary>
/// Draws two foreground-colour filled ovals, placed 0.4 apart horizontally, and a rectangle in the
/// text colour between them.
/// </summary>
internal sealed class SceneLayout : SceneBase
{
	public SceneLayout(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawFilledOval(RenderDefaults.GetForeColor(), 0f, 0f, 0.6f, 2f);
		DrawFilledOval(RenderDefaults.GetForeColor(), 0.4f, 0f, 0.6f, 2f);
		DrawRectangle(0.3f, 0f, 0.4f, 1f, RenderDefaults.GetTextColor(), false, 1f);
	}
}
