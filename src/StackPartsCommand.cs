using System;

/// <summary>
/// Opens the list of levels (the platform, then each part), whose presenter (StlListController)
/// raises the locked parts to the chosen level; nothing else opened it.
/// </summary>
[Command(SettingsCategory.Move, "Raises the locked parts onto the top of a chosen part, or back to the platform.", 0)]
internal sealed class StackPartsCommand : CommandBase
{
    public StackPartsCommand() : base(nameof(StackPartsCommand))
    {
        SetText(ResourceStrings.GetReservoirBottom());
        SetToolTip("Raises the locked parts onto the top of a chosen part, or back to the platform.");
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        ITaggable view = AppHost.Host.GetPlatformService();
        new StlListController(view);
        view.ShowDialog();
    }
}
