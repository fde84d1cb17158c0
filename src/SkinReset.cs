/// <summary>
/// Base of the view-direction commands: ResetSettings unchecks all of them before one is checked,
/// as PanelResetter does for the display modes.
/// </summary>
internal class SkinReset : CommandBase
{
    public SkinReset(string id) : base(id)
    {
    }

    public void ResetSettings()
    {
        ToolBarRegistry.PerspectiveViewCommand.SetChecked(false);
        ToolBarRegistry.RightViewSwitcher.SetChecked(false);
        ToolBarRegistry.IsometricViewCommand.SetChecked(false);
        ToolBarRegistry.BottomViewCommand.SetChecked(false);
    }
}
