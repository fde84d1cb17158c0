using System;

/// <summary>
/// Opens a print file as the loaded print job, which export and upload then read. Its job
/// (ResourceLoader) had no starter and is no session job, so it runs here to its end, on a file
/// chosen among the print formats the export dialog offers.
/// </summary>
[Command(SettingsCategory.Job, "Opens a sliced print file, to export or upload it.", 0)]
internal sealed class OpenPrintFileCommand : CommandBase
{
    public OpenPrintFileCommand() : base(nameof(OpenPrintFileCommand))
    {
        SetText(ResourceStrings.Open());
        SetToolTip("Opens a sliced print file, to export or upload it.");
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        if (!AppHost.Diagnostics.ShowDialog(RenderDefaults.ModelEntries, true, false, ResourceStrings.Open(), 0) || AppHost.Diagnostics.GetFileNames().Length == 0)
        {
            return;
        }
        // The job reports a failure with its message, and after a failed parse once more with
        // what it read; only a run without a message yields the loaded job.
        string error = null;
        Annotation job = null;
        new ResourceLoader((cancelled, payload, message) => { error = error ?? message; job = payload as Annotation; }, (message, code, level, source) => { }, AppHost.Diagnostics.GetFileNames()[0], false).Start(true);
        if (error != null)
        {
            AppHost.GetTheme().Delete(error);
        }
        else if (job != null)
        {
            SliceCommand.AddLoaded(job);
        }
    }
}
