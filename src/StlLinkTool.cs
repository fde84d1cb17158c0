/*
 * Command that hands the current work to an external program. PrepareExport resolves the program
 * path, asking the user to pick and save one when none is set. It then exports to a fresh
 * temporary file and raises ExportPending. LaunchViewer later starts the stored program with that
 * file as its argument, so it relies on PrepareExport having run.
 */
using System;

[Command(SettingsCategory.Slice, "\nWith the Stl Link tool you can export your work as Stl mesh to other software that might be printer specific. The Stl Link tool can be setup in the machine workflow properties tab.", 0)]
internal sealed class StlLinkTool : CommandBase {
    public bool ExportPending;
    private string TempFilePath = string.Empty;
    private string StlLinkPath = string.Empty;

    public StlLinkTool() : base(StringTable.lkx(-1394787968)) {
        SetText(StringTable.lkx(-1394839701));
        SetToolTip(StringTable.lkx(-1394839746));
        SetImage(BitmapCache.GetCachedBitmap083());
    }

    protected override void OnExecute(EventArgs e) {
        base.OnExecute(e);
        this.PrepareExport(Workspace.GetMachine().StlLinkPath);
    }

    public void PrepareExport(string path) {
        if (string.IsNullOrEmpty(path)) {
            // Declining the question or picking nothing stops without exporting.
            if (AppHost.GetTheme().Validate(ResourceStrings.ExternalProgramTitle(), ResourceStrings.NoExternalProgramQuestion())) {
                FilePicker picker = new FilePicker(AppHost.Host.GetBoxService());
                picker.ApplySelection();
                if (string.IsNullOrEmpty(picker.GetSelectedText())) {
                    return;
                }

                Workspace.GetMachine().StlLinkPath = picker.GetSelectedText();
                // A newly chosen program always gets the Stl file type before settings are saved.
                Workspace.GetMachine().StlLinkFileType = MiteZa.fsettings.StlLinkTyp.Stl;
                PrintJob.SaveSettings(Workspace.GetSettings(), string.Empty);
                path = picker.GetSelectedText();
            } else {
                return;
            }
        }

        if (System.IO.File.Exists(path)) {
            MiteZa.fsettings.StlLinkTyp fileType = Workspace.GetMachine().StlLinkFileType;
            string extension = fileType.ToString().ToLower();
            // A new GUID for each export keeps temporary names distinct; the extension is the
            // lowercase file type name.
            TempFilePath = AppHost.BuildDataPath() + System.Guid.NewGuid().ToString() + StringTable.lkx(-1394822569) + extension;
            StlLinkPath = path;
            ExportPending = true;
            FileImportExport.ExportFile(TempFilePath, true, false);
        } else {
            // A missing program only produces a message.
            AppHost.GetTheme().Delete(Workspace.GetMachine().StlLinkPath + StringTable.lkx(-1394820649) + ResourceStrings.NotFoundSuffix());
        }
    }

    public void LaunchViewer() {
        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(StlLinkPath);
        if (!string.IsNullOrEmpty(TempFilePath)) {
            startInfo.Arguments = ArgumentQuoter.QuoteArgument(TempFilePath, false);
        }

        // Without the shell, StlLinkPath must name an executable, which is started directly.
        startInfo.UseShellExecute = false;
        System.Diagnostics.Process.Start(startInfo);
    }
}
