/*
 * Scene subclass that hands its resolution to SceneBase and draws down-cube faces in three colors
 * derived from the text color.
 */
namespace GarleRio;

internal sealed class ConfigureStep : SceneBase
{
	public ConfigureStep(int reso) : base(reso)
	{
	}

	protected override void DrawScene()
	{
		DrawDownCubeFaces(RenderDefaults.GetTextColor(), DrawingHelpers.ToComplementaryHsv(RenderDefaults.GetTextColor()), DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30));
	}
}
