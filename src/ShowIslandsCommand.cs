/*
 * Toggle command for the islands display: executing flips the workspace setting, refreshes the
 * button's image and checked state from it, invalidates every model's supports, then redraws the
 * canvas.
 */
using System;
using MiteZa.objects;

/// <summary>
/// Toggle the islands view.
/// </summary>
[Command(SettingsCategory.View, "Islands can cause failed parts. The draw island command shows the islands in your view when you orient the model. Consider adding extra drainage holes or a different orientation.", 0)]
internal sealed class ShowIslandsCommand : CommandBase
{
    public ShowIslandsCommand() : base(StringTable.lkx(-1394790044))
    {
        SetText(StringTable.lkx(-1394837295));
        SetToolTip(StringTable.lkx(-1394837297));
        // Refreshing at construction makes the button match the stored setting from the start.
        RefreshState();
        AddedInVersion = 1037;
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        Workspace.GetSettings().ShowIslands = !Workspace.GetSettings().ShowIslands;
        RefreshState();

        // updatethe objects as well
        foreach (StlModel i in Workspace.Stls)
        {
            // Each model's supports are invalidated before the canvas redraw below.
            i.InvalidateSupports();
        }

        AppHost.GetStorage().Canvas.Redraw(false);
    }
    /// <summary>
    /// Image and checked mark both derive from the current setting, so this can be called whenever
    /// the setting changes.
    /// </summary>
    public override void RefreshState()
    {
        SetImage(Workspace.GetSettings().ShowIslands ? BitmapCache.GetCachedBitmap072() : BitmapCache.GetCachedBitmap073());
        SetChecked(Workspace.GetSettings().ShowIslands);
    }
}
