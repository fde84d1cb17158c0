/*
 * A View command bound to F5 that resets the panels, sets the workspace's default view style to
 * shaded, marks itself checked and redraws the canvas.
 */
using MiteZa.fservices;
using KeyService = MiteZa.fservices.KeyService;

[Command(SettingsCategory.View, "Shaded: draws the only the surface without borders.", 0)]
internal sealed class ShadedDisplayMode : PanelResetter
{
    public ShadedDisplayMode()
        : base("Shaded")
    {
        SetText(StringTable.GetString(-1394836891));
        SetToolTip(StringTable.GetString(-1394836891));
        SetImage(BitmapCache.GetCachedBitmap019());
        SetShortcut(KeyService.FKey.F5);
    }

    protected override void OnExecute(System.EventArgs e)
    {
        base.OnExecute(e);

        ResetPanels();

        Workspace.DefaultViewStyle = ViewStyle.Shaded;
        SetChecked(true);
        AppHost.GetStorage().Canvas.Redraw(false);
    }
}
