using System;

[Command(SettingsCategory.Move, "Mirrors the selected parts in place or as copies.", 0)]
internal sealed class MirrorCommand : CommandBase
{
    public MirrorCommand() : base(ResourceStrings.GetMirrorTitle())
    {
        SetToolTip(ResourceStrings.MirrorHint());
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        if (AppHost.GetStorage().IsActiveTool<MirrorViewController>())
        {
            IStatusFlags view = AppHost.Host.GetExportService();
            ShowTool(new MirrorViewController(view), view);
        }
    }
}
