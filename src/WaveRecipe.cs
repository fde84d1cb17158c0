internal sealed class WaveRecipe : SceneBase
{
    protected override void BuildPattern()
    {
        // Wave colours come from the text colour, its complement and a 30-step offset.
        DrawWave(DrawingHelpers.ToComplementaryHsv(RenderDefaults.GetTextColor()), RenderDefaults.GetTextColor(), DrawingHelpers.OffsetColor(RenderDefaults.GetTextColor(), 30));
    }
}
