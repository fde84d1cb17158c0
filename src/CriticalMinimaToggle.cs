/*
 * Toggles the ShowZMinima setting from a view command and keeps the command's checked state and
 * image in step with it. After each toggle it refreshes every part's minima display and redraws
 * the canvas.
 */
using System;

[Command(SettingsCategory.View, "Each support algorithm uses a different filtering for critical minima and some minima might become unsupported in the proces. In order to view critical minima after a model is supported you can use this  toggle. ", 0)]
internal sealed class CriticalMinimaToggle : CommandBase
{
    public CriticalMinimaToggle() : base(
        StringTable.GetString(-1394790053)
        )
    {
        SetText(StringTable.GetString(-1394850048));
        SetToolTip(StringTable.GetString(-1394837485));
        RefreshState();
    }

    [Flag(1)]
    protected override void OnExecute(EventArgs a)
    {
        base.OnExecute(a);
        // The shared setting is flipped first so that RefreshState and each UpdateMinimaDisplay
        // call below read the new value.
        Workspace.GetSettings().ShowZMinima = !Workspace.GetSettings().ShowZMinima;
        RefreshState();
        foreach (StlModel stl in Workspace.Parts)
        {
            stl.UpdateMinimaDisplay();
        }

        AppHost.GetStorage().Canvas.Redraw(false);
    }

    public override void RefreshState()
    {
        // The image and the check mark are both taken from the same setting, so the constructor
        // and OnExecute leave them consistent.
        SetImage(Workspace.GetSettings().ShowZMinima
                ? BitmapCache.GetCachedBitmap068()
                : BitmapCache.GetCachedBitmap069());

        SetChecked(Workspace.GetSettings().ShowZMinima);
    }
}
