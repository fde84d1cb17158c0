using System;

[Command(SettingsCategory.Move, "Searches an orientation for the selected parts (with none selected, for all parts) and places them on the platform.", 0)]
internal sealed class AutoPlaceCommand : CommandBase
{
    public AutoPlaceCommand() : base(ResourceStrings.PlacementTitle())
    {
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        if (AppHost.GetStorage().IsActiveTool<PanelController>())
        {
            ISliceSettingsView view = AppHost.Host.GetInputService();
            ShowTool(new PanelController(view), view);
        }
    }
}
