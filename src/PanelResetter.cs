internal class PanelResetter : CommandBase
{
    public void ResetPanels()
    {
        ToolBarRegistry.slv.__nfa7175357b489c8dcdc0dd08(false);
        ToolBarRegistry.slw.__nfa7175357b489c8dcdc0dd08(false);
        ToolBarRegistry.slx.__nfa7175357b489c8dcdc0dd08(false);
        ToolBarRegistry.slu.__nfa7175357b489c8dcdc0dd08(false);
    }
}
