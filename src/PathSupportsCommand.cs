using System;

[Command(SettingsCategory.Supports, "Places supports along a line, circle, arc or area picked on the part, or copies the selected supports along it.", 0)]
internal sealed class PathSupportsCommand : CommandBase
{
    public PathSupportsCommand() : base(ResourceStrings.PathSupportsTitle())
    {
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        // The kind under which a click on a part picks a path point (PointsChangedEvent) and a
        // click on a support selects it for copying (ChildSelectCommand).
        SetActiveTool(Workspace.ToolKind.PaintChildren);
        if (AppHost.GetStorage().IsActiveTool<GeometryToolController>())
        {
            IMaterialSettings view = AppHost.Host.GetSelectionService();
            ShowTool(new GeometryToolController(view), view);
        }
    }
}
