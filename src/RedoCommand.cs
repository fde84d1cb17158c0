using System;
using System.Windows.Forms;
using SkiaSharp;
using MiteZa.fservices;

/// <summary>
/// Redoes the last command that was undone.
/// </summary>
[Command("Redo", SettingsCategory.Edit, "Will redo the last command that was undone.", 0)]
internal sealed class RedoCommand : CommandBase
{
    public RedoCommand() : base(StringTable.lkx(-1394805397))
    {
        // Sets the text shown for the command and its hint.
        __n4c6731ffd73cfe568e5ec642(StringTable.lkx(-1394837908));
        __nd6d022481dfdfb593a230239(StringTable.lkx(-1394837935));
        __n1b779ccf08241e30e9e18706(BitmapCache.GetCachedBitmap160());
        // Key combination assigned to redo.
        __n96393220e94fb667439825c3(KeyService.FKey.F7 | KeyService.FKey.F15 | KeyService.FKey.A | KeyService.FKey.Control);
        __nf7c522cc4a7cc59ceefaa53d(true);
        __n6461e4f38456547a9990eaa6(true);
    }

    protected override void Execute(EventArgs e)
    {
        base.Execute(e);
        // Base execution runs first, then the workspace redo.
        Workspace.Scene.Redo();
    }
}
