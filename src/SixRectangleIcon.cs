/// <summary>
/// Draws an icon of six rectangles in the button colour, placed at three x offsets with two at each
/// offset. Every rectangle is drawn with the same false flag and a final argument of 1.
/// </summary>
internal sealed class SixRectangleIcon : SceneBase
{
	public SixRectangleIcon(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawRectangle(0f, 0f, 0.3f, 0.5f, RenderDefaults.GetButtonColor(), false, 1f);
		DrawRectangle(0f, 0.6f, 0.6f, 0.5f, RenderDefaults.GetButtonColor(), false, 1f);
		DrawRectangle(0.4f, 0f, 0.2f, 0.3f, RenderDefaults.GetButtonColor(), false, 1f);
		DrawRectangle(0.4f, 0.4f, 0.2f, 0.1f, RenderDefaults.GetButtonColor(), false, 1f);
		DrawRectangle(0.7f, 0f, 0.3f, 0.2f, RenderDefaults.GetButtonColor(), false, 1f);
		DrawRectangle(0.7f, 0.3f, 0.3f, 0.8f, RenderDefaults.GetButtonColor(), false, 1f);
	}
}
