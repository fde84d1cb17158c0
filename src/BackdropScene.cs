/// <summary>
/// Draws one line in the button colour and one rectangle in the text colour, each passed 2 as its
/// last argument, at fractional coordinates.
/// </summary>
internal sealed class BackdropScene : SceneBase
{
    public BackdropScene(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        base.DrawLine(0.1f, 0.1f, 0.1f, 0.9f, RenderDefaults.GetButtonColor(), 2f);
        base.DrawRectangle(0.25f, 0.25f, 0.5f, 0.5f, RenderDefaults.GetTextColor(), true, 2f);
    }
}
