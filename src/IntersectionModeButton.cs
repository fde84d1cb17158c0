/*
 * Toggles the workspace input mode between Intersecting and Default, then redraws the canvas.
 * Executing while checked calls ResetModes and sets Default. Otherwise it calls ResetModes, marks
 * itself checked and sets Intersecting, so the checked state and the mode change together.
 */
using System;

[Command(SettingsCategory.View, "When you switch to intersection mode only the supports that are still intersecting with the part are drawn as a mesh. This allows you to easily see where there are still intersections.", 0)]
internal sealed class IntersectionModeButton : ModeTool
{
    #region Constructors

    public IntersectionModeButton()
        : base("Intersection mode")
    {
        SetCategory(StringTable.GetString(-1394844684));
        SetGroup(StringTable.GetString(-1394844684));
        SetImage(BitmapCache.GetCachedBitmap059());
        SetShortcut(MiteZa.fservices.KeyService.FKey.F7 | MiteZa.fservices.KeyService.FKey.A | MiteZa.fservices.KeyService.FKey.Shift | MiteZa.fservices.KeyService.FKey.Control);
        RequiresSelection = true;
    }

    #endregion

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        if (IsChecked())
        {
            ResetModes();
            Workspace.InputModeCurrent = ToolMode2.Default;
        }
        else
        {
            ResetModes();
            SetChecked(true);
            Workspace.InputModeCurrent = ToolMode2.Intersecting;
        }
        // The redraw runs in both branches so the canvas always shows the newly chosen mode.
        AppHost.GetStorage().Canvas.Redraw(false);
    }
}
