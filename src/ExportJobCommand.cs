using System;
using System.Linq;

/// <summary>
/// Export a previously sliced print job to a new file. This features gives you the ability to edit
/// predefined features of a slice job file. It depends on the file format used what is editable.
/// </summary>
[Command(SettingsCategory.Job, "Export a previously sliced print job to a new file. This features gives you the ability to edit\npredefined features of a slice job file. It depends on the file format used what is editable.", 0)]
internal sealed class ExportJobCommand : CommandBase
{
    public ExportJobCommand() : base("Job")
    {
        this.SetDescription("Export a previously sliced print job to a new file. This features gives you the ability to edit\npredefined features of a slice job file. It depends on the file format used what is editable.");
        this.SetToolTip("Export a previously sliced print job to a new file. This features gives you the ability to edit\npredefined features of a slice job file. It depends on the file format used what is editable.");
        this.SetImage(BitmapCache.GetCachedBitmap144());

        // The same empty check is repeated in OnLoaded before the exporter dialog opens.
        if(RenderDefaults.ModelEntries.Count == 0)
        {
            this.SetEnabled(false);
        }
    }

    protected override void OnExecute(EventArgs e)
    {
        Annotation current;

        base.OnExecute(e);

        // Only the first loaded support item is exported.
        current = Workspace.Supports.FirstOrDefault(item => item.GetIsLoaded());

        if (current == null)
        {
            AppHost.GetTheme().ShowMessage(ResourceStrings.GetNoJobText(), ResourceStrings.GetNoJobTitle());
            return;
        }

        if (current is FileExporter exporter)
        {
            if (RenderDefaults.ModelEntries.Count == 0)
            {
                return;
            }

            // The dialog takes the job's own type, its extension without the dot, as SliceCommand's.
            AppHost.Catalog.SetCredentials(exporter.FileExtension, exporter.FileExtension.Replace(".", string.Empty));
            // Cancelling returns and leaves FilePath unchanged.
            if (!AppHost.Catalog.ShowDialog())
            {
                return;
            }
            current.FilePath = AppHost.Catalog.GetSourceName();
        }
        else if (current.Zip)
        {
            AppHost.Catalog.SetCredentials(current.ZipExtension, current.ZipExtension);
            if (!AppHost.Catalog.ShowDialog())
            {
                return;
            }
            // The zip extension is removed from the chosen name. For example, "job.abc" becomes
            // "job".
            current.FilePath = AppHost.Catalog.GetSourceName().Replace("." + current.ZipExtension, string.Empty);
        }
        else
        {
            if (!AppHost.Telemetry.ShowDialog()) 
            {
                return;
            }
            current.FilePath = AppHost.Telemetry.GetSelectedPath();
            // A folder export uses the chosen folder path and no zip extension.
            current.ZipExtension = string.Empty;
        }

        // Nothing is exported if the output directory cannot be made ready.
        if (!current.EnsureDirectory())
        {
            return;
        }

        IPropertyBag progress = AppHost.Host.GetFileService();
        // The progress dialog starts the export when it shows, and is disposed once it closes.
        Workspace.SetSliceCache(new SafeRunner(new StatusCallback(progress.Notify), new LogMessageHandler(progress.Log), current));
        progress.SetKey(ResourceStrings.GetExportingText());
        ((IFormHost)progress).ShowDialog();
        progress.Dispose();
    }
}
