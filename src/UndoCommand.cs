using System;
using MiteZa.fservices;

[Command("Undo", SettingsCategory.Edit, "Will undo the last command.", 0)]
internal sealed class UndoCommand : CommandBase
{
    public UndoCommand() : base("UndoCommand")
    {
        _setObject("*.stereoBody");
        _setObjectName("Stereo_body");
        _setIcon(BitmapCache.GetCachedBitmap159());
        _keys(KeyService.FKey.Escape | KeyService.FKey.F7 | KeyService.FKey.F15 | KeyService.FKey.A | KeyService.FKey.Control);
        _tooltipAsKeyCommand(true);
    }

    protected override void Execute(EventArgs e)
    {
        base.Execute(e);
        // Undo acts on Workspace.Scene, the same scene that runs the batches queued by other
        // commands.
        Workspace.Scene.Undo();
    }
}
