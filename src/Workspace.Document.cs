using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiteZa.code;
using MiteZa.fobject;
using MiteZa.fsettings;
using MiteZa.io;
using SkiaSharp;

/// <summary>
/// The open project's parts, selection, machine and undo history under the names the callers use
/// (Stls, GetSelection, GetActiveMachine, History ...), pointing at the fields and methods of
/// Workspace.cs; and New, Open and Save of the program's own project file.
/// </summary>
public static partial class Workspace
{
    /// <summary>
    /// The project file format version written into the header; newer files are refused.
    /// </summary>
    public const int RenvatixFileVersion = 1;

    public static List<StlModel> Stls => Parts;
    public static List<FLinkedCopy> LinkedCopies => LinkedCopies2;
    public static List<StlModel> GetStls() => Parts;
    public static List<StlModel> GetStlItems() => Parts;
    public static List<StlModel> GetStlList() => Parts;
    public static List<StlModel> GetStlModels() => Parts;
    public static List<StlModel> GetObjects() => Parts;
    public static List<StlModel> GetParts() => Parts;

    public static List<StlModel> GetSelection() => GetSelectedParts();
    public static List<StlModel> GetSelectedStls() => GetSelectedParts();
    public static List<StlModel> GetSelectedModels() => GetSelectedParts();
    public static List<StlModel> GetActiveObjects() => GetSelectedParts();
    public static List<StlModel> GetEditedStls() => GetSelectedParts();
    public static List<StlModel> omy() => GetSelectedParts();
    public static List<FLinkedCopy> GetSelectedCopies() => GetLinkedCopies();
    public static int GetSelectedCount() => CountSelectedParts();
    public static int GetSelectedStlCount() => CountSelectedParts();
    public static int SelectedStlCount() => CountSelectedParts();
    public static int GetSelectionCount() => CountSelectedParts();
    public static int GetActiveObjectCount() => CountSelectedParts();
    public static int SelectedCopyCount() => CountLinkedCopies();
    public static int GetModelCount() => Parts.Count;
    public static int GetVisibleCount() => CountVisibleParts();

    /// <summary>
    /// Deselects every part, its attached objects and every linked copy.
    /// </summary>
    public static void ClearSelection()
    {
        foreach (StlModel part in Parts)
        {
            part.OnDeactivate(0u);
            foreach (AttachableBase attachment in part.GetAttachments())
            {
                attachment.OnDeactivate(0u);
            }
        }
        foreach (FLinkedCopy copy in LinkedCopies2)
        {
            copy.OnDeactivate(0u);
        }
    }

    /// <summary>
    /// Readies a part for the platform before it is added: a name no other part has and a fresh box.
    /// </summary>
    public static void PrepareModel(StlModel model)
    {
        EnsureUniqueName(model);
        model.ComputeBounds();
    }

    public static ToolKind CurrentTool
    {
        get { return PrintStageCurrent; }
        set { PrintStageCurrent = value; }
    }

    public static ToolKind ActiveTool => PrintStageCurrent;
    public static ToolKind ojd => PrintStageCurrent;

    public static CommandHistory History => Scene;
    public static CommandHistory ActionController => Scene;
    public static CommandHistory Commands => Scene;
    public static CommandHistory UndoManager => Scene;
    public static CommandHistory PropOperations => Scene;
    public static CommandHistory oig => Scene;

    public static Machine GetActiveMachine() => GetMachine();
    public static Machine GetCurrent() => GetMachine();
    public static Machine GetCurrentMachine() => GetMachine();
    public static Machine GetSelectedMachine() => GetMachine();
    public static Machine GetBuildPlate() => GetMachine();
    public static Machine GetDevice() => GetMachine();
    public static Machine GetPlatform() => GetMachine();
    public static Machine GetPrinterProfile() => GetMachine();
    public static Machine RenderingBedSys() => GetMachine();
    public static Machine onk() => GetMachine();
    public static void SetSelectedMachine(Machine value) => SetMachine(value);
    public static void SetActiveMachine(Guid machineId) => SelectMachine(machineId);
    public static void SetCurrentMachine(Guid machineId) => SelectMachine(machineId);
    public static void onm(Guid machineId) => SelectMachine(machineId);

    public static PrintProfile GetActivePrintProfile() => GetPrintProfile();
    public static PrintProfile GetActiveProfile() => GetPrintProfile();
    public static PrintProfile GetLayerSettings() => GetPrintProfile();
    public static PrintProfile GetPrintSettings() => GetPrintProfile();
    public static PrintProfile GetCurrentMaterial() => GetPrintProfile();
    public static PrintProfile GetProfile() => GetPrintProfile();
    public static PrintProfile onp() => GetPrintProfile();
    public static void SetSelectedPrintProfile(PrintProfile value) => SetPrintProfile(value);
    public static void SetActivePrintProfile(Guid profileId) => SelectPrintProfile(profileId);
    public static void SetCurrentProfile(Guid profileId) => SelectPrintProfile(profileId);
    public static void SelectProfile(Guid profileId) => SelectPrintProfile(profileId);
    public static void onr(Guid profileId) => SelectPrintProfile(profileId);
    public static SupportProfile GetSupportSettings() => GetSupportProfile();
    public static void ont(SupportProfile value) => SetSupportProfile(value);

    public static FSettings Default() => GetSettings();
    public static FSettings GetConfiguration() => GetSettings();
    public static FSettings GetAppSettings() => GetSettings();
    public static FSettings GetColors() => GetSettings();
    public static FSettings GetTheme() => GetSettings();
    public static FSettings GetViewSettings() => GetSettings();
    public static FSettings GetProcessSettings() => GetSettings();
    public static FSettings Settings() => GetSettings();
    public static FSettings onv() => GetSettings();

    /// <summary>
    /// A block of pick ids for a new mesh or object, one per face; see NextId.
    /// </summary>
    public static uint NextPickId(int count) => NextId(count);
    public static uint Allocate(int count) => NextId(count);
    public static uint AllocateIds(int count) => NextId(count);
    public static uint AllocateMeshId(int count) => NextId(count);
    public static uint CreateBuffer(int count) => NextId(count);
    public static uint CreateMeshData(int count) => NextId(count);
    public static uint CreatePartTypes(int count) => NextId(count);
    public static uint GetMeshCapacity(int count) => NextId(count);
    public static uint NextIds(int count) => NextId(count);
    public static uint ReserveMemory(int count) => NextId(count);
    public static uint opb(int count) => NextId(count);

    /// <summary>
    /// The colour a new part gets: the next one of the palette.
    /// </summary>
    public static SKColor GetDefaultColor() => NextPartColor();
    public static SKColor DefaultColor() => NextPartColor();
    public static SKColor GetDefaults() => NextPartColor();
    public static SKColor GetDefaultPalette() => NextPartColor();
    public static SKColor GetMeshOptions() => NextPartColor();
    public static SKColor opg() => NextPartColor();

    /// <summary>
    /// Where long jobs report their progress (text, done, total, source).
    /// </summary>
    public static LogMessageHandler GetProgressCallback() => GetEditorState();
    public static LogMessageHandler GetProgress() => GetEditorState();
    public static LogMessageHandler GetProgressReporter() => GetEditorState();
    public static LogMessageHandler onx() => GetEditorState();

    /// <summary>
    /// After an undo step: every part's box is computed again from its meshes.
    /// </summary>
    public static void UpdateTransforms()
    {
        foreach (StlModel part in Parts)
        {
            part.ComputeBounds();
        }
    }

    /// <summary>
    /// New project: no parts, no linked copies, no supports, an empty undo history.
    /// </summary>
    public static void NewProject()
    {
        Parts.Clear();
        LinkedCopies2.Clear();
        Supports.Clear();
        Scene = new CommandHistory();
        SetIsDirty(false);
    }

    /// <summary>
    /// Writes the parts and linked copies to a project file; with onlyVisible false the hidden ones
    /// are written too.
    /// </summary>
    public static void SaveProject(string path, bool onlyVisible)
    {
        new ProfileRunner(null, null, path, !onlyVisible).Start(true);
        SetIsDirty(false);
    }

    /// <summary>
    /// Reads a project file and puts its parts and linked copies on the platform, as one undo step.
    /// </summary>
    public static void OpenProject(string path)
    {
        RenvatixFileV2 file = new RenvatixFileV2();
        using (FileStream stream = File.OpenRead(path))
        using (FBuffer reader = new FBuffer(stream))
        {
            file.ReadFrom(reader);
        }
        ActionBatch batch = new ActionBatch();
        foreach (StlModel model in file.GetStls())
        {
            batch.Add(new CopyItem(model));
        }
        foreach (FLinkedCopy copy in file.GetLinkedCopies())
        {
            batch.Add(new LinkedCopyItem(copy));
        }
        Scene.ExecuteCommand(batch, false);
        SetIsDirty(false);
    }
}
