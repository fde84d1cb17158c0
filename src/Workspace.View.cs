using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MiteZa.code;
using MiteZa.fsettings;

/// <summary>
/// The 3D view's state that Workspace holds for the renderers and tools: camera, matrices, view
/// mode, the mesh-error display flags, and the callers' names for Workspace.cs's members.
/// </summary>
public static partial class Workspace
{
    private static Vector33 cameraPosition = new Vector33(0f, -300f, 300f);
    public static Vector33 CameraTarget = Vector33.Zero;
    public static Vector33 CameraUp = Vector33.UnitZ;
    public static Matrix4 ViewMatrix = Matrix4.Identity;
    public static Matrix4 ProjectionMatrix = Matrix4.Identity;
    public static Matrix4 ModelMatrix = Matrix4.Identity;
    private static readonly Stack<Matrix4[]> savedMatrices = new Stack<Matrix4[]>();
    private static readonly Stack<Matrix4> savedProjections = new Stack<Matrix4>();

    /// <summary>
    /// The 3D view's control; the main window hands it in.
    /// </summary>
    public static Control Viewport;
    public static Control Renderer => Viewport;
    public static Control SceneView => Viewport;

    public static Vector33 GetCameraPosition() => cameraPosition;
    public static void SetCameraPosition(Vector33 value) => cameraPosition = value;
    public static void SetIsoPosition(Vector33 value) => SetCameraPosition(value);
    public static void SetCameraTarget(Vector33 value) => CameraTarget = value;
    public static Vector33 EyePosition => cameraPosition;
    public static Vector33 ViewPoint => cameraPosition;
    public static Vector33 UpAxis => CameraUp;
    public static Vector33 CameraDirection => Vector33.Normalize(CameraTarget - cameraPosition);

    /// <summary>
    /// The view matrix follows the camera's position, target and up direction.
    /// </summary>
    public static void UpdateView()
    {
        ViewMatrix = Matrix4.CreateLookAt(cameraPosition, CameraTarget, CameraUp);
    }

    /// <summary>
    /// Puts the eye at position, looking at the origin with Z up.
    /// </summary>
    public static void LoadView(Vector33 position)
    {
        cameraPosition = position;
        CameraTarget = Vector33.Zero;
        CameraUp = Vector33.UnitZ;
        UpdateView();
    }

    /// <summary>
    /// SaveMatrices keeps the view, projection and model matrices until RestoreMatrices puts them
    /// back; the pairs nest.
    /// </summary>
    public static void SaveMatrices() => savedMatrices.Push(new[] { ViewMatrix, ProjectionMatrix, ModelMatrix });

    public static void RestoreMatrices()
    {
        Matrix4[] saved = savedMatrices.Pop();
        ViewMatrix = saved[0];
        ProjectionMatrix = saved[1];
        ModelMatrix = saved[2];
    }

    public static void PushProjection() => savedProjections.Push(ProjectionMatrix);
    public static void PopProjection() => ProjectionMatrix = savedProjections.Pop();

    /// <summary>
    /// Makes the 3D view's GL context current; the GLControl stand-in has no context.
    /// </summary>
    public static void MakeCurrent()
    {
    }

    public static void MakeContextCurrent() => MakeCurrent();
    /// <summary>
    /// The scene under the camera: the platform, grid and gumball (BuildPlateScene), then the
    /// parts with their supports and the linked copies (ResetParts), cut at the layer slider's
    /// planes (SetSliceRange), then what the pick pass draws as ids: the loaded print job's layer
    /// image (ResetSupports) and the tools' marks; for the 3D view and the plate previews
    /// (FramebufferRenderer).
    /// </summary>
    public static void DrawScene()
    {
        BuildPlateScene.DrawScene();
        ShowSlicePlanes();
        ResetParts();
        ClearSlicePlanes();
        ResetSupports();
        SelectionBuffer.DrawMarks();
    }

    public static float ZoomFactor
    {
        get { return zoomFactor; }
        set { zoomFactor = value; }
    }

    public static float Zoom => zoomFactor;

    public static float ViewScale
    {
        get { return zoomFactor; }
        set { zoomFactor = value; }
    }

    public static float iso_zoom_ratio
    {
        get { return zoomFactor; }
        set { zoomFactor = value; }
    }

    public static float iso_rotate_ratio = 1f;
    public static Vector33 iso_look_dir = Vector33.Center;
    public static Vector33 iso_up_dir = Vector33.Zero;

    public static Vector33 ViewDirection
    {
        get { return originOffset; }
        set { originOffset = value; }
    }

    public static GumballMode CurrentGumballMode
    {
        get { return DefaultDisplayKind; }
        set { DefaultDisplayKind = value; }
    }

    public static GumballMode view_mode
    {
        get { return DefaultDisplayKind; }
        set { DefaultDisplayKind = value; }
    }

    /// <summary>
    /// How much of the gumball shows: Full or Compact handles.
    /// </summary>
    public static GumballMode ActiveGumballMode = GumballMode.Full;
    public static GumballManipulator Gumball => ActiveSession;
    public static GumballManipulator GetGumball() => ActiveSession;

    public static ToolMode2 ToolMode
    {
        get { return InputModeCurrent; }
        set { InputModeCurrent = value; }
    }

    public static Vector33 GlobalMin => MinBounds;
    public static bool IsClipped(Vector33 point) => IsSliceAtHeight(point);

    // What the mesh-error view marks, and what the support views hide.
    public static bool ShowDegenerateFaces;
    public static bool ShowOtherIssues;
    public static bool ShowDuplicateFaces;
    public static bool ShowIntersectingFaces;
    public static bool ShowInvertedNormals;
    public static bool ShowNakedEdges;
    public static bool ShowNonManifoldEdges;
    public static bool ShowPlanarHoles;
    public static bool ShowNonPlanarHoles;
    public static bool ShowDisjointParts;
    public static bool HideBasePlateSupports;
    public static bool HideSupportFeetConnectors;
    public static bool SkipSupportFeetConnectorsUpdate;
    public static bool HideWhenBelow;
    public static bool IsSimpleMode;
    public static bool IsPicking;
    public static bool LocalMode;
    public static bool isItemList;

    /// <summary>
    /// Shift adds to the selection, Control takes from it, Alt snaps to the grid while dragging.
    /// </summary>
    public static bool IsAddToSelection() => (Control.ModifierKeys & Keys.Shift) != 0;
    public static bool IsRemoveFromSelection() => (Control.ModifierKeys & Keys.Control) != 0;
    public static bool IsSnapKeyDown() => (Control.ModifierKeys & Keys.Alt) != 0;

    /// <summary>
    /// Redraws the 3D view and its toolbars.
    /// </summary>
    public static void Redraw()
    {
        Viewport?.Invalidate();
        AppHost.GetStorage()?.Canvas?.Redraw(true);
    }

    public static void Refresh() => Redraw();
    public static void RefreshView() => Redraw();
    public static void RefreshScene() => Redraw();
    public static void RefreshMainView() => Redraw();
    public static void Reload() => Redraw();

    public static void SelectTool(ToolKind kind, bool undo) => ChangePrintStage(kind, undo);
    public static void ShowControlPage(ToolKind kind, bool undo) => ChangePrintStage(kind, undo);

    public static List<StlModel> SelectedObjects => GetSelectedParts();
    public static ActionBatch CreateBatch(List<StlModel> parts) => BuildItemSetFor(parts);

    /// <summary>
    /// The pending transforms of all parts become one undo step. Between BeginUndoStep and
    /// EndUndoStep isAutoRotate is set, as the tools set it around a transform.
    /// </summary>
    public static void CommitUndo() => RebuildScene();
    public static void BeginUndoStep() => isAutoRotate = true;

    public static void EndUndoStep()
    {
        isAutoRotate = false;
        RebuildScene();
    }

    public static ISessionScope GetActiveTask() => GetSliceCache();
    public static void SetActiveTask(ISessionScope value) => SetSliceCache(value);
    public static ISliceProcessor GetActive() => GetLayerBuilder();
    public static ISliceProcessor GetPrintJob() => GetLayerBuilder();
    public static ISliceProcessor libslicerGlue() => GetLayerBuilder();
    public static void OnCheckForUpdatesThread() => CheckForUpdates();
    public static uint NextColor(int count) => NextId(count);

    /// <summary>
    /// At the start: an empty project and the program's version.
    /// </summary>
    public static void Initialize()
    {
        NewProject();
        ReadAppVersion();
    }

    /// <summary>
    /// The machines' platform meshes by file name, once loaded, and the names asked for.
    /// </summary>
    public static Dictionary<string, Mesh2> PlatformMeshes = new Dictionary<string, Mesh2>();
    public static Dictionary<string, Mesh2> FilesPerMachine => PlatformMeshes;
    public static HashSet<string> PlatformMeshRequests = new HashSet<string>();

    /// <summary>
    /// Once set, the next slicing run adds the volume-fade pass and clears it.
    /// </summary>
    private static bool supportPasteEnabled;
    public static bool SupportPasteEnabled() => supportPasteEnabled;
    public static void SupportPasteEnable(bool value) => supportPasteEnabled = value;

    public static void RefreshObjectList() => AppHost.GetProfiles()?.ShowParts(Stls, LinkedCopies);

    public static void RefreshSelection()
    {
        ActiveSession.ComputeSelectionCenter();
    }

    /// <summary>
    /// A machine of the online catalog: its type stands in the loaded machine list.
    /// </summary>
    public static bool IsCatalogMachine(Machine machine) => MachineList != null && MachineList.Any(o => o.TypeId == machine.TypeId);

    public static Machine GetPrinter() => GetMachine();
    public static Machine GetPrinterSettings() => GetMachine();
    public static Machine GetSmallSettings() => GetMachine();
    public static Machine GetBuildVolume() => GetMachine();
    public static Machine GetViewportSize() => GetMachine();
    public static PrintProfile GetGeometrySettings() => GetPrintProfile();
    public static FSettings ConfigSys() => GetSettings();
    public static FSettings getProjectSettings() => GetSettings();
    public static FSettings GetActiveSettings() => GetSettings();
    public static void SetPrintJob(FSettings value) => SetSettings(value);
    public static void ApplySettings(FSettings value) => SetSettings(value);
}
