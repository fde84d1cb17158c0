/// <summary>
/// Draws a three-by-three grid of 0.27-wide squares, stepped 0.33 apart, in the button color.
/// </summary>
internal sealed class GridPainter2 : SceneBase
{
	public GridPainter2(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		for (float num = 0f; num < 1f - 0.33f; num += 0.33f)
		{
			float num2 = 0f;
			while (num2 < 1f - 0.33f)
			{
				DrawRectangle(num, num2, 0.27f, 0.27f, RenderDefaults.GetButtonColor(), false, 1f);
				num2 += 0.33f;
			}
		}
	}
}
