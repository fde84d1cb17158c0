/// <summary>
/// Unchecks four view-mode toolbar commands in ToolBarRegistry when ResetPanels runs; the
/// constructor only passes its id to the base.
/// </summary>
internal class PanelResetter : CommandBase
{
    public PanelResetter(string id) : base(id)
    {
    }

    public void ResetPanels()
    {
        ToolBarRegistry.WireframeViewMode.SetChecked(false);
        ToolBarRegistry.FilledFrameView.SetChecked(false);
        ToolBarRegistry.TransparentViewCommand.SetChecked(false);
        ToolBarRegistry.ShadedDisplayMode.SetChecked(false);
    }
}
