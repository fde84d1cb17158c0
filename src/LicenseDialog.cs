/*
 * Defines a Help-category command whose attribute holds the user-facing license help text; running
 * it builds a ModelLoader around the host's clipboard service and calls Report on it.
 */
using System;

[Command(SettingsCategory.Help, "\nThe program comes with a 30 day free full featured trial license. If you like our software you can support our development by buying a license. Each license can be activated on 1 or 2 PCs depending on the license type.\n\nLicense activation requires an internet connection to validate your license. Please enter the license without any text/title/enters/newline/spaces. If you are not sure if your email program modified the license string you can always open the license in notepad to make sure there are no enters/spaces.\n\nInstalling a newer version of the program can be done without removing the license. Just uninstall the current version and install the new version. The license will stay in place.\n", 0)]
class LicenseDialog : CommandBase
{
    public LicenseDialog(): base(nameof(LicenseDialog))
    {
        // The display text is set to the class name itself.
        SetText(nameof(LicenseDialog));
    }

    [Flag(1)]
    protected override void OnExecute(EventArgs a)
    {
        // Base handling runs first, before the loader is created and reported.
        base.OnExecute(a);
        ModelLoader licenseForm = new ModelLoader(AppHost.Host.GetClipboardService());
        licenseForm.Report();
    }
}
