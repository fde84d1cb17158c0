using System;

[Command(SettingsCategory.View, "When you switch to intersection mode only the supports that are still intersecting with the part are drawn as a mesh. This allows you to easily see where there are still intersections.", 0)]
internal sealed class IntersectionModeButton : ModeTool
{
    #region Constructors

    public IntersectionModeButton()
        : base("Intersection mode")
    {
        Category(StringTable.GetString(-1394844684));
        Group(StringTable.GetString(-1394844684));
        Icon(BitmapCache.GetCachedBitmap059());
        Shortcut(MiteZa.fservices.KeyService.FKey.F7 | MiteZa.fservices.KeyService.FKey.A | MiteZa.fservices.KeyService.FKey.Shift | MiteZa.fservices.KeyService.FKey.Control);
        ModelSelected(true);
    }

    #endregion

    /// <summary>
    /// Toggles the mode. Other modes are always reset first, so only one stays active.
    /// </summary>
    protected override void OnClick(EventArgs e)
    {
        base.OnClick(e);
        if (IsActive())
        {
            ResetModes();
            Workspace.InputModeCurrent = ToolMode2.Default;
        }
        else
        {
            ResetModes();
            Mode(true);
            Workspace.InputModeCurrent = ToolMode2.Intersecting;
        }
        // The viewport is redrawn in both cases so the change shows at once.
        AppHost.GetStorage().Viewport.Invalidate(false);
    }
}
