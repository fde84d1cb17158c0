/*
 * Loads models and projects into the shared Workspace and writes them out again, choosing an
 * importer or exporter class from the file's lower-cased extension. Only one import or export runs
 * at a time. The running operation is kept in the Workspace slice cache, imports asked for while
 * it is set wait in deferredOperations, and exports are refused. Progress and completion callbacks
 * from an operation are handed to ItemCommands.QueueAction, and the completion handlers free the
 * slot, then start the next queued import or go back to edit mode. Command-line arguments either
 * configure a print job or fill pendingFiles, which ImportPendingFiles feeds through ImportFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using MiteZa;
using MiteZa.fsettings.v2;
using MiteZa.fui.io2;
using MiteZa.objects;
using OpenTK;

internal static class FileImportExport
{
    /// <summary>
    /// Path of the open project, or empty after ClearCurrentFile. It changes only through
    /// SetCurrentFilePath, called by BeginFileLoad for the project format and by ImportPendingFiles
    /// when exactly one file is pending.
    /// </summary>
    private static string currentFilePath;

    /// <summary>
    /// Command-line arguments that named existing files. ProcessCommandLineArgs fills it and
    /// ImportPendingFiles reads it, and nothing here ever empties it.
    /// </summary>
    public static List<string> pendingFiles = new List<string>();

    /// <summary>
    /// Read and cleared only by OnExportComplete, which then runs ResetDocument once the export has
    /// finished.
    /// </summary>
    public static bool resetRequested = false;

    /// <summary>
    /// Read and cleared only by OnExportComplete, which then reopens files through OpenFileCommand
    /// after the export and after any reset.
    /// </summary>
    public static bool refreshRequested = false;

    /// <summary>
    /// Imports that were asked for while another operation held the slice cache. OnImportComplete
    /// dequeues one per completion, first in first out, and always starts it with runOption false.
    /// </summary>
    public static Queue<ObjectImporter> deferredOperations = new Queue<ObjectImporter>();

    public static string GetCurrentFilePath()
    {
        return currentFilePath;
    }

    public static void SetCurrentFilePath(string path)
    {
        currentFilePath = path;
    }

    /// <summary>
    /// An empty argument array leaves every setting and pendingFiles unchanged.
    /// </summary>
    public static void ProcessCommandLineArgs(string[] args)
    {
        if (args.Length != 0)
        {
            // Accepted print-job arguments are read by position: args[1] is the job folder and
            // args[3] the export folder. Exactly five arguments turn the enabled flag on, so four
            // give false and five give true. No file is queued in this case.
            if (PrintJobLoader.HasValidArguments(args))
            {
                PrintJobLoader.SetJobFolder(args[1]);
                PrintJobLoader.SetExportFolder(args[3]);
                PrintJobLoader.SetEnabledFlag((args.Length == 5) ? true : false);
                ToolBarRegistry.ExportToProgramAction.SetVisible(false);
                return;
            }
            // Otherwise every argument is treated as a path, and any that is not an existing file
            // is dropped without a message.
            string[] array = args;
            foreach (string text in array)
            {
                if (new FileInfo(text).Exists)
                {
                    pendingFiles.Add(text);
                }
            }
        }
    }

    /// <summary>
    /// Marks path as the open document and puts its file name, a table string and the title text in
    /// the status bar.
    /// </summary>
    public static void BeginFileLoad(string path)
    {
        SetCurrentFilePath(path);
        AppHost.GetStorage().SetStatusText(Path.GetFileName(GetCurrentFilePath()) + StringTable.lkx(-1394823181) + RenderDefaults.GetTitleText());
    }

    /// <summary>
    /// Empties the current path and leaves only the title text in the status bar.
    /// </summary>
    public static void ClearCurrentFile()
    {
        SetCurrentFilePath(string.Empty);
        AppHost.GetStorage().SetStatusText(RenderDefaults.GetTitleText());
    }

    public static void ResetDocument()
    {
        // Resources are released and annotations disposed while the collections still hold them.
        // Clearing the lists first would lose the references to them.
        foreach (StlModel item in Workspace.Stls)
        {
            item.ReleaseResources();
        }
        foreach (Annotation item2 in Workspace.oid)
        {
            item2.Dispose();
        }
        // A fresh history stops undo and redo from reaching objects that are about to be removed.
        Workspace.UndoRedoHistory = new CommandHistory();
        Workspace.Stls.Clear();
        Workspace.LinkedCopies2.Clear();
        Workspace.oid.Clear();
        Workspace.ResetId();
        ClearCurrentFile();
        // Scene stacks, totals and slices are rebuilt only after the lists are empty, so they
        // describe an empty workspace.
        Workspace.Scene.InitializeStacks();
        Workspace.Scene.ResetTransactionCount();
        Workspace.ComputeTotals();
        Workspace.RecomputeSlices();
        AppHost.GetStorage().ScheduleCleanup(refreshList: true, status: false);
    }

    /// <summary>
    /// Checks the file, picks an importer for its extension, then starts it or queues it. The
    /// useExistingObjects value is copied onto the importer. runOption reaches Start only when the
    /// import runs at once, because a queued import is later started with false.
    /// </summary>
    public static void ImportFile(string path, bool useExistingObjects, bool runOption)
    {
        AppHost.GetUpdater().Validate();
        // A missing file is reported with its path on a new line, and nothing else changes.
        if (!File.Exists(path))
        {
            AppHost.GetTheme().Delete(ResourceStrings.FileNotFound() + Environment.NewLine + path);
            return;
        }
        // The selection is cleared only when no operation is running.
        if (Workspace.GetSliceCache() == null)
        {
            ToolBarRegistry.DeselectAllCommand.Activate();
        }
        FileInfo fileInfo = new FileInfo(path);
        // The extension is lower-cased and one table string is removed from it, then it must match
        // a normalized name from GetPrintLinks. Otherwise the extension is shown in an error and
        // the import stops.
        string text = fileInfo.Extension.ToLower().Replace(StringTable.lkx(-1394822569), string.Empty);
        if (!AppHost.GetPrintLinks().Select((ExportOption exportOption) => exportOption.GetNormalizedName()).Contains(text))
        {
            AppHost.GetTheme().Delete(ResourceStrings.ExportSaveFailed() + StringTable.lkx(-1394826772) + Environment.NewLine + text);
            return;
        }
        // A zero-length file is rejected before any importer is built.
        if (fileInfo.Length == 0L)
        {
            AppHost.GetTheme().Delete(ResourceStrings.FileEmpty() + StringTable.lkx(-1394825670) + fileInfo.Name);
            return;
        }
        // Files over 20,000,000 bytes are refused only for one white-label brand, and only while
        // its license has expired.
        if (fileInfo.Length > 20000000 && RenderDefaults.GetBrand() == WhiteLabel.CyriBex && AppHost.GetUpdater().IsLicenseExpired(AppHost.GetUpdater().GetLicense()))
        {
            AppHost.GetTheme().ShowInfo(ResourceStrings.FileIsLarge() + StringTable.lkx(-1394820649) + fileInfo.Length + StringTable.lkx(-1394830604), ResourceStrings.ImportCaption());
            return;
        }
        // Over 500,000,000 bytes, and with WarnForLargeFile on, the user must confirm. The size
        // shown is in millions of bytes, cut down to a whole number, so 1,234,567,890 bytes shows
        // as 1234. Declining ends the import.
        if (fileInfo.Length > 500000000 && Workspace.GetSettings().WarnForLargeFile)
        {
            long num = (long)((float)fileInfo.Length / 1000000f);
            if (!AppHost.GetTheme().Validate(string.Format(ResourceStrings.LargeFileQuestion(), fileInfo.Name, num), ResourceStrings.OpenFileTitle(), MessageKind.bai))
            {
                return;
            }
        }
        ObjectImporter importer = null;
        // This first branch handles the project format given by GetWebsiteText, with the same
        // table string removed. It is the only import branch that calls BeginFileLoad, so the
        // other formats are added without changing the current file.
        if (text.Equals(RenderDefaults.GetWebsiteText().Replace(StringTable.lkx(-1394822569), string.Empty)))
        {
            BeginFileLoad(path);
            importer = new ModelDocument2(OnImportComplete, ReportImportProgress, path);
        }
        else if (text.Equals(StringTable.lkx(-1394819639)))
        {
            importer = new ImporterBase(OnImportComplete, ReportImportProgress, path);
        }
        else if (text.Equals(StringTable.lkx(-1394819751)))
        {
            importer = new ImportReader(OnImportComplete, ReportImportProgress, path);
        }
        else if (text.Equals(StringTable.lkx(-1394819202)))
        {
            importer = new ObjModelImporter(OnImportComplete, ReportImportProgress, path);
        }
        else if (text.Equals(StringTable.lkx(-1394819695)))
        {
            importer = new AmfLoader(OnImportComplete, ReportImportProgress, path, true);
        }
        else if (text.Equals(StringTable.lkx(-1394820469)))
        {
            importer = new ExocadRequestImporter(OnImportComplete, ReportImportProgress, path);
        }
        else if (text.Equals(StringTable.lkx(-1394819615)))
        {
            importer = new ThreeMfImporter(OnImportComplete, ReportImportProgress, path);
        }
        else if (text.Equals(StringTable.lkx(-1394819827)))
        {
            // SLC, SVG and PLY need a settings step. When ApplyItem returns false the method
            // returns with nothing started. Otherwise PropagateSettings supplies the settings
            // object. Here the importer gets ImportSLC negated, and a percentage cast to int,
            // which truncates, so 37.9 becomes 37.
            if (AppHost.GetDevices().ApplyItem(SettingTier.Import, ModelMesh.Slc, Workspace.GetSettings().ImportSlcSettings))
            {
                FImportSlcSettings fImportSlcSettings = (FImportSlcSettings)AppHost.GetDevices().PropagateSettings();
                importer = new SliceFileImporter(OnImportComplete, ReportImportProgress, path, !fImportSlcSettings.ImportSLC, fImportSlcSettings.XYResolution, fImportSlcSettings.KeepSLCFile, fImportSlcSettings.ReduceMesh, (int)fImportSlcSettings.ReduceMeshPct, fImportSlcSettings.UseMultiThreading);
            }
            else
            {
                return;
            }
        }
        else if (text.Equals(StringTable.lkx(-1394820384)))
        {
            if (AppHost.GetDevices().ApplyItem(SettingTier.Import, ModelMesh.Svg, Workspace.GetSettings().ImportSvgSettings))
            {
                FImportSvgSettings fImportSvgSettings = (FImportSvgSettings)AppHost.GetDevices().PropagateSettings();
                importer = new SvgImporter(OnImportComplete, ReportImportProgress, path, !fImportSvgSettings.ImportSvg, fImportSvgSettings.XYResolution, fImportSvgSettings.KeepSvgFile, fImportSvgSettings.ReduceMesh, (int)fImportSvgSettings.ReduceMeshPct);
            }
            else
            {
                return;
            }
        }
        else if (text.Equals(StringTable.lkx(-1394819806)))
        {
            if (AppHost.GetDevices().ApplyItem(SettingTier.Import, ModelMesh.Ply, Workspace.GetSettings().ImportPlySettings))
            {
                FUnit importUnit = ((FImportPlySettings)AppHost.GetDevices().PropagateSettings()).ImportUnit;
                importer = new PlyImporter(OnImportComplete, ReportImportProgress, path, importUnit);
            }
            else
            {
                return;
            }
        }
        // When the thin-support importer has settings, its ImporterBase replaces whatever the
        // chain above chose, whatever the extension was, even after a settings dialog.
        if (ToolBarRegistry.MagicsThinSupportImporter.HasSettings)
        {
            importer = new ImporterBase(OnImportComplete, ReportImportProgress, path, ToolBarRegistry.MagicsThinSupportImporter.SupportFilesSuffix, ToolBarRegistry.MagicsThinSupportImporter.SupportFilesThickness);
        }
        // An extension that GetPrintLinks accepts but no branch matches ends here without a
        // message.
        if (importer == null)
        {
            return;
        }
        importer.useExistingObjects = useExistingObjects;
        if (Workspace.GetSliceCache() != null)
        {
            deferredOperations.Enqueue(importer);
        }
        else
        {
            RunOperation(importer, runOption);
        }
    }

    /// <summary>
    /// The operation is stored in the slice cache before it starts, so later ImportFile calls queue
    /// behind it and ExportFile refuses to run.
    /// </summary>
    public static void RunOperation(ObjectImporter operation, bool runOption)
    {
        Workspace.SetSliceCache(operation);
        AppHost.GetStorage().ReturnToHome();
        operation.Start(runOption);
    }

    /// <summary>
    /// Only firstValue, secondValue and message reach the canvas. details is not used.
    /// </summary>
    public static void ReportImportProgress(string message, int firstValue, int secondValue, string details)
    {
        ItemCommands.QueueAction(delegate
        {
            AppHost.GetStorage().Canvas.ShowProgress(firstValue, secondValue, message);
        });
    }

    /// <summary>
    /// The success flag is not read. A non-empty errorMessage is what decides failure. The slot is
    /// cleared first, so the RunOperation below can take it.
    /// </summary>
    public static void OnImportComplete(bool success, object operation, string errorMessage)
    {
        ItemCommands.QueueAction(delegate
        {
            Workspace.SetSliceCache(null);
            ObjectImporter importer = (ObjectImporter)operation;
            if (!string.IsNullOrEmpty(errorMessage))
            {
                AppHost.GetTheme().Delete(errorMessage);
            }
            else
            {
                importer.SetMessage(null);
                importer.ImportAll();
            }
            // Each completion starts at most one queued import. That import's own completion runs
            // this again, so the queue drains one at a time, and edit mode comes back only once it
            // is empty.
            if (deferredOperations.Count() > 0)
            {
                RunOperation(deferredOperations.Dequeue(), runOption: false);
            }
            else
            {
                AppHost.GetStorage().ShowEditModeDeferred();
            }
        });
    }

    /// <summary>
    /// Every early exit clears ExportPending, so a later completion does not launch the viewer for
    /// an export that never started.
    /// </summary>
    public static void ExportFile(string path, bool useDefaultSettings, bool selectedOnly)
    {
        AppHost.GetUpdater().Validate();
        // Export is refused while any import or export holds the slice cache.
        if (Workspace.GetSliceCache() != null)
        {
            AppHost.GetTheme().ShowWarning(ResourceStrings.LinkedCopiesExportFailed());
            ToolBarRegistry.StlLinkTool.ExportPending = false;
            return;
        }
        if (string.IsNullOrEmpty(path))
        {
            AppHost.GetTheme().Delete(ResourceStrings.FileOpenError() + StringTable.lkx(-1394830617));
            ToolBarRegistry.StlLinkTool.ExportPending = false;
            return;
        }
        // At least one part must pass the selectedOnly filter.
        if (ProjectFileBase.CountFilteredStls(selectedOnly) == 0)
        {
            AppHost.GetTheme().ShowWarning(ResourceStrings.NoPartImported());
            ToolBarRegistry.StlLinkTool.ExportPending = false;
            return;
        }
        // Unlike ImportFile, the extension is compared just as Path.GetExtension returns it,
        // lower-cased, with nothing removed.
        string text = Path.GetExtension(path).ToLower();
        if (text != RenderDefaults.GetWebsiteText() && RenderDefaults.GetBrand() == WhiteLabel.CyriBex && AppHost.GetUpdater().IsLicenseExpired(AppHost.GetUpdater().GetLicense()))
        {
            AppHost.GetTheme().ShowInfo(ResourceStrings.NoPrintableContent(), ResourceStrings.ImportCaption());
            ToolBarRegistry.StlLinkTool.ExportPending = false;
            return;
        }
        // For these five extensions, if linked items are in scope, the user must confirm that
        // linked copies will be lost. Declining aborts the export.
        if (new string[5]
        {
            StringTable.lkx(-1394830614),
            StringTable.lkx(-1394830625),
            StringTable.lkx(-1394830652),
            StringTable.lkx(-1394830647),
            StringTable.lkx(-1394830658)
        }.Contains(text) && ProjectFileBase.HasLinkedItemOfKind(selectedOnly) && !AppHost.GetTheme().Validate(ResourceStrings.LinkedCopiesLostQuestion(), ResourceStrings.OpenFileTitle(), MessageKind.bai))
        {
            ToolBarRegistry.StlLinkTool.ExportPending = false;
            return;
        }
        ProjectFileBase exporter = null;
        if (text.Equals(RenderDefaults.GetWebsiteText()))
        {
            BeginFileLoad(path);
            exporter = new ProfileRunner(OnExportComplete, ReportExportProgress, path, selectedOnly);
        }
        else if (text.Equals(StringTable.lkx(-1394830614)))
        {
            // Defaults stay in place when useDefaultSettings is true or the dialog returns false.
            // So STL export still goes ahead after a cancelled dialog, unlike PLY, SLC and SVG.
            FExportStlSettings settings = new FExportStlSettings();
            if (!useDefaultSettings && AppHost.GetDevices().ApplyItem(SettingTier.Export, ModelMesh.Stl, Workspace.GetSettings().ExportStlSettings))
            {
                settings = (FExportStlSettings)AppHost.GetDevices().PropagateSettings();
            }
            exporter = new StlExporter(OnExportComplete, ReportExportProgress, path, settings, selectedOnly, null, null);
        }
        else if (text.Equals(StringTable.lkx(-1394824292)))
        {
            exporter = new StlcFileExporter(OnExportComplete, ReportExportProgress, path, selectedOnly);
        }
        else if (text.Equals(StringTable.lkx(-1394830625)))
        {
            exporter = new ObjExporter(OnExportComplete, ReportExportProgress, path, selectedOnly);
        }
        else if (text.Equals(StringTable.lkx(-1394830652)))
        {
            // PLY, SLC and SVG leave exporter null when ApplyItem returns false, and that falls
            // through to the branch that clears ExportPending.
            if (AppHost.GetDevices().ApplyItem(SettingTier.Export, ModelMesh.Ply, Workspace.GetSettings().ExportPlySettings))
            {
                exporter = new PlyExporter(OnExportComplete, ReportExportProgress, path, (FExportPlySettings)AppHost.GetDevices().PropagateSettings(), selectedOnly);
            }
        }
        else if (text.Equals(StringTable.lkx(-1394830647)))
        {
            exporter = new AmfExporter(OnExportComplete, ReportExportProgress, path, selectedOnly);
        }
        else if (text.Equals(StringTable.lkx(-1394830658)))
        {
            exporter = new ThreeMfExporter(OnExportComplete, ReportExportProgress, path, selectedOnly);
        }
        else if (text.Equals(StringTable.lkx(-1394830685)))
        {
            if (AppHost.GetDevices().ApplyItem(SettingTier.Export, ModelMesh.Slc, Workspace.GetSettings().ExportSlcSettings))
            {
                exporter = new SlcExportJob(OnExportComplete, ReportExportProgress, path, (FExportSlcSettings)AppHost.GetDevices().PropagateSettings(), selectedOnly);
            }
        }
        else if (text.Equals(StringTable.lkx(-1394830680)))
        {
            if (AppHost.GetDevices().ApplyItem(SettingTier.Export, ModelMesh.Svg, Workspace.GetSettings().ExportSvgSettings))
            {
                exporter = new SvgWriter(OnExportComplete, ReportExportProgress, path, (FExportSvgSettings)AppHost.GetDevices().PropagateSettings(), selectedOnly);
            }
        }
        else
        {
            // An unrecognized extension shows an info message, then takes the same null path.
            AppHost.GetTheme().ShowInfo(ResourceStrings.ExportSaveFailed());
        }
        if (exporter != null)
        {
            RunExport(exporter);
        }
        else
        {
            // An unknown type or a cancelled settings dialog starts no export.
            ToolBarRegistry.StlLinkTool.ExportPending = false;
        }
    }

    /// <summary>
    /// Same sequence as RunOperation, but Start always gets false.
    /// </summary>
    public static void RunExport(ProjectFileBase exporter)
    {
        Workspace.SetSliceCache(exporter);
        AppHost.GetStorage().ReturnToHome();
        exporter.Start(false);
    }

    public static void ReportExportProgress(string message, int firstValue, int secondValue, string details)
    {
        ItemCommands.QueueAction(delegate
        {
            AppHost.GetStorage().Canvas.ShowProgress(firstValue, secondValue, message);
        });
    }

    /// <summary>
    /// The result path is handed to the finishing operation through SetMessage before the slot is
    /// cleared, since GetSliceCache returns null afterwards. When both flags are set, ResetDocument
    /// runs before the files are reopened.
    /// </summary>
    public static void OnExportComplete(bool failed, string resultPath)
    {
        ItemCommands.QueueAction(delegate
        {
            Workspace.GetSliceCache().SetMessage(resultPath);
            Workspace.SetSliceCache(null);
            AppHost.GetStorage().ShowEditModeDeferred();
            if (resetRequested)
            {
                resetRequested = false;
                ResetDocument();
            }
            if (refreshRequested)
            {
                refreshRequested = false;
                ToolBarRegistry.OpenFileCommand.OpenFiles(false);
            }
            // Consumes the flag set on the export path, and opens the program only on a written
            // file; the branches of ExportFile that start no export clear it themselves.
            if (ToolBarRegistry.StlLinkTool.ExportPending)
            {
                ToolBarRegistry.StlLinkTool.ExportPending = false;
                if (!failed)
                {
                    ToolBarRegistry.StlLinkTool.LaunchViewer();
                }
            }
        });
    }

    /// <summary>
    /// With exactly one pending file, that file becomes the current path, and with several, none
    /// does. The first accepted file starts at once and the rest queue, because RunOperation has
    /// already filled the slice cache. Three valid files give one running import and two waiting.
    /// </summary>
    public static void ImportPendingFiles()
    {
        if (pendingFiles != null)
        {
            if (pendingFiles.Count == 1)
            {
                SetCurrentFilePath(pendingFiles[0]);
            }
            foreach (string pendingFile in pendingFiles)
            {
                ImportFile(pendingFile, useExistingObjects: false, runOption: false);
            }
        }
        // A job folder set from the command line starts a PrintJobLoader through RunOperation,
        // using the import callbacks and runOption false.
        if (!string.IsNullOrEmpty(PrintJobLoader.GetJobFolder()))
        {
            RunOperation(new PrintJobLoader(OnImportComplete, ReportImportProgress), runOption: false);
        }
    }

    public static void DoNothing()
    {
    }
}
/// <summary>
/// Serialized under the XML type name TransformationMatrix. It holds a 4x4 matrix as sixteen
/// floats, where field mRC is row R and column C.
/// </summary>
[XmlType("TransformationMatrix")]
internal sealed class TransformationMatrix
{
    private float m11;

    private float m12;

    private float m13;

    private float m14;

    private float m21;

    private float m22;

    private float m23;

    private float m24;

    private float m31;

    private float m32;

    private float m33;

    private float m34;

    private float m41;

    private float m42;

    private float m43;

    private float m44;

    /// <summary>
    /// Each field has a matching getter and setter, and ToMatrix reads the values through the
    /// getters.
    /// </summary>
    public float GetM11()
    {
        float result = m11;
        return result;
    }

    public void SetM11(float value)
    {
        m11 = value;
    }

    public float GetM12()
    {
        float result = m12;
        return result;
    }

    public void SetM12(float value)
    {
        m12 = value;
    }

    public float GetM13()
    {
        float result = m13;
        return result;
    }

    public void SetM13(float value)
    {
        m13 = value;
    }

    public float GetM14()
    {
        float result = m14;
        return result;
    }

    public void SetM14(float value)
    {
        m14 = value;
    }

    public float GetM21()
    {
        float result = m21;
        return result;
    }

    public void SetM21(float value)
    {
        m21 = value;
    }

    public float GetM22()
    {
        float result = m22;
        return result;
    }

    public void SetM22(float value)
    {
        m22 = value;
    }

    public float GetM23()
    {
        float result = m23;
        return result;
    }

    public void SetM23(float value)
    {
        m23 = value;
    }

    public float GetM24()
    {
        float result = m24;
        return result;
    }

    public void SetM24(float value)
    {
        m24 = value;
    }

    public float GetM31()
    {
        float result = m31;
        return result;
    }

    public void SetM31(float value)
    {
        m31 = value;
    }

    public float GetM32()
    {
        float result = m32;
        return result;
    }

    public void SetM32(float value)
    {
        m32 = value;
    }

    public float GetM33()
    {
        float result = m33;
        return result;
    }

    public void SetM33(float value)
    {
        m33 = value;
    }

    public float GetM34()
    {
        float result = m34;
        return result;
    }

    public void SetM34(float value)
    {
        m34 = value;
    }

    public float GetM41()
    {
        float result = m41;
        return result;
    }

    public void SetM41(float value)
    {
        m41 = value;
    }

    public float GetM42()
    {
        float result = m42;
        return result;
    }

    public void SetM42(float value)
    {
        m42 = value;
    }

    public float GetM43()
    {
        float result = m43;
        return result;
    }

    public void SetM43(float value)
    {
        m43 = value;
    }

    public float GetM44()
    {
        float result = m44;
        return result;
    }

    public void SetM44(float value)
    {
        m44 = value;
    }

    /// <summary>
    /// Each Vector4 is passed as one row of the OpenTK Matrix4, so m11 to m14 become row 0 and m41
    /// to m44 become row 3.
    /// </summary>
    public Matrix4 ToMatrix()
    {
        return new Matrix4(new Vector4(GetM11(), GetM12(), GetM13(), GetM14()), new Vector4(GetM21(), GetM22(), GetM23(), GetM24()), new Vector4(GetM31(), GetM32(), GetM33(), GetM34()), new Vector4(GetM41(), GetM42(), GetM43(), GetM44()));
    }
}
