using System;

[Command(SettingsCategory.Mesh, "Reduces the number of triangles of the selected parts by a percentage.", 0)]
internal sealed class ReduceCommand : CommandBase
{
    public ReduceCommand() : base(ResourceStrings.ReduceTitle())
    {
        SetToolTip(ResourceStrings.SimplifyHint());
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        if (AppHost.GetStorage().IsActiveTool<CostSummaryPanel>())
        {
            IValueControl view = AppHost.Host.GetValueControl();
            ShowTool(new CostSummaryPanel(view), view);
        }
    }
}
