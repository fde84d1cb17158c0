/*
 * Saves the workspace. With no parts, it opens files instead. For one white-label brand with a
 * loaded print job, it activates the save-scene warning. Otherwise it exports straight to the
 * current path, or shows a save dialog and exports to the chosen name. SetDocumentFlags stores
 * reset and refresh flags on FileImportExport before running the command, and a cancelled dialog
 * clears them.
 */
using System;
using MiteZa;
using MiteZa.fservices;
using KeyService = MiteZa.fservices.KeyService;

[Command("Save", SettingsCategory.File, "Save your work as the current file. Gives the ability to enter a filename if the current work hasn't been saved yet.", 0)]
sealed class SaveCommand : CommandBase
{
    public SaveCommand() : base(StringTable.GetString(-1394805683))
    {
        SetText(StringTable.GetString(-1394838652));
        SetToolTip(StringTable.GetString(-1394838652));
        SetImage(BitmapCache.GetCachedBitmap149());
        SetShortcut(KeyService.FKey.F1 | KeyService.FKey.F15 | KeyService.FKey.A | KeyService.FKey.Control);
    }

    public void SetDocumentFlags(bool resetRequested, bool refreshRequested)
    {
        // Both flags are set before ActivateWithArgs, so they are in place when OnExecute runs.
        FileImportExport.resetRequested = resetRequested;
        FileImportExport.refreshRequested = refreshRequested;
        ActivateWithArgs(EventArgs.Empty);
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);

        if (Workspace.Parts.Count == 0)
        {
            ToolBarRegistry.OpenFileCommand.OpenFiles(false);
            return;
        }

        if (RenderDefaults.GetBrand() == WhiteLabel.DordaNor && PrintJobLoader.GetJob() != null)
        {
            ToolBarRegistry.SaveSceneWarning.ActivateWithArgs(new EventArgs());
            return;
        }

        // An already saved document is rewritten at its current path with no dialog.
        if (!string.IsNullOrEmpty(FileImportExport.GetCurrentFilePath()))
        {
            FileImportExport.ExportFile(FileImportExport.GetCurrentFilePath(), false, false);
            return;
        }

        AppHost.Catalog.Import(AppHost.GetFileLinks(), false);
        // SetCacheSize receives the stored SaveDialogFilterIndex before the dialog opens.
        // GetCacheSize is written back only when the dialog is confirmed.
        AppHost.Catalog.SetCacheSize(Workspace.GetSettings().SaveDialogFilterIndex);
        if (AppHost.Catalog.ShowDialog())
        {
            Workspace.GetSettings().SaveDialogFilterIndex = AppHost.Catalog.GetCacheSize();
            FileImportExport.ExportFile(AppHost.Catalog.GetSourceName(), false, false);
        }
        else
        {
            // A cancelled save also drops the New or Open that waited for it (SetDocumentFlags),
            // so no later export resets the document.
            FileImportExport.resetRequested = false;
            FileImportExport.refreshRequested = false;
        }
    }
}
