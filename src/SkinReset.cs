/// <summary>
/// Unchecks every viewport display toggle on the toolbar.
/// </summary>
internal class SkinReset : CommandBase
{
    public SkinReset(string id) : base(id)
    {
    }

    public void ResetSettings()
    {
        ToolBarRegistry.GridOption.SetChecked(false);
        ToolBarRegistry.ShadowOption.SetChecked(false);
        ToolBarRegistry.WireframeOption.SetChecked(false);
        ToolBarRegistry.AxesOption.SetChecked(false);
        ToolBarRegistry.NormalsOption.SetChecked(false);
        ToolBarRegistry.BoundsOption.SetChecked(false);
        ToolBarRegistry.LabelsOption.SetChecked(false);
    }
}
