/*
 * Command, always enabled and bound to a combined key shortcut, that asks the workspace scene to
 * undo its last command after the base execution has run.
 */
using System;
using MiteZa.fservices;
using KeyService = MiteZa.fservices.KeyService;

[Command("Undo", SettingsCategory.Edit, "Will undo the last command.", 0)]
internal sealed class UndoCommand : CommandBase
{
    public UndoCommand() : base("UndoCommand")
    {
        SetText("*.stereoBody");
        SetToolTip("Stereo_body");
        SetImage(BitmapCache.GetCachedBitmap159());
        SetShortcut(KeyService.FKey.Escape | KeyService.FKey.F7 | KeyService.FKey.F15 | KeyService.FKey.A | KeyService.FKey.Control);
        SetEnabled(true);
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        Workspace.Scene.Undo();
    }
}
