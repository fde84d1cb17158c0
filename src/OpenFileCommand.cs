/*
 * Implements the Open command: unsaved work is guarded by a three-way prompt, then a file dialog
 * is shown and each chosen file is imported. OnExecute picks between opening at once, saving first
 * or cancelling. OpenFiles does the dialog and import work, and its addModels flag adds files
 * without clearing the current document. When the support importer has settings pending, the files
 * are imported in two passes and that pending state is then cleared.
 */
using System;
using System.Collections.Generic;

[Command("Open", SettingsCategory.File, "Open a file of any of the aviable types. This clears the build platform with any current work.", 0)]
sealed class OpenFileCommand: CommandBase
{
    public OpenFileCommand() : base("Open")
    {
        SetText(StringTable.GetString(-1394867540));
        SetToolTip(StringTable.GetString(-1394867540));
        SetImage(BitmapCache.GetCachedBitmap153());
        SetShortcut(MiteZa.fservices.KeyService.FKey.F1 | MiteZa.fservices.KeyService.FKey.F3 | MiteZa.fservices.KeyService.FKey.F7 | MiteZa.fservices.KeyService.FKey.A | MiteZa.fservices.KeyService.FKey.Control);
    }

    /// <summary>
    /// With nothing to undo the files open at once; otherwise the user is asked first, and the
    /// answer picks one of three paths.
    /// </summary>
    protected override void OnExecute(EventArgs ev)
    {
        base.OnExecute(ev);
        // An undo count of zero is taken to mean there is nothing to lose, so no prompt is shown.
        if (Workspace.Scene.GetUndoCount() == 0)
        {
            OpenFiles(false);
            return;
        }
        bool? json = AppHost.GetTheme().ResolveFlag(ResourceStrings.OpenPrompt(), ResourceStrings.OpenPromptCaption());
        // A null answer cancels, and nothing is saved or opened.
        if (json is null)
        {
            return;
        }
        bool? nullable1 = json;
        bool flag = true;
        // Yes saves first; the open dialog follows once the save has finished.
        if (nullable1.GetValueOrDefault() == flag & nullable1.HasValue)
        {
            ToolBarRegistry.SaveCommand.SetDocumentFlags(false, true);
            return;
        }
        nullable1 = json;
        flag = false;
        // Only an explicit false reaches the open, which discards the current work through
        // ResetDocument in OpenFiles.
        if (nullable1.GetValueOrDefault() == flag & nullable1.HasValue)
            OpenFiles(false);
    }

    public void OpenFiles(bool addModels)
    {
        // A dismissed dialog changes nothing, not even the stored filter index; the saved index is
        // passed in so the dialog reopens on the last filter used.
        if (AppHost.Diagnostics.ShowDialog(AppHost.GetPrintLinks(), true, true, addModels ? ResourceStrings.SortModels() : ResourceStrings.Open(), Workspace.getProjectSettings().OpenDialogFilterIndex))
        {
            Workspace.getProjectSettings().OpenDialogFilterIndex = AppHost.Diagnostics.GetCount();
            // Only a plain open with at least one file clears the document; adding models keeps
            // it, and an empty selection leaves it untouched.
            if (!addModels && AppHost.Diagnostics.GetFileNames().Length != 0)
            {
                FileImportExport.ResetDocument();
            }
            string[] resultFiles = AppHost.Diagnostics.GetFileNames();
            // Files whose path contains the support suffix anywhere are held back and imported
            // after all the others, keeping dialog order within each group: picks [partA,
            // partA+suffix, partB] import as partA, partB, then partA+suffix.
            if (ToolBarRegistry.MagicsThinSupportImporter.HasSettings)
            {
                List<string> importMeshes_staged = new List<string>();
                List<string> importMeshes_oxtf = new List<string>();
                foreach (string impMesh in resultFiles)
                {
                    if (impMesh.Contains(ToolBarRegistry.MagicsThinSupportImporter.SupportFilesSuffix))
                    {
                        importMeshes_oxtf.Add(impMesh);
                    }
                    else
                    {
                        importMeshes_staged.Add(impMesh);
                    }
                }
                foreach(string file in importMeshes_staged)
                {
                    FileImportExport.ImportFile(file, false, false);
                }
                foreach (string file in importMeshes_oxtf)
                {
                    FileImportExport.ImportFile(file, false, false);
                }
                // Clearing the flag limits the two-pass split to this one open.
                ToolBarRegistry.MagicsThinSupportImporter.HasSettings = false;
                return;
            }

            foreach (string file in resultFiles)
            {
                FileImportExport.ImportFile(file, false, false);
            }
        }
    }
}
