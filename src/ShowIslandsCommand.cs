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
        __n4c6731ffd73cfe568e5ec642(StringTable.lkx(-1394837295));
        __nd6d022481dfdfb593a230239(StringTable.lkx(-1394837297));
        RefreshIcon();
        // Fixed value assigned on creation.
        xsa = 1037;
    }

    protected override void Execute(EventArgs e)
    {
        base.Execute(e);
        // Flips the islands flag, and the icon is then refreshed to match the new state.
        Workspace.onv().ShowIslands = !Workspace.onv().ShowIslands;
        RefreshIcon();

        // updatethe objects as well
        foreach (StlModel i in Workspace.Stls)
        {
            i.__n3cccf0c5c38780fde78838be();
        }

        // Redraws the view after the change.
        AppHost.GetStorage().Canvas.Redraw(false);
    }
    public override void RefreshIcon()
    {
        // The icon and the checked state both follow the current islands flag.
        __n1b779ccf08241e30e9e18706(Workspace.onv().ShowIslands ? BitmapCache.GetCachedBitmap072() : BitmapCache.GetCachedBitmap073());
        __nfa7175357b489c8dcdc0dd08(Workspace.onv().ShowIslands);
    }
}
