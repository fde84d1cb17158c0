/// <summary>
/// Draws downward cube faces using the text color, its complementary HSV color, and the text color
/// offset by 30.
/// </summary>
internal sealed class WaveRecipe : SceneBase
{
    public WaveRecipe(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawDownCubeFaces(DrawingHelpers.ToComplementaryHsv(RenderDefaults.GetTextColor()), RenderDefaults.GetTextColor(), DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30));
    }
}
