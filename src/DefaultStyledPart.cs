/// <summary>
/// Scene whose draw step renders only a gray dot grid over its base.
/// </summary>
internal sealed class DefaultStyledPart : SceneBase
{
    public DefaultStyledPart(int reso) : base(reso)
    {
    }

    protected override void DrawScene() =>
        DrawDotGrid(SkiaSharp.SKColors.Gray, 1f);
}
