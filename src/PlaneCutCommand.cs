using System;

[Command(SettingsCategory.Mesh, "With the cut tool you cut the selected part along a plane into separate parts.", 0)]
internal sealed class PlaneCutCommand : CommandBase
{
    public PlaneCutCommand() : base(ResourceStrings.CutToolTitle())
    {
        SetToolTip(ResourceStrings.CutHint());
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        // The kind under which the gumball moves and turns the cut plane (its ActiveGumballTarget)
        // and a click on a part places it there (PointsChangedEvent).
        SetActiveTool(Workspace.ToolKind.AddSupports);
        if (AppHost.GetStorage().IsActiveTool<PlaneCutTool>())
        {
            ILiftSettings view = AppHost.Host.GetValidationService();
            ShowTool(new PlaneCutTool(view), view);
        }
    }
}
