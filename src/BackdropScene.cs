internal sealed class BackdropScene : SceneBase
{
    protected override void BuildScene()
    {
        // Coordinates are fractions of the icon size.
        base.nwo(0.1f, 0.1f, 0.1f, 0.9f, RenderDefaults.GetButtonColor(), 2f);
        base.nwg(0.25f, 0.25f, 0.5f, 0.5f, RenderDefaults.GetTextColor(), true, 2f);
    }
}
