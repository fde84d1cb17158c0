/*
 * Toggles the workspace between Normal and PointLine tool mode from a command with a key shortcut,
 * then redraws the canvas.
 */
using System;
using System.Windows.Forms;

[Command(SettingsCategory.View, "Additionally you can switch to point-line mode to view supports as points connected by lines. It's worth noting that you can move nodes as well as line segments. Both will lead to connected parts being moved as well.", 0)]
internal sealed class PointLineModeTool : ModeTool
{
    public PointLineModeTool() : base(StringTable.lkx(-1394805922))
    {
        SetText(StringTable.lkx(-1394865549));
        SetToolTip(StringTable.lkx(-1394865549));
        SetImage(BitmapCache.GetCachedBitmap057());
        // The shortcut is a bitwise OR of several KeyService.FKey flags together with Control.
        SetShortcut(MiteZa.fservices.KeyService.FKey.F1 | MiteZa.fservices.KeyService.FKey.F3 | MiteZa.fservices.KeyService.FKey.F15 |
                MiteZa.fservices.KeyService.FKey.A | MiteZa.fservices.KeyService.FKey.Control);
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);

        // The checked state picks the direction: a checked tool returns to Normal, while an
        // unchecked one is checked and enters PointLine.
        if (IsChecked())
        {
            ResetModes();
            Workspace.CurrentToolMode = ToolMode2.Normal;
        }
        else
        {
            // ResetModes runs on both branches before the mode changes.
            ResetModes();
            SetChecked(true);
            Workspace.CurrentToolMode = ToolMode2.PointLine;
        }

        // Redraws after either branch so supports show in the mode just set.
        AppHost.GetStorage().Canvas.Redraw(false);
    }
}
