/*
 * Command that redoes the scene's last undone action; construction sets its text, tooltip, image
 * and shortcut, and executing runs the base handling before the scene redo.
 */
using System;
using System.Windows.Forms;
using SkiaSharp;
using MiteZa.fservices;
using KeyService = MiteZa.fservices.KeyService;

/// <summary>
/// Redoes the last command that was undone.
/// </summary>
[Command("Redo", SettingsCategory.Edit, "Will redo the last command that was undone.", 0)]
internal sealed class RedoCommand : CommandBase
{
    public RedoCommand() : base(StringTable.lkx(-1394805397))
    {
        SetText(StringTable.lkx(-1394837908));
        SetToolTip(StringTable.lkx(-1394837935));
        SetImage(BitmapCache.GetCachedBitmap160());
        SetShortcut(KeyService.FKey.F7 | KeyService.FKey.F15 | KeyService.FKey.A | KeyService.FKey.Control);
        SetEnabled(true);
        SetEnabled(true);
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        // The redo goes straight to the workspace scene after the base handling.
        Workspace.Scene.Redo();
    }
}
