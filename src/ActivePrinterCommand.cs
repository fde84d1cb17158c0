using System;

[Command(SettingsCategory.Slice, "Shows the properties of the loaded slice file.", 0)]
internal sealed class ActivePrinterCommand : CommandBase
{
    public ActivePrinterCommand() : base(ResourceStrings.ActivePrinterTitle())
    {
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        if (AppHost.GetStorage().IsActiveTool<ActivePrinterSync>())
        {
            IAttachmentView view = AppHost.Host.GetAttachmentService();
            ShowTool(new ActivePrinterSync(view), view);
        }
    }
}
