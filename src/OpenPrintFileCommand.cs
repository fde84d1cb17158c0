using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiteZa.fsettings;

/// <summary>
/// Opens a print file as the loaded print job, which export and upload then read. Its job
/// (ResourceLoader) had no starter and is no session job, so it runs here to its end, on a file
/// chosen among the extensions the print formats write, their archives and the export dialog's
/// types. A layer file of a folder format (a PNG, say) opens the job folder it lies in.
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
        List<ExportFormatAttribute> formats = typeof(SliceFormat).GetFields().SelectMany(field => field.GetCustomAttributes(typeof(ExportFormatAttribute), false)).Cast<ExportFormatAttribute>().ToList();
        List<ExportOption> types = RenderDefaults.ModelEntries.Concat(formats.Select(format => format.Extension).Concat(new[] { "zip", "cws", "msvs", "tiff1" }).Distinct().Select(extension => new ExportOption(extension, extension))).ToList();
        if (!AppHost.Diagnostics.ShowDialog(types, true, false, ResourceStrings.Open(), 0) || AppHost.Diagnostics.GetFileNames().Length == 0)
        {
            return;
        }
        string path = AppHost.Diagnostics.GetFileNames()[0];
        string extension = Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
        bool folder = !ArgumentQuoter.dxf(path) && (extension == "msvs" || extension == "tiff1" || formats.Any(format => format.Extension == extension && !format.IsEditable));
        // The job reports a failure with its message; only a run without a message yields the
        // loaded job.
        string error = null;
        Annotation job = null;
        new ResourceLoader((cancelled, payload, message) => { error = error ?? message; job = payload as Annotation; }, (message, code, level, source) => { }, folder ? Path.GetDirectoryName(path) : path, folder).Start(true);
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
