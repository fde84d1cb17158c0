using System;

/// <summary>
/// Slices the parts on the platform into a print job for the active machine and print profile.
/// The slicing job (SliceService) has no other starter; this starts it as ExportJobCommand starts
/// an export: the file is chosen in the save dialog and the job runs under the progress dialog,
/// whose Publish hands the job's output back as its value. The finished job becomes the loaded one
/// of the workspace's print jobs, which export and upload read.
/// </summary>
[Command(SettingsCategory.Slice, "Slice the parts on the platform into a print job for the active machine and print profile.", 0)]
internal sealed class SliceCommand : CommandBase
{
    public SliceCommand() : base(nameof(SliceCommand))
    {
        SetText(ResourceStrings.GetSlicingText());
        SetToolTip(ResourceStrings.SlicingSettingsDescription());
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        if (!AppHost.Catalog.ShowDialog())
        {
            return;
        }
        IPropertyBag progress = AppHost.Host.GetFileService();
        Workspace.SetActiveTask(new SliceService(AppHost.Catalog.GetSourceName(), new LogMessageHandler(progress.Log), new CompletionCallback(progress.Publish), Workspace.GetMachine(), Workspace.GetPrintProfile()));
        progress.SetKey(ResourceStrings.GetSlicingText());
        ((IFormHost)progress).ShowDialog();
        // The read-only flag carries the job's cancelled flag.
        Annotation job = progress.GetValue() as Annotation;
        bool cancelled = progress.IsReadOnly();
        progress.Dispose();
        if (job == null || cancelled)
        {
            return;
        }
        AddLoaded(job);
    }

    /// <summary>
    /// The job becomes the loaded one of the workspace's print jobs. A vector output (SVG, SLC,
    /// G-code: ExportJobBase) is written by the slicing itself and has no layer tiles to pick,
    /// deselect (Finish) or draw (Initialize), which it refuses: it is not added.
    /// </summary>
    internal static void AddLoaded(Annotation job)
    {
        if (job is ExportJobBase)
        {
            return;
        }
        foreach (Annotation other in Workspace.Annotations)
        {
            other.SetIsLoaded(false);
        }
        Workspace.Annotations.Add(job);
        job.SetIsLoaded(true);
    }
}
