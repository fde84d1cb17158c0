using System;
using System.Collections.Generic;
using MiteZa.fsettings;

/// <summary>
/// Slices the parts on the platform into a print job for the active machine and print profile.
/// The slicing job (SliceService) has no other starter; this starts it as ExportJobCommand starts
/// an export: the output is chosen as there, by the machine's format, and the job runs under the
/// progress dialog, whose Publish hands the job's output back as its value. The finished job
/// becomes the loaded one of the workspace's print jobs, which export and upload read.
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
        // A one-file format (the editable ones) is saved under its extension; a zipped job under
        // its archive's extension, which is taken off the name, as ExportJobCommand does, since
        // the name is the job folder's; any other job goes into the chosen folder.
        Machine machine = Workspace.GetMachine();
        ExportFormatAttribute format = ExportFormatAttribute.Of(machine.SliceFormatId);
        string path;
        if (format.IsEditable || machine.Zip)
        {
            AppHost.Catalog.Import(new List<ExportOption> { new ExportOption(format.IsEditable ? format.Extension : machine.ZipExtension, machine.SliceFormatId.ToString()) }, false);
            if (!AppHost.Catalog.ShowDialog())
            {
                return;
            }
            path = format.IsEditable ? AppHost.Catalog.GetSourceName() : AppHost.Catalog.GetSourceName().Replace("." + machine.ZipExtension, string.Empty);
        }
        else
        {
            if (!AppHost.Telemetry.ShowDialog())
            {
                return;
            }
            path = AppHost.Telemetry.GetSelectedPath();
        }
        IPropertyBag progress = AppHost.Host.GetFileService();
        Workspace.SetActiveTask(new SliceService(path, new LogMessageHandler(progress.Log), new CompletionCallback(progress.Publish), Workspace.GetMachine(), Workspace.GetPrintProfile()));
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
