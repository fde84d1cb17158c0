internal class PanelResetter : CommandBase
{
    public PanelResetter(string id) : base(id)
    {
    }

    public void ResetPanels()
    {
        ToolBarRegistry.slv.SetChecked(false);
        ToolBarRegistry.slw.SetChecked(false);
        ToolBarRegistry.slx.SetChecked(false);
        ToolBarRegistry.slu.SetChecked(false);
    }
}
