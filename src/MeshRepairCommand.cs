using System;

[Command(SettingsCategory.Mesh, "Repairs the meshes of the selected parts.", 0)]
internal sealed class MeshRepairCommand : CommandBase
{
    public MeshRepairCommand() : base(ResourceStrings.MeshRepair())
    {
        SetToolTip(ResourceStrings.RepairHint());
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        if (AppHost.GetStorage().IsActiveTool<ProjectStateController>())
        {
            ITreeNode view = AppHost.Host.GetSlicerService();
            ShowTool(new ProjectStateController(view), view);
        }
    }
}
