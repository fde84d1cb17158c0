/// <summary>
/// Draws up-cube faces in the text color, its HSV complement, and the text color offset by 30.
/// </summary>
sealed class DefaultPartRule : SceneBase
{
    public DefaultPartRule(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawUpCubeFaces(DrawingHelpers.ToComplementaryHsv(RenderDefaults.GetTextColor()), RenderDefaults.GetTextColor(), DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30));
    }
}
