/// <summary>
/// Draws the scene as down cube faces in the text colour, a variant offset by 30, and its
/// complementary colour.
/// </summary>
internal sealed class SettingsBootstrap : SceneBase
{
	public SettingsBootstrap(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawDownCubeFaces(RenderDefaults.GetTextColor(), DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30), DrawingHelpers.ToComplementaryHsv(RenderDefaults.GetTextColor()));
	}
}
