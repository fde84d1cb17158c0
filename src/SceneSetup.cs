/// <summary>
/// Draws a button-coloured line at y 0.9 and a text-coloured rectangle at 0.25, 0.25.
/// </summary>
internal sealed class SceneSetup : SceneBase
{
	public SceneSetup(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawLine(0.1f, 0.9f, 0.9f, 0.9f, RenderDefaults.GetButtonColor(), 2f);
		DrawRectangle(0.25f, 0.25f, 0.5f, 0.5f, RenderDefaults.GetTextColor(), true, 2f);
	}
}
