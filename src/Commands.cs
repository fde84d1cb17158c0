/*
 * Two support-related commands. CopySupportsCommand switches to the scene-setup page and opens a
 * piece selection tool only when storage reports that tool as active. SupportOrientCommand is a
 * checkable command that activates the orient-supports tool. ApplyOrientation turns the picked
 * points into a multi-sprue support on the first pick's model, then resets the tool.
 */
using System;
using System.Linq;

[Command(SettingsCategory.Supports, "With the shell copy command for supports you can copy supports over one or more disjoint " +
    "shells. The algoritm figures out shell orientation automatically based on best fit. This works ideal for " +
    "chains/prongs and other repetitive patterns.", 0)]
sealed class CopySupportsCommand : CommandBase
{
    public CopySupportsCommand() : base(StringTable.GetString(-1394792454))
    {
        SetText(StringTable.GetString(-1394841106));
        SetDescription(StringTable.GetString(-1394841145));
        SetImage(BitmapCache.GetCachedBitmap055());
        AddedInVersion = 1038;
    }
    protected override void OnExecute(EventArgs a)
    {
        Workspace.ShowControlPage(Workspace.ToolKind.SceneSetup, false);
        // When this check fails, the command only switches the page.
        if (AppHost.GetStorage().IsActiveTool<PieceSelectionController>())
        {
            IPrinterSettings settings = AppHost.Host.GetPanelService();
            PieceSelectionController cmd = new PieceSelectionController(settings);
            ShowTool(cmd, settings);
        }
    }
}

sealed class SupportOrientCommand : CommandBase
{
    public SupportOrientCommand() : base(StringTable.GetString(-1394788270))
    {
        SetText(StringTable.GetString(-1394843196));
        SetDescription(StringTable.GetString(-1394843196));
        SetImage(BitmapCache.GetCachedBitmap091());
        SetCheckable(true);
    }
    protected override void OnExecute(EventArgs a)
    {
        base.OnExecute(a);
        SetActiveTool(Workspace.ToolKind.OrientSupports);
    }
    public void ApplyOrientation()
    {
        if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() > 0)
        {
            ItemCommands.EnterEditMode(); Workspace.BeginUpdate();
            // Every pick is applied to the model of the first picked item.
            StlModel model = AppHost.GetStorage().Canvas.PickedPoints.GetItems().First().Model;
            // Starts and ends come from the same picked items in the same order, so index k in
            // both lists belongs to one pick.
            var supportsData = new MultiSprueSupport(model, AppHost.GetStorage().Canvas.PickedPoints.GetItems().Select(s => s.Start).ToList(), AppHost.GetStorage().Canvas.PickedPoints.GetItems().Select(s => s.End).ToList());
            // The support is added inside the edit-mode bracket; afterwards the canvas is redrawn
            // before edit mode ends and the tool resets to None.
            Workspace.Scene.ExecuteCommand(new AddSupportCommand(model, supportsData), false);
            AppHost.GetStorage().Canvas.Redraw(false);
            ItemCommands.ExitEditMode();
            SetActiveTool(Workspace.ToolKind.None);
        }
    }
}
