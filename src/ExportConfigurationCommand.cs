/*
 * Command that saves the current workspace configuration to a file the user picks. OnExecute opens
 * a data-source dialog with a single export option. If the dialog is confirmed, it passes the
 * configuration and the chosen name to PrintJob.SaveSettings and reports the outcome.
 */
using System;
using System.Collections.Generic;
using MiteZa;
using MiteZa.code;
using System.IO;

[Command("Export Configuration", SettingsCategory.File, "Will export your current configuration as an .xml file.", 0)]
sealed class ExportConfigurationCommand : CommandBase
{

    public ExportConfigurationCommand()
        : base(StringTable.GetString(-1394805312))
    {
        SetToolTip(StringTable.GetString(-1394854038));
        SetDescription(StringTable.GetString(-1394854038));
        SetImage(BitmapCache.GetCachedBitmap164());
    }

    protected override void OnExecute(EventArgs a)
    {
        // The using block disposes the dialog whether or not the user confirms it.
        using (IDataSource form = AppHost.Host.GetDataSource())
        {
            form.Import(new List<ExportOption>() { new ExportOption(StringTable.GetString(-1394790094), StringTable.GetString(-1394790088)) }, false);
            if (form.ShowDialog())
            {
                try
                {
                    FSettings s = Workspace.GetConfiguration();
                    String fn = form.GetSourceName();
                    PrintJob.SaveSettings(s, fn);
                    AppHost.GetTheme().ShowInfo(ResourceStrings.ExportSucceeded() + StringTable.GetString(-1394820649) + form.GetSourceName(), ResourceStrings.ExportTitle());
                }
                catch (Exception y)
                {
                    // Any exception from fetching the configuration, saving it or showing the
                    // success message ends up here and is reported with its message, so a failed
                    // export does not escape the command.
                    AppHost.GetTheme().Delete(ResourceStrings.ExportFailed() + StringTable.GetString(-1394825670) + y.Message);
                }

            }
        }
    }

}
