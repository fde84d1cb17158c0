using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.code;
using MiteZa.fobject;
using MiteZa.fsettings;
using SkiaSharp;

/// <summary>
/// The open project's state that the document model needs: its parts, linked copies, undo history,
/// machine, profiles and settings, pick ids and part colours, with the names the callers use for
/// them. Kept apart from Workspace.cs's view and tool code so the model builds on its own.
/// </summary>
public static partial class Workspace
{
    public static List<StlModel> Parts = new List<StlModel>();
    public static List<FLinkedCopy> LinkedCopies2 = new List<FLinkedCopy>();
    public static CommandHistory Scene;
    private static CommandHistory savedScene;
    private static Machine currentMachine;
    private static PrintProfile currentPrintProfile;
    private static SupportProfile currentSupportProfile;
    private static FSettings currentSettings;
    private static LogMessageHandler editorState;
    private static StatusCallback stateRef;
    private static CompletionCallback resultCallback;
    public static ToolKind PrintStageCurrent = ToolKind.None;
    private static uint currentId = 1000;
    public static List<SKColor> PaletteColors = new List<SKColor>();
    private static bool isDirty;
    private static int colorIndex;
    public static List<StlModel> GetSelectedParts()
    {
        return Parts.Where(o => o.IsLocked()).Where(o => o.GetState() == PartState.Normal).ToList();
    }

    public static List<FLinkedCopy> GetLinkedCopies()
    {
        return LinkedCopies2.Where(o => o.IsLocked()).ToList();
    }

    public static List<StlModel> GetVisibleParts()
    {
        return Parts.Where(o => o.IsVisible()).Where(o => o.GetState() == PartState.Normal).ToList();
    }

    public static int CountSelectedParts()
    {
        return GetSelectedParts().Count;
    }

    public static int CountLinkedCopies()
    {
        return GetLinkedCopies().Count;
    }

    public static int CountVisibleParts()
    {
        return GetVisibleParts().Count;
    }

    /// <summary>
    /// Only one level is saved. A second push overwrites it. A pop without a push sets Scene to
    /// null.
    /// </summary>
    public static void PushScene()
    {
        savedScene = Scene;
        Scene = new CommandHistory();
    }

    public static void PopScene()
    {
        Scene = savedScene;
        savedScene = null;
    }

    public static Machine GetMachine()
    {
        return currentMachine;
    }

    public static void SetMachine(Machine value)
    {
        currentMachine = value;
    }

    /// <summary>
    /// The value defaults to 30 and is clamped to 0..90. The overhang angle adds 30 and is clamped
    /// again, so 45 gives 75 and 70 gives 90.
    /// </summary>
    public static float GetCriticalAngle()
    {
        float num = 30f;
        if (GetSupportProfile() != null)
        {
            num = GetSupportProfile().CriticalAngle;
        }
        else if (GetMachine() != null)
        {
            num = GetMachine().CriticalBuildAngle;
        }
        return MathHelper.ClampFloat(num, 0f, 90f);
    }

    public static float GetOverhangAngle()
    {
        return MathHelper.ClampFloat(GetCriticalAngle() + 30f, 0f, 90f);
    }

    public static PrintProfile GetPrintProfile()
    {
        return currentPrintProfile;
    }

    public static void SetPrintProfile(PrintProfile value)
    {
        currentPrintProfile = value;
    }

    /// <summary>
    /// With no profile chosen, this falls back to the machine's first support profile, so the
    /// machine needs at least one.
    /// </summary>
    public static SupportProfile GetSupportProfile()
    {
        if (currentSupportProfile == null)
        {
            return GetMachine().supportprofiles.First();
        }
        return currentSupportProfile;
    }

    public static void SetSupportProfile(SupportProfile value)
    {
        currentSupportProfile = value;
        // Published on every set, including null.
        MessageBus.GetInstance().Publish<SupportProfileChangedMessage>(new SupportProfileChangedMessage());
    }

    public static FSettings GetSettings()
    {
        return currentSettings;
    }

    public static void SetSettings(FSettings value)
    {
        currentSettings = value;
    }

    public static LogMessageHandler GetEditorState()
    {
        return editorState;
    }

    public static void SetEditorState(LogMessageHandler value)
    {
        editorState = value;
    }

    public static StatusCallback GetStateRef()
    {
        return stateRef;
    }

    public static void SetStateRef(StatusCallback value)
    {
        stateRef = value;
    }

    public static CompletionCallback GetResultCallback()
    {
        return resultCallback;
    }

    public static void SetResultCallback(CompletionCallback value)
    {
        resultCallback = value;
    }

    public static bool GetIsDirty()
    {
        return isDirty;
    }

    public static void SetIsDirty(bool value)
    {
        isDirty = value;
    }

    /// <summary>
    /// Returns the first id of a block of count ids. For example, 1000 with count 5 returns 1000
    /// and leaves 1005. The arithmetic goes through int with no overflow check.
    /// </summary>
    public static uint NextId(int count)
    {
        uint num = currentId;
        currentId = (uint)((int)currentId + count);
        return num;
    }

    public static uint GetCurrentId()
    {
        return currentId;
    }

    public static void ResetId()
    {
        currentId = 11U;
    }

    public static int GetColorIndex()
    {
        return colorIndex;
    }

    public static void SetColorIndex(int value)
    {
        colorIndex = value;
    }

    /// <summary>
    /// The index runs 1 through 8 and wraps from 9 back to 1, so the palette lookup uses entries 0
    /// to 7. The index advances even when material or default colours are returned.
    /// </summary>
    public static SKColor NextPartColor()
    {
        SetColorIndex(GetColorIndex() + 1);
        if (GetColorIndex() == 9)
        {
            SetColorIndex(1);
        }
        if (PaletteColors.Count == 0)
        {
            PaletteColors.Add(SKColors.DodgerBlue);
            PaletteColors.Add(SKColors.LimeGreen);
            PaletteColors.Add(SKColors.DarkMagenta);
            PaletteColors.Add(SKColors.LightCoral);
            PaletteColors.Add(SKColors.Violet);
            PaletteColors.Add(SKColors.Khaki);
            PaletteColors.Add(SKColors.DarkSeaGreen);
            PaletteColors.Add(SKColors.OliveDrab);
            PaletteColors.Add(SKColors.YellowGreen);
        }
        if (GetSettings().UseMaterialColors && GetPrintProfile() != null)
        {
            return GetPrintProfile().GetPreviewColor();
        }
        if (GetSettings().RandomColors)
        {
            return PaletteColors[GetColorIndex() - 1];
        }
        return GetSettings().ObjectDefaultColor;
    }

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
    public static List<FLinkedCopy> GetSelectedCopies() => GetLinkedCopies();
    public static int GetSelectedCount() => CountSelectedParts();
    public static int GetSelectedStlCount() => CountSelectedParts();
    public static int SelectedStlCount() => CountSelectedParts();
    public static int GetSelectionCount() => CountSelectedParts();
    public static int GetActiveObjectCount() => CountSelectedParts();
    public static int SelectedCopyCount() => CountLinkedCopies();
    public static int GetModelCount() => Parts.Count;
    public static int GetVisibleCount() => CountVisibleParts();

    public static ToolKind CurrentTool
    {
        get { return PrintStageCurrent; }
        set { PrintStageCurrent = value; }
    }

    public static ToolKind ActiveTool => PrintStageCurrent;
    public static ToolKind CurrentPrintStage => PrintStageCurrent;

    public static CommandHistory History => Scene;
    public static CommandHistory ActionController => Scene;
    public static CommandHistory Commands => Scene;
    public static CommandHistory UndoManager => Scene;
    public static CommandHistory PropOperations => Scene;
    public static CommandHistory Current => Scene;
    public static CommandHistory UndoRedoHistory
    {
        get { return Scene; }
        set { Scene = value; }
    }

    public static Machine GetActiveMachine() => GetMachine();
    public static Machine GetCurrent() => GetMachine();
    public static Machine GetCurrentMachine() => GetMachine();
    public static Machine GetSelectedMachine() => GetMachine();
    public static Machine GetBuildPlate() => GetMachine();
    public static Machine GetDevice() => GetMachine();
    public static Machine GetPlatform() => GetMachine();
    public static Machine GetPrinterProfile() => GetMachine();
    public static Machine RenderingBedSys() => GetMachine();
    public static void SetSelectedMachine(Machine value) => SetMachine(value);

    public static PrintProfile GetActivePrintProfile() => GetPrintProfile();
    public static PrintProfile GetActiveProfile() => GetPrintProfile();
    public static PrintProfile GetLayerSettings() => GetPrintProfile();
    public static PrintProfile GetPrintSettings() => GetPrintProfile();
    public static PrintProfile GetCurrentMaterial() => GetPrintProfile();
    public static PrintProfile GetProfile() => GetPrintProfile();
    public static void SetSelectedPrintProfile(PrintProfile value) => SetPrintProfile(value);
    public static SupportProfile GetSupportSettings() => GetSupportProfile();

    public static FSettings Default() => GetSettings();
    public static FSettings GetConfiguration() => GetSettings();
    public static FSettings GetAppSettings() => GetSettings();
    public static FSettings GetColors() => GetSettings();
    public static FSettings GetTheme() => GetSettings();
    public static FSettings GetViewSettings() => GetSettings();
    public static FSettings GetProcessSettings() => GetSettings();
    public static FSettings Settings() => GetSettings();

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

    /// <summary>
    /// The colour a new part gets: the next one of the palette.
    /// </summary>
    public static SKColor GetDefaultColor() => NextPartColor();
    public static SKColor DefaultColor() => NextPartColor();
    public static SKColor GetDefaults() => NextPartColor();
    public static SKColor GetDefaultPalette() => NextPartColor();
    public static SKColor GetMeshOptions() => NextPartColor();

    /// <summary>
    /// Where long jobs report their progress (text, done, total, source).
    /// </summary>
    public static LogMessageHandler GetProgressCallback() => GetEditorState();
    public static LogMessageHandler GetProgress() => GetEditorState();
    public static LogMessageHandler GetProgressReporter() => GetEditorState();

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
    /// Faces turned down by at most the critical angle count as overhangs; up to the overhang angle
    /// as near-overhangs.
    /// </summary>
    public static float GetLowerAngleLimit() => GetCriticalAngle();
    public static float GetUpperAngleLimit() => GetOverhangAngle();
    public static float GetDefaultCriticalAngle() => GetCriticalAngle();
}
