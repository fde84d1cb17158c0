using System;

[Command(SettingsCategory.Mesh, "Hollows the selected parts with the wall thickness you set.", 0)]
internal sealed class HollowCommand : CommandBase
{
    public HollowCommand() : base(ResourceStrings.GetHollowTitle())
    {
        SetToolTip(ResourceStrings.HollowHint());
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        if (AppHost.GetStorage().IsActiveTool<PagePanelController>())
        {
            IImageProperties view = AppHost.Host.GetImageProperties();
            ShowTool(new PagePanelController(view), view);
        }
    }
}
