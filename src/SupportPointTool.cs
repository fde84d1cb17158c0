using System;

using MiteZa.fservices.KeyService;

[Command(SettingsCategory.View, "You can also change the viewing mode to 'point' mode. This will only show the support's contact points on the object. You can drag these freely and they will snap back to the object to stay attached.", 0)]
internal sealed class SupportPointTool : ModeTool
{
    public SupportPointTool() : base(StringTable.Get(-1394805965))
    {
        SetText(StringTable.Get(-1394865553));
        SetToolTip(StringTable.Get(-1394865553));
        SetImage(BitmapCache.GetCachedBitmap058());
        SetShortcut(FKey.F3 | FKey.A | FKey.Control);
    }

    protected override void OnExecute(EventArgs a)
    {
        base.OnExecute(a);

        // Activating while already checked leaves point mode for the default mode; otherwise it
        // enters point mode. Every mode is unchecked first either way.
        if (IsChecked())
        {
            ResetModes();
            Workspace.ToolMode = ToolMode2.Default;
        }
        else
        {
            ResetModes();
            SetChecked(true);
            Workspace.ToolMode = ToolMode2.SupportPoints;
        }

        // The viewport is redrawn in both cases so the change shows at once.
        AppHost.GetStorage().Canvas.Redraw(false);
    }
}
