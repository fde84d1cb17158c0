using System;

/// <summary>
/// Opens the about dialog, whose presenter (AboutViewModel) nothing opened: name, version,
/// copyright and banner of the brand.
/// </summary>
[Command(SettingsCategory.Help, "Shows the program's name, version and copyright.", 0)]
internal sealed class AboutCommand : CommandBase
{
    public AboutCommand() : base(nameof(AboutCommand))
    {
        SetText("About");
        SetToolTip("Shows the program's name, version and copyright.");
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        new AboutViewModel(AppHost.Host.GetPreviewHost()).Refresh();
    }
}
