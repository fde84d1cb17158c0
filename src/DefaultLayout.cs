/// <summary>
/// Draws a fixed scene of one line in the default button color and one rectangle in the default
/// text color.
/// </summary>
internal sealed class DefaultLayout : SceneBase
{
    public DefaultLayout(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawLine(0.9f, 0.1f, 0.9f, 0.9f, RenderDefaults.GetButtonColor(), 2f);
        DrawRectangle(0.25f, 0.25f, 0.5f, 0.5f, RenderDefaults.GetTextColor(), true, 2f);
    }
}
