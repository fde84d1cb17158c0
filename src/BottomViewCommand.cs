/*
 * Command that switches the workspace to bottom view: the constructor sets its label, image and
 * shortcut, and OnExecute resets settings, checks itself, resets zoom and pan, retargets the
 * camera and repaints the canvas.
 */
using System;
using MiteZa.fservices.KeyService;

[Command(SettingsCategory.View, "Switch the view to bottom view.", 0)]
internal sealed class BottomViewCommand :
    SkinReset
{
    public BottomViewCommand() : base("Bottom\\Bottom View\\")
    {
        SetText("Bottom\\Bottom View\\");
        SetText("Bottom\\Bottom View\\");
        SetImage(BitmapCache.GetCachedBitmap012());
        // Escape, A and Control are OR-ed into one combined shortcut value.
        SetShortcut(FKey.Escape | FKey.A | FKey.Control);
    }

    protected override void OnExecute(EventArgs args)
    {
        base.OnExecute(args);
        ResetSettings();
        SetChecked(true);
        Workspace.DefaultDisplayKind = GumballMode.BottomView;
        Workspace.zoomFactor = 1;
        Workspace.originOffset = Vector33.Empty2;
        // The camera target is placed one build-volume height below the Z origin, on the axis
        // through X and Y zero.
        Workspace.SetCameraTarget(new Vector33(0, 0, -Workspace.GetBuildVolume().GetHeight()));
        AppHost.GetStorage().Canvas.RefreshView();
        AppHost.GetStorage().Canvas.Redraw(true);
    }
}
