/*
 * Provides a checkable Supports command that first checks that the active machine has build
 * platform geometry loaded. If that check fails, it passes a message to the theme and stops.
 * Otherwise it may create a closure brush and hand it to ShowTool together with the dialog
 * service.
 */
using System;

[Command(SettingsCategory.Supports,
    "The platform closure tool can be used if you have a build platform geometry loaded and your platform has holes in it. \n\nThe platform closure tool generates small caps of custom size to close the holes and mimimize the chance of supports not building because of build platform holes.\n<br><br>\nIf you don't have a geometry loaded for your build platform you can load one or generate one in the machine configuration under 'build platform file'. \n", 0)]
internal sealed class PlatformClosureTool : SkinReset {
    public PlatformClosureTool() : base("Platform lineart closure") {
        SetCategory("Supports");
        SetImage(BitmapCache.GetCachedBitmap056());
        SetCheckable(true);
    }

    protected override void OnExecute(EventArgs e) {
        base.OnExecute(e);
        var platformToClose = Workspace.GetActiveMachine().PlatformStlFileName;
        // A file name alone is not enough, because it must also be a key in FilesPerMachine.
        // Without that, the message is shown and no brush is created.
        if (string.IsNullOrEmpty(platformToClose) ||
            !Workspace.FilesPerMachine.ContainsKey(platformToClose)) {
            AppHost.GetTheme().Delete("Please load a machine configuration file with a build platform geometry first.");
            return;
        }

        // The brush is created only when the main window allows it, and it gets the same offset
        // settings view (IOffsetSettings) that ShowTool receives.
        if (AppHost.GetStorage().IsActiveTool<LineartClosureBrush>()) {
            var osKeyboardState = AppHost.Host.GetDialogService();
            var propsBrush = new LineartClosureBrush(osKeyboardState);
            ShowTool(propsBrush, osKeyboardState);
        }
    }
}
