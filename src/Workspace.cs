/*
 * Holds the editor's global state as one static class: view and tool flags, materials, selection,
 * cached models, part-problem counters, version-check results and the active slice range. Choosing
 * a machine or print profile calls RecomputeSlices. That method picks a layer builder, tallies
 * parts that lie outside or below the platform or carry analysis problems, and queues
 * RefreshStatusReport to turn those tallies into log entries. Switching tools goes through
 * ChangePrintStage, which toggles toolbars with ApplyStageState and pushes or pops the scene
 * around Split and Merge. Update checking runs CheckForUpdates, then the machine-list callback and
 * a chained pair of asynchronous downloads. SetSliceRange fills the slice fields that
 * IsSliceAtHeight, IsNearSlice and ShowSlicePlanes read.
 */
using MiteZa.code;
using MiteZa.fobject;
using MiteZa.fsettings;
using MiteZa.fsettings.v2;
using MiteZa.objects;
using SkiaSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;

public static partial class Workspace
{
    public static string LineSeparator = Environment.NewLine;
    public static float MinLayerHeight = 2f;
    public static float DefaultLayerHeight = 8.4f;
    private static DateTime? expiryDate;
    private static bool isExpired;
    private static ISessionScope sliceCache;
    private static PageLayout cameraState;
    private static CanvasController toolbar;
    public static List<Annotation> Supports = new List<Annotation>();
    public static ConcurrentDictionary<string, ClonedObject> CachedModels = new ConcurrentDictionary<string, ClonedObject>();
    public static HashSet<string> KnownNames = new HashSet<string>();
    public static GumballManipulator ActiveSession = new GumballManipulator();
    /// <summary>
    /// Not stored here: reading or writing this forwards to the static Mesh2.RecordsChanges, so the
    /// value is shared with every user of that flag.
    /// </summary>
    public static bool isAutoRotate { get => Mesh2.RecordsChanges; set => Mesh2.RecordsChanges = value; }
    public static bool isAutoSupport = false;
    public static GumballMode DefaultDisplayKind = GumballMode.None;
    public static ViewStyle DefaultViewStyle = ViewStyle.Shaded;
    public static bool isShowingPreview = false;
    public static bool isShowingTools = false;
    public static bool isShowingLog = false;
    public static float zoomFactor = 1f;
    public static float panFactor = 1f;
    /// <summary>
    /// DefaultMaterial and SecondaryMaterial are stashed into the two private fields below by
    /// SaveMaterials and put back by RestoreMaterials.
    /// </summary>
    public static Matrix4 DefaultMaterial = Matrix4.Empty;
    public static Matrix4 SecondaryMaterial = Matrix4.Empty;
    private static Matrix4 savedDefaultMaterial = Matrix4.Empty;
    private static Matrix4 savedSecondaryMaterial = Matrix4.Empty;
    public static List<StlModel> SelectedParts = new List<StlModel>();
    public static ToolMode2 InputModeCurrent = ToolMode2.None;
    public static bool isGridSnap = false;
    public static List<System.Drawing.Color> CustomColors = new List<System.Drawing.Color>();
    /// <summary>
    /// The private flags from here on are reached only through the Get/Set pairs further down,
    /// which store and return them with no checks.
    /// </summary>
    private static bool isSlicing;
    private static bool isBusy;
    public static bool isSnapping = false;
    private static bool isPreviewing;
    private static float previewHeight;
    private static bool isLocked;
    private static bool isSelecting;
    private static bool isMoving;
    private static bool isRendering;
    /// <summary>
    /// Paired with originOffset; UpdateSizeDelta derives sizeDelta and sizeRounded from the two.
    /// </summary>
    private static Vector33 cursorPosition;
    public static Vector33 MinBounds;
    public static Vector33 originOffset;
    public static Vector33 sizeDelta;
    public static Vector33 sizeRounded;
    public static float ScaleFactor;
    public static float snapDistance = 0.1f;
    public static bool ShowGrid;
    public static bool ShowAxes;
    public static bool ShowSupports;
    public static bool ShowLabels;
    public static bool ShowBounds;
    public static bool ShowSlices;
    public static bool ShowMeasures;
    public static bool ShowTooltips;
    public static bool ShowHints;
    public static List<CultureInfo> Cultures = new List<CultureInfo>();
    public static bool isCultureSet = false;
    public static decimal DefaultCost;
    public static double TimeScale = 0;
    public static float minAngle = 0f;
    public static float maxAngle = 0f;
    public static float angleStep = 0f;
    public static Point2D DefaultAxis = Point2D.Origin;
    public static Point2D ActiveAxis = Point2D.Origin;
    private static float totalVolume;
    private static float totalArea;
    private static float totalCost;
    private static float totalWeight;
    /// <summary>
    /// Each count/name pair is cleared and refilled by RecomputeSlices and read by
    /// RefreshStatusReport to build one log group. The name strings grow as label plus a separator
    /// per entry and are trimmed and shortened at the end of RecomputeSlices.
    /// </summary>
    public static int overhangPartCount = 0;
    public static string overhangPartNames = string.Empty;
    public static int outsidePartCount = 0;
    public static string outsidePartNames = string.Empty;
    public static int warningPartCount = 0;
    public static string warningPartNames = string.Empty;
    public static int supportPartCount = 0;
    public static string supportPartNames = string.Empty;
    public static int fragilePartCount = 0;
    public static string fragilePartNames = string.Empty;
    private static ISliceProcessor layerBuilder;
    public static bool isExportRunning = false;
    public static object lockObject = new object();
    public static int Version;
    public static int LatestVersion;
    public static string VersionText;
    public static string LatestVersionText;
    /// <summary>
    /// Parsed once, during type initialization, with an exact format and the invariant culture; a
    /// string that does not match makes ParseExact throw, which surfaces as a type-initialization
    /// failure on first use of Workspace.
    /// </summary>
    public static readonly DateTime BuildDate = DateTime.ParseExact(StringTable.GetString(-1394820693), StringTable.GetString(-1394820710), CultureInfo.InvariantCulture);
    public static bool isMachineListLoaded;
    public static bool isUpdateFailed;
    public static bool isUpdateAvailable;
    public static bool isMachineUpdateAvailable;
    /// <summary>
    /// Null until OnMachineListLoaded stores the list that the PrintJob hands back;
    /// IsMachineOutdated and GetMachineUpdateNote check for null and for an empty list before
    /// reading it.
    /// </summary>
    public static List<FMachineListDto> MachineList;
    /// <summary>
    /// Prefix for both download URIs built in DownloadVersionInfo and DownloadMediaInfo.
    /// </summary>
    private static string serviceBaseUrl = StringTable.GetString(-1394820727);
    /// <summary>
    /// Slice state written only by SetSliceRange: bounds are layer heights, indices are -1 when a
    /// side is unset, and the has-flags say which side holds a valid slice.
    /// </summary>
    public static float sliceLowerBound = 0f;
    public static float sliceUpperBound = 0f;
    public static int lowerSliceIndex = 0;
    public static int upperSliceIndex = 0;
    public static bool hasLowerSlice = false;
    public static bool hasUpperSlice = false;
    /// <summary>
    /// Starts with float.MaxValue and is replaced in SelectMachine, only when the
    /// outside-build-table warning setting is on.
    /// </summary>
    public static Plane BuildPlateBounds = new Plane(float.MaxValue);
    public static float MinPlateZ = -1000000f;
    public static float SliceTolerance = 0.02f;
    public static Plane lowerSlicePlane = Plane.Zero;
    public static Plane upperSlicePlane = Plane.Zero;
    public static Plane ActiveSlicePlane = Plane.Zero;
    public static bool isSliceActive = false;
    public static bool isSliceVisible = false;

    public static DateTime? GetExpiryDate()
    {
        return expiryDate;
    }

    public static void SetExpiryDate(DateTime? value)
    {
        expiryDate = value;
    }

    /// <summary>
    /// A null expiry date means no expiry. Otherwise, once local time passes it, a message is shown
    /// and the process exits with code 0, so nothing after this call runs.
    /// </summary>
    public static void CheckExpiry()
    {
        DateTime? dateTime = GetExpiryDate();
        if (dateTime.HasValue)
        {
            DateTime now = DateTime.Now;
            if (now > dateTime.Value)
            {
                AppHost.GetTheme().ShowMessage(StringTable.GetString(-1394820758));
                Environment.Exit(0);
            }
        }
    }

    public static bool GetIsExpired()
    {
        return isExpired;
    }

    public static void SetIsExpired(bool value)
    {
        isExpired = value;
    }

    public static ISessionScope GetSliceCache()
    {
        return sliceCache;
    }

    /// <summary>
    /// Only clearing with null disposes the current scope; passing a new non-null scope overwrites
    /// the old one without disposing it, so the caller keeps ownership of the replaced one.
    /// </summary>
    public static void SetSliceCache(ISessionScope value)
    {
        if (value == null && sliceCache != null)
        {
            sliceCache.Dispose();
        }
        sliceCache = value;
    }

    public static PageLayout GetCameraState()
    {
        return cameraState;
    }

    public static void SetCameraState(PageLayout value)
    {
        cameraState = value;
    }

    public static CanvasController GetToolbar()
    {
        return toolbar;
    }

    public static void SetToolbar(CanvasController value)
    {
        toolbar = value;
    }

    /// <summary>
    /// Needs SetToolbar to have been called first; with no toolbar stored, GetToolbar returns null
    /// and this call throws.
    /// </summary>
    public static void RefreshToolbar()
    {
        GetToolbar().RefreshView();
    }

    /// <summary>
    /// Gives item a label, in lower case, that no part or linked copy already uses. A label already
    /// of the form base, '[', copy suffix and a number is first cut back to its base, so copying a
    /// copy numbers it from the base again instead of stacking suffixes. Labels of Parts and
    /// LinkedCopies2 are compared case-insensitively by lowering both sides. If item is already in
    /// Parts, its own label is in that list and it gets a suffix too.
    /// </summary>
    public static void EnsureUniqueName(ClonedObject item)
    {
        string copyText = ResourceStrings.CopySuffix().ToLower();
        string text = item.GetLabel().ToLower();
        // Exactly one '[' must be present; a label with none or with several keeps its whole
        // lowered text as the base.
        string[] array = item.GetLabel().Split('[');
        if (array.Length == 2 && array[1].Contains(copyText))
        {
            // Strips the delimiter strings and the copy suffix from the bracketed part; only a
            // plain integer left over shows it was a numbered copy label.
            string s = array[1].Replace(StringTable.GetString(-1394820649), string.Empty).Replace(StringTable.GetString(-1394825497), string.Empty).Replace(copyText, string.Empty);
            if (int.TryParse(s, out int _))
            {
                text = array[0].Trim();
            }
        }
        // The result is lowered even when no clash is found, so a unique label still loses its
        // capitals.
        List<string> list = new List<string>();
        list.AddRange(Parts.Select(o => o.GetLabel().ToLower()));
        list.AddRange(LinkedCopies2.Select(o => o.GetLabel().ToLower()));
        if (!list.Contains(text))
        {
            item.SetLabel(text);
            return;
        }
        // Numbering starts at 1 and rises until free: if the base with numbers 1 and 2 already
        // exists, the loop stops at 3.
        int num = 1;
        string text3 = text + StringTable.GetString(-1394825489) + copyText + StringTable.GetString(-1394820649) + num.ToString() + StringTable.GetString(-1394825497);
        while (list.Contains(text3.ToLower()))
        {
            num++;
            text3 = text + StringTable.GetString(-1394825489) + copyText + StringTable.GetString(-1394820649) + num.ToString() + StringTable.GetString(-1394825497);
        }
        item.SetLabel(text3);
    }

    /// <summary>
    /// Null or empty keys are ignored. A removed model has its materials reset; when the key is
    /// missing nothing is touched.
    /// </summary>
    public static void RemoveCachedModel(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        if (CachedModels.ContainsKey(text))
        {
            CachedModels.TryRemove(text, out ClonedObject model);
            if (model != null)
            {
                model.ResetAllMaterials();
            }
        }
    }

    /// <summary>
    /// Returns visible parts in the Normal, Selected or Highlighted state, sorted by label, that
    /// overlap the machine build area. A part with no overlap is dropped. A part that overlaps but
    /// sticks out past any X or Y edge is kept only when SliceClipping is nonzero. A part wholly
    /// inside is always kept. Example: with a build area from -60 to 60 in X, a part spanning 50 to
    /// 70 is kept only with clipping on, and one spanning 70 to 90 never is. RecomputeSlices passes
    /// this list to the layer builder.
    /// </summary>
    public static List<StlModel> GetVisibleItems()
    {
        List<StlModel> list = new List<StlModel>();
        BoundingBox2 buildArea = GetMachine().GetBuildArea();
        foreach (StlModel part in Parts.Where(o => o.IsVisible()).Where(o => o.GetState() == PartState.Normal || o.GetState() == PartState.Selected || o.GetState() == PartState.Highlighted).OrderBy(o => o.GetLabel()))
        {
            BoundingBox2 b = part.GetBounds();
            // The overlap test uses the part's base bounds, while the edge test below uses its
            // full bounds, so the two can disagree for parts whose base is smaller than their full
            // extent.
            if (buildArea.Intersects(part.GetBaseBounds()))
            {
                if (b.GetMin().X < buildArea.GetMin().X || b.GetMax().X > buildArea.GetMax().X || b.GetMin().Y < buildArea.GetMin().Y || b.GetMax().Y > buildArea.GetMax().Y)
                {
                    if (GetSettings().SliceClipping != 0)
                    {
                        list.Add(part);
                    }
                    continue;
                }
                list.Add(part);
            }
        }
        return list;
    }

    /// <summary>
    /// Same filter as GetVisibleItems for linked copies, except there is no state check and one
    /// bounding box serves both the overlap and the edge test.
    /// </summary>
    public static List<FLinkedCopy> GetVisibleLinkedCopies()
    {
        List<FLinkedCopy> list = new List<FLinkedCopy>();
        BoundingBox2 buildArea = GetMachine().GetBuildArea();
        foreach (FLinkedCopy flinkedCopy in LinkedCopies2.Where(o => o.IsVisible()).OrderBy(o => o.GetLabel()))
        {
            BoundingBox2 b = flinkedCopy.GetBoundingBox();
            if (buildArea.Intersects(b))
            {
                if (b.GetMin().X < buildArea.GetMin().X || b.GetMax().X > buildArea.GetMax().X || b.GetMin().Y < buildArea.GetMin().Y || b.GetMax().Y > buildArea.GetMax().Y)
                {
                    if (GetSettings().SliceClipping != 0)
                    {
                        list.Add(flinkedCopy);
                    }
                    continue;
                }
                list.Add(flinkedCopy);
            }
        }
        return list;
    }

    /// <summary>
    /// Mirrors GetPartsForDisplay: with zero or one visible part that count is returned; with two
    /// or more, the count of selected parts, which can be 0.
    /// </summary>
    public static int CountPartsForDisplay()
    {
        int num = CountVisibleParts();
        if (num == 0)
        {
            return 0;
        }
        if (num == 1)
        {
            return 1;
        }
        return CountSelectedParts();
    }

    /// <summary>
    /// With one visible part or none, the visible list itself is returned, so a single part shows
    /// without being selected; otherwise only the selection is returned.
    /// </summary>
    public static List<StlModel> GetPartsForDisplay()
    {
        if (CountVisibleParts() <= 1)
        {
            return GetVisibleParts();
        }
        return GetSelectedParts();
    }

    /// <summary>
    /// Looks up the machine by id and falls back to the first configured machine when the id is not
    /// found. RecomputeSlices runs before the build-plate scene releases its resources. When the
    /// canvas is already initialized, its flag is reset and a SettingsLoadedMessage is published so
    /// listeners rebuild for the new machine.
    /// </summary>
    public static void SelectMachine(Guid machineId)
    {
        SetMachine(GetSettings().Machines2.Where(o => o.Id.Equals(machineId)).FirstOrDefault());
        if (GetMachine() == null)
        {
            SetMachine(GetSettings().Machines2.FirstOrDefault());
        }
        RecomputeSlices();
        BuildPlateScene.ReleaseResources();
        if (GetSettings().DrawOutsideBuildTableWarning)
        {
            // Reads GetMachine directly, so it needs the fallback above to have produced a
            // machine, which takes at least one entry in Machines2.
            BuildPlateBounds = new Plane(GetMachine().GetBuildPlatePoint(), 1f);
        }
        if (AppHost.GetStorage().Canvas.IsInitialized())
        {
            AppHost.GetStorage().Canvas.SetInitialized(false);
            MessageBus.GetInstance().Publish<SettingsLoadedMessage>(new SettingsLoadedMessage());
        }
    }

    /// <summary>
    /// Unlike SelectMachine there is no fallback: an unknown id leaves the print profile null, and
    /// RecomputeSlices then returns without doing anything. With UseMaterialColors on, the first
    /// item of each part takes the profile's preview color, so each part needs at least one item.
    /// The labelsReady flag is cleared so the build-plate scene rebuilds its labels.
    /// </summary>
    public static void SelectPrintProfile(Guid profileId)
    {
        SetPrintProfile(GetMachine().printprofiles.Where(o => o.PId.Equals(profileId)).FirstOrDefault());
        RecomputeSlices();
        BuildPlateScene.labelsReady = false;
        if (GetSettings().UseMaterialColors && GetPrintProfile() != null)
        {
            foreach (StlModel part in Parts)
            {
                part.GetItems().First().SetColor(GetPrintProfile().GetPreviewColor());
            }
        }
        if (AppHost.GetStorage().Canvas.IsInitialized())
        {
            MessageBus.GetInstance().Publish<PrintProfileChangedMessage>(new PrintProfileChangedMessage());
        }
    }

    /// <summary>
    /// The printers host may be a SupportPanel, a SupportProfilePanel or neither; each match is
    /// refreshed in its own way, and a null host ends the call early.
    /// </summary>
    public static void NotifyEditorSupportChanged()
    {
        if (AppHost.GetPrinters() == null)
        {
            return;
        }
        if (AppHost.GetPrinters() is SupportPanel panel)
        {
            panel.RefreshPanel();
        }
        if (AppHost.GetPrinters() is SupportProfilePanel profilePanel)
        {
            profilePanel.ApplyProfile(currentSupportProfile);
        }
    }

    /// <summary>
    /// Builds the transform batch for all Parts (null argument) and every linked copy and runs it
    /// on the scene in one call.
    /// </summary>
    public static void RebuildScene()
    {
        ActionBatch batch = BuildItemSetFor(null);
        Scene.ExecuteCommand(batch, false);
    }

    /// <summary>
    /// Collects one action per mesh whose transform is neither Identity nor Empty, for the given
    /// parts or all Parts when null, plus one per linked copy with a pending transform. Linked
    /// copies are always included whatever the parts argument is. Each part action carries two
    /// flags derived from the transform's 3x3 block. Attachment actions inherit those flags unless
    /// their transform differs from the last part transform seen.
    /// </summary>
    public static ActionBatch BuildItemSetFor(List<StlModel> parts)
    {
        ActionBatch result = new ActionBatch();
        List<StlModel> list = Parts;
        if (parts != null)
        {
            list = parts;
        }
        // Declared outside the part loop, so it is never cleared between parts; an attachment of a
        // part whose own meshes all had identity transforms is compared with an earlier part's
        // transform.
        Matrix4? lastTransform = null;
        foreach (StlModel part in list)
        {
            // Set per part and never reset between meshes of the same part, so once true they stay
            // true for that part's later meshes and attachments unless the attachment check below
            // clears them.
            bool isIdentity = false;
            bool isFlatRotation = false;
            foreach (Mesh2 mesh in part.GetItems())
            {
                Matrix4 transform = mesh.GetTransform();
                if (transform != Matrix4.Identity && transform != Matrix4.Empty)
                {
                    // True when the 3x3 block is exactly the identity, so only translation can
                    // differ. Example: a matrix with M11=M22=M33=1 and zero off-diagonals that
                    // moves by 10 in X sets both flags.
                    if (transform.GetM12() == 0f && transform.GetM21() == 0f && transform.GetM31() == 0f && transform.GetM13() == 0f && transform.GetM23() == 0f && transform.GetM32() == 0f && transform.GetM11() == 1f && transform.GetM22() == 1f && transform.GetM33() == 1f)
                    {
                        isIdentity = true;
                        isFlatRotation = true;
                    }
                    // True for a turn about Z alone: M33 is 1, the Z row and column are zero, and
                    // M11, M12, M21 and M22 are all nonzero. An exact quarter turn has M11=0 and
                    // fails this test.
                    if (transform.GetM11() != 0f && transform.GetM21() != 0f && transform.GetM12() != 0f && transform.GetM22() != 0f && transform.GetM13() == 0f && transform.GetM23() == 0f && transform.GetM33() == 1f && transform.GetM31() == 0f && transform.GetM32() == 0f)
                    {
                        isFlatRotation = true;
                    }
                    lastTransform = transform;
                    result.Add(new CopyTransformAction(transform, mesh, part, isIdentity, isFlatRotation));
                }
            }
            foreach (AttachableBase attachment in part.GetAttachments())
            {
                foreach (Mesh2 mesh in attachment.GetItems())
                {
                    Matrix4 transform = mesh.GetTransform();
                    if (transform != Matrix4.Identity && transform != Matrix4.Empty)
                    {
                        // An attachment keeps the part's flags only when its transform equals the
                        // last part transform; any other transform clears both flags for it and
                        // for later attachments of this part.
                        if ((isIdentity || isFlatRotation) && lastTransform.HasValue && transform != lastTransform.Value)
                        {
                            isIdentity = false;
                            isFlatRotation = false;
                        }
                        result.Add(new CopyTransformAction(transform, mesh, attachment, isIdentity, isFlatRotation));
                    }
                }
            }
        }
        foreach (FLinkedCopy flinkedCopy in LinkedCopies2)
        {
            // The returned transform is used once here; only those that are neither Identity nor
            // Empty become a LinkedCopyCommand.
            Matrix4 transform = flinkedCopy.TakePendingTransform();
            if (transform != Matrix4.Identity && transform != Matrix4.Empty)
            {
                LinkedCopyCommand item = new LinkedCopyCommand(transform, flinkedCopy);
                result.Add(item);
            }
        }
        return result;
    }

    /// <summary>
    /// Saves both materials and then clears them to Empty. A second call before RestoreMaterials
    /// overwrites the saved pair with the Empty values, and the earlier materials are lost.
    /// </summary>
    public static void SaveMaterials()
    {
        savedDefaultMaterial = DefaultMaterial;
        savedSecondaryMaterial = SecondaryMaterial;
        DefaultMaterial = Matrix4.Empty;
        SecondaryMaterial = Matrix4.Empty;
    }

    /// <summary>
    /// Puts back whatever SaveMaterials last stored; the saved fields are left as they are, so
    /// calling this twice is harmless.
    /// </summary>
    public static void RestoreMaterials()
    {
        DefaultMaterial = savedDefaultMaterial;
        SecondaryMaterial = savedSecondaryMaterial;
    }

    /// <summary>
    /// Switches the active tool stage. Asking for the stage that is already active turns it off,
    /// since kind becomes None. Picks and selected triangles are cleared first. Leaving Split or
    /// Merge with undo set rolls back every scene command. Repair, Simplify, Smooth and Orient
    /// deactivate their tool on any change; support tools deactivate only when going to None. Three
    /// toolbar groups are then unchecked. None restores the UI through ApplyStageState(true) and
    /// PopScene. Any other kind disables the UI, shows a hint and, for Split or Merge, pushes the
    /// scene so a later None can pop it.
    /// </summary>
    public static void ChangePrintStage(ToolKind kind, bool undo)
    {
        AppHost.GetStorage().Canvas.ClearPicks();
        AppHost.GetStorage().Canvas.SelectedTriangles.Clear();
        if (kind == PrintStageCurrent)
        {
            kind = ToolKind.None;
        }
        // Tested before PrintStageCurrent is overwritten, so it reacts to the stage being left,
        // not the one being entered.
        if ((PrintStageCurrent == ToolKind.Split || PrintStageCurrent == ToolKind.Merge) && undo)
        {
            Scene.UndoAll();
        }
        if (PrintStageCurrent != ToolKind.None)
        {
            if (PrintStageCurrent == ToolKind.Repair || PrintStageCurrent == ToolKind.Simplify || PrintStageCurrent == ToolKind.Smooth || PrintStageCurrent == ToolKind.Orient)
            {
                AppHost.GetStorage().DeactivateTool();
            }
            if (kind == ToolKind.None)
            {
                if (PrintStageCurrent == ToolKind.SupportPaint || PrintStageCurrent == ToolKind.SupportErase || PrintStageCurrent == ToolKind.SupportEdit || PrintStageCurrent == ToolKind.SupportRemove || PrintStageCurrent == ToolKind.SupportManual || PrintStageCurrent == ToolKind.SupportAuto || PrintStageCurrent == ToolKind.SupportIslands || PrintStageCurrent == ToolKind.SupportRaft || PrintStageCurrent == ToolKind.SupportTips)
                {
                    AppHost.GetStorage().DeactivateTool();
                }
            }
        }
        PrintStageCurrent = kind;
        foreach (CommandBase item in ToolBarRegistry.EditToolBarGroup.GetCommands())
        {
            item.SetChecked(false);
        }
        foreach (CommandBase item in ToolBarRegistry.SelectionToolBarGroup.GetCommands())
        {
            item.SetChecked(false);
        }
        foreach (CommandBase item in ToolBarRegistry.ModelToolBarGroup.GetCommands())
        {
            item.SetChecked(false);
        }
        if (kind == ToolKind.None)
        {
            // Parts hidden while a tool was working come back visible, and the selection list is
            // emptied so they are not shown again next time.
            if (SelectedParts.Count > 0)
            {
                foreach (StlModel part in SelectedParts)
                {
                    part.SetVisible(true);
                }
                SelectedParts.Clear();
            }
            ApplyStageState(true);
            // Only pops when a scene was pushed, which here happens on entering Split or Merge.
            if (savedScene != null)
            {
                PopScene();
            }
            AppHost.GetStorage().Canvas.ClearHint();
        }
        else
        {
            ApplyStageState(false);
            if (DefaultViewStyle == ViewStyle.Layers)
            {
            }
            if (kind == ToolKind.SupportPaint || kind == ToolKind.SupportErase || kind == ToolKind.SupportEdit || kind == ToolKind.SupportRemove || kind == ToolKind.SupportManual || kind == ToolKind.SupportAuto || kind == ToolKind.SupportIslands || kind == ToolKind.SupportRaft || kind == ToolKind.SupportTips)
            {
                // A new SupportPanel bound to the object settings editor replaces the active tool
                // only when the current active tool is a SupportPanel.
                if (AppHost.GetStorage().IsActiveTool<SupportPanel>())
                {
                    ISettingsEditor editor = AppHost.Host.GetObjectSettings();
                    SupportPanel panel = new SupportPanel(editor);
                    AppHost.GetStorage().ActivateTool(panel, editor);
                }
            }
            string hint = string.Empty;
            if (kind == ToolKind.SupportAuto)
            {
                hint = ResourceStrings.SupportAutoHint();
            }
            else if (kind == ToolKind.SupportIslands)
            {
                hint = ResourceStrings.SupportIslandsHint();
            }
            else if (kind == ToolKind.SupportRemove)
            {
                hint = ResourceStrings.SupportRemoveHint();
            }
            else if (kind == ToolKind.LayFlat)
            {
                hint = ResourceStrings.LayFlatHint();
            }
            else if (kind == ToolKind.SupportManual)
            {
                hint = ResourceStrings.SupportManualHint();
            }
            else if (kind == ToolKind.Move)
            {
                hint = ResourceStrings.MoveHint();
            }
            else if (kind == ToolKind.Rotate)
            {
                hint = ResourceStrings.RotateHint();
            }
            else if (kind == ToolKind.Scale)
            {
                hint = ResourceStrings.ScaleHint();
            }
            else if (kind == ToolKind.Mirror)
            {
                // Mirror, Hollow, Cut, Repair and Simplify also enable and check their own command
                // right after the group-wide uncheck above, so the button shows the stage that was
                // picked.
                hint = ResourceStrings.MirrorHint();
                ToolBarRegistry.MirrorCommand.SetEnabled(true);
                ToolBarRegistry.MirrorCommand.SetChecked(true);
            }
            else if (kind == ToolKind.Arrange)
            {
                hint = ResourceStrings.ArrangeHint();
            }
            else if (kind == ToolKind.Duplicate)
            {
                hint = ResourceStrings.DuplicateHint();
            }
            else if (kind == ToolKind.Measure)
            {
                hint = ResourceStrings.MeasureHint();
            }
            else if (kind == ToolKind.SupportEdit)
            {
                hint = ResourceStrings.SupportEditHint();
            }
            else if (kind == ToolKind.SupportTips)
            {
                hint = ResourceStrings.SupportTipsHint();
            }
            else if (kind == ToolKind.SupportRaft)
            {
                hint = ResourceStrings.SupportRaftHint();
            }
            else if (kind == ToolKind.Hollow)
            {
                hint = ResourceStrings.HollowHint();
                ToolBarRegistry.HollowCommand.SetEnabled(true);
                ToolBarRegistry.HollowCommand.SetChecked(true);
            }
            else if (kind == ToolKind.Drill)
            {
                hint = ResourceStrings.DrillHint();
            }
            else if (kind == ToolKind.Cut)
            {
                hint = ResourceStrings.CutHint();
                ToolBarRegistry.PlaneCutCommand.SetEnabled(true);
                ToolBarRegistry.PlaneCutCommand.SetChecked(true);
            }
            else if (kind == ToolKind.Label)
            {
                hint = ResourceStrings.LabelHint();
            }
            else if (kind == ToolKind.SupportPaint)
            {
                hint = ResourceStrings.SupportPaintHint();
            }
            else if (kind == ToolKind.SupportErase)
            {
                hint = ResourceStrings.SupportPaintHint();
            }
            else if (kind == ToolKind.Repair)
            {
                hint = ResourceStrings.RepairHint();
                ToolBarRegistry.MeshRepairCommand.SetEnabled(true);
                ToolBarRegistry.MeshRepairCommand.SetChecked(true);
            }
            else if (kind == ToolKind.Simplify)
            {
                hint = ResourceStrings.SimplifyHint();
                ToolBarRegistry.ReduceCommand.SetEnabled(true);
                ToolBarRegistry.ReduceCommand.SetChecked(true);
            }
            else if (kind == ToolKind.Smooth)
            {
                hint = ResourceStrings.SmoothHint();
            }
            else if (kind == ToolKind.Orient)
            {
                hint = ResourceStrings.OrientHint();
            }
            else if (kind == ToolKind.Split)
            {
                PushScene();
                hint = ResourceStrings.SplitHint();
            }
            else if (kind == ToolKind.Merge)
            {
                PushScene();
                hint = ResourceStrings.MergeHint();
            }
            if (!string.IsNullOrEmpty(hint))
            {
                AppHost.GetStorage().Canvas.ShowHint(hint);
            }
        }
        // Runs for every kind, None included: listeners get an ItemChangedArgs and the canvas is
        // marked initialized.
        MessageBus.GetInstance().Publish<ItemChangedArgs>(new ItemChangedArgs());
        AppHost.GetStorage().Canvas.SetInitialized(true);
    }

    /// <summary>
    /// Turns the journal output, profiles, optional display and every toolbar group on or off
    /// together, so that a modal tool stage cannot be left by other commands. The display may be
    /// absent and is skipped then.
    /// </summary>
    public static void ApplyStageState(bool enabled)
    {
        if (enabled)
        {
            AppHost.GetJournal().EnableOutput();
            AppHost.GetProfiles().Enable();
            AppHost.GetDisplay()?.Enable();
        }
        else
        {
            AppHost.GetJournal().DisableOutput();
            AppHost.GetProfiles().Disable();
            AppHost.GetDisplay()?.Disable();
        }
        foreach (CommandBase item in ToolBarRegistry.CoreToolBarGroup.GetCommands())
        {
            item.SetEnabled(enabled);
        }
        // Comes after the core group loop, so the configuration panel command stays enabled even
        // while a stage disables everything else.
        ToolBarRegistry.ConfigurationPanelCommand.SetEnabled(true);
        foreach (CommandBase item in ToolBarRegistry.ViewToolBarGroup.GetCommands())
        {
            item.SetEnabled(enabled);
        }
        // Called between the group loops so undo and redo availability is refreshed from scene
        // history rather than left at the plain enabled value.
        Scene.UpdateHistoryState();
        foreach (CommandBase item in ToolBarRegistry.ModelToolBarGroup.GetCommands())
        {
            item.SetEnabled(enabled);
        }
        foreach (CommandBase item in ToolBarRegistry.EditToolBarGroup.GetCommands())
        {
            item.SetEnabled(enabled);
        }
        foreach (CommandBase item in ToolBarRegistry.DebugToolBarGroup.GetCommands())
        {
            item.SetEnabled(enabled);
        }
        foreach (CommandBase item in ToolBarRegistry.SelectionToolBarGroup.GetCommands())
        {
            item.SetEnabled(enabled);
        }
        foreach (CommandBase item in ToolBarRegistry.SupportToolBarGroup.GetCommands())
        {
            item.SetEnabled(enabled);
        }
        foreach (CommandBase item in ToolBarRegistry.ExtraToolBarGroup.GetCommands())
        {
            item.SetEnabled(enabled);
        }
    }

    /// <summary>
    /// Refreshes every part and redraws every linked copy, whether or not they are visible.
    /// </summary>
    public static void ResetParts()
    {
        foreach (StlModel part in Parts)
        {
            part.RefreshAll();
            // The part's islands, cups and Z minima overlay, when shown (SupportOverlay).
            part.OverhangOverlay?.Draw(part);
        }
        foreach (FLinkedCopy flinkedCopy in LinkedCopies2)
        {
            flinkedCopy.Draw();
        }
    }

    /// <summary>
    /// Disposes meshes of visible parts only; hidden parts keep theirs.
    /// </summary>
    public static void DisposeFilteredParts()
    {
        foreach (StlModel part in Parts.Where(o => o.IsVisible()))
        {
            part.DisposeMesh();
        }
    }

    /// <summary>
    /// Refreshes each mesh of visible parts; hidden parts are skipped.
    /// </summary>
    public static void ResetPartStates()
    {
        foreach (StlModel part in Parts)
        {
            if (part.IsVisible())
            {
                foreach (Mesh2 mesh in part.GetItems())
                {
                    mesh.Refresh();
                }
            }
        }
    }

    /// <summary>
    /// Runs UpdateAll on every part and redraws every linked copy's outline, with no visibility
    /// check.
    /// </summary>
    public static void ResetAllParts()
    {
        foreach (StlModel part in Parts)
        {
            part.UpdateAll();
        }
        foreach (FLinkedCopy flinkedCopy in LinkedCopies2)
        {
            flinkedCopy.DrawOutline();
        }
    }

    /// <summary>
    /// Reinitializes every support annotation in list order.
    /// </summary>
    public static void ResetSupports()
    {
        foreach (Annotation support in Supports)
        {
            support.Initialize();
        }
    }

    public static void ResetPartsColor()
    {
        foreach (StlModel part in Parts)
        {
            part.PrepareAll();
        }
    }

    public static bool GetIsSlicing()
    {
        return isSlicing;
    }

    public static void SetIsSlicing(bool value)
    {
        isSlicing = value;
    }

    public static bool GetIsBusy()
    {
        return isBusy;
    }

    public static void SetIsBusy(bool value)
    {
        isBusy = value;
    }

    public static bool GetIsPreviewing()
    {
        return isPreviewing;
    }

    public static void SetIsPreviewing(bool value)
    {
        isPreviewing = value;
    }

    public static float GetPreviewHeight()
    {
        return previewHeight;
    }

    public static void SetPreviewHeight(float value)
    {
        previewHeight = value;
    }

    public static bool GetIsLocked()
    {
        return isLocked;
    }

    public static void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    public static bool GetIsSelecting()
    {
        return isSelecting;
    }

    public static void SetIsSelecting(bool value)
    {
        isSelecting = value;
    }

    public static bool GetIsMoving()
    {
        return isMoving;
    }

    public static void SetIsMoving(bool value)
    {
        isMoving = value;
    }

    public static bool GetIsRendering()
    {
        return isRendering;
    }

    public static void SetIsRendering(bool value)
    {
        isRendering = value;
    }

    public static Vector33 GetCursorPosition()
    {
        return cursorPosition;
    }

    public static void SetCursorPosition(Vector33 value)
    {
        cursorPosition = value;
    }

    /// <summary>
    /// Derives the drag size from the cursor minus the origin; the rounded copy is kept next to it.
    /// Example: cursor (12.34, 5, 0) minus origin (2, 1, 0) gives (10.34, 4, 0) before rounding.
    /// </summary>
    public static void UpdateSizeDelta()
    {
        sizeDelta = GetCursorPosition() - originOffset;
        sizeRounded = sizeDelta.Round();
    }

    /// <summary>
    /// Returns the factor that turns one of the given unit into millimetres, and 1 for any unit not
    /// listed. Example: 2 inches times 25.4 gives 50.8.
    /// </summary>
    public static float GetUnitScale(FUnit unit)
    {
        switch (unit)
        {
            case FUnit.Millimeters:
                return 1f;
            case FUnit.Micrometers:
                return 0.001f;
            case FUnit.Nanometers:
                return 1e-06f;
            case FUnit.Meters:
                return 1000f;
            case FUnit.Centimeters:
                return 10f;
            case FUnit.Inches:
                return 25.4f;
            case FUnit.Micro_inches:
                return 2.54e-05f;
            case FUnit.Feet:
                return 304.8f;
            case FUnit.Yards:
                return 914.4f;
            default:
                return 1f;
        }
    }

    /// <summary>
    /// Appends thirteen cultures and then sorts by DisplayName; calling it twice adds duplicates,
    /// since the list is never cleared here.
    /// </summary>
    public static void LoadCultures()
    {
        Cultures.Add(new CultureInfo(StringTable.GetString(-1394825514)));
        Cultures.Add(new CultureInfo(StringTable.GetString(-1394819962)));
        Cultures.Add(new CultureInfo(StringTable.GetString(-1394825510)));
        Cultures.Add(new CultureInfo(StringTable.GetString(-1394825522)));
        Cultures.Add(new CultureInfo(StringTable.GetString(-1394825550)));
        Cultures.Add(new CultureInfo(StringTable.GetString(-1394825562)));
        Cultures.Add(new CultureInfo(StringTable.GetString(-1394825558)));
        Cultures.Add(new CultureInfo(StringTable.GetString(-1394825570)));
        Cultures.Add(new CultureInfo(StringTable.GetString(-1394825598)));
        Cultures.Add(new CultureInfo(StringTable.GetString(-1394825610)));
        Cultures.Add(new CultureInfo(StringTable.GetString(-1394825606)));
        Cultures.Add(new CultureInfo(StringTable.GetString(-1394825618)));
        Cultures.Add(new CultureInfo(StringTable.GetString(-1394825646)));
        Cultures = Cultures.OrderBy(o => o.DisplayName).ToList();
    }

    /// <summary>
    /// Returns zeros without touching the stored totals when no print profile is set. Otherwise
    /// volume and area add up over visible parts in the Normal, Selected or Highlighted state. Each
    /// part counts once plus once for each visible linked copy that refers to its id. Example: a
    /// part whose SumWeights is 500 with two visible copies adds 1500. The stored totals are then
    /// updated and the journal receives the formatted text.
    /// </summary>
    public static Tuple<float, float, float, float> ComputeTotals()
    {
        if (GetPrintProfile() == null)
        {
            return new Tuple<float, float, float, float>(0f, 0f, 0f, 0f);
        }
        float volume = 0f;
        float area = 0f;
        foreach (StlModel part in Parts.Where(o => o.IsVisible() && (o.GetState() == PartState.Highlighted || o.GetState() == PartState.Selected || o.GetState() == PartState.Normal)))
        {
            int count = 1 + LinkedCopies2.Count(o => o.GetObjectId().Equals(part.GetId()) && o.IsVisible());
            volume += count * part.SumWeights();
            area += count * part.GetSurfaceArea();
        }
        // True when any part, visible or not, reports IsCounted; the journal gets it with both
        // outputs.
        bool hasCounted = Parts.Count(o => o.IsCounted()) > 0;
        SetTotalVolume(volume);
        SetTotalArea(area);
        // Stored cost is Density times volume over 1000, and stored weight is Cost times volume
        // over one million. Example: volume 1500 with Density 1.2 gives 1.8.
        SetTotalCost(GetPrintProfile().Density * (volume / 1000f));
        SetTotalWeight(GetPrintProfile().Cost * volume / 1e+06f);
        // This text is built from GetTotalWeight and the profile currency, and the next one from
        // GetTotalCost.
        string costText = ResourceStrings.EstimatedCostText() + StringTable.GetString(-1394820649) + GetTotalWeight().ToString(StringTable.GetString(-1394825658)) + StringTable.GetString(-1394825489) + GetPrintProfile().CostCurrency + StringTable.GetString(-1394825497) + Environment.NewLine;
        string amountText = GetTotalCost().ToString(StringTable.GetString(-1394825651)) + StringTable.GetString(-1394825676);
        AppHost.GetJournal().ShowTotals(volume, area, hasCounted, amountText);
        AppHost.GetJournal().ShowCost(costText, hasCounted);
        return new Tuple<float, float, float, float>(volume, area, GetTotalCost(), GetTotalWeight());
    }

    public static float GetTotalVolume()
    {
        return totalVolume;
    }

    public static void SetTotalVolume(float value)
    {
        totalVolume = value;
    }

    public static float GetTotalArea()
    {
        return totalArea;
    }

    public static void SetTotalArea(float value)
    {
        totalArea = value;
    }

    public static float GetTotalCost()
    {
        return totalCost;
    }

    public static void SetTotalCost(float value)
    {
        totalCost = value;
    }

    public static float GetTotalWeight()
    {
        return totalWeight;
    }

    public static void SetTotalWeight(float value)
    {
        totalWeight = value;
    }

    /// <summary>
    /// Joins the bounds of all visible parts. If no part moved the sentinels away from
    /// float.MaxValue and float.MinValue, a box of two Empty2 points is returned rather than an
    /// inverted one.
    /// </summary>
    public static BoundingBox2 ComputeBoundingBox()
    {
        Vector33 emptyMin = new Vector33(float.MaxValue);
        Vector33 emptyMax = new Vector33(float.MinValue);
        Vector33 min = new Vector33(float.MaxValue);
        Vector33 max = new Vector33(float.MinValue);
        foreach (StlModel part in GetVisibleParts())
        {
            max = Vector33.Max(part.GetBounds().GetMax(), max);
            min = Vector33.Min(part.GetBounds().GetMin(), min);
        }
        if (!min.Equals(emptyMin) && !max.Equals(emptyMax))
        {
            return new BoundingBox2(min, max);
        }
        return new BoundingBox2(Vector33.Empty2, Vector33.Empty2);
    }

    public static ISliceProcessor GetLayerBuilder()
    {
        return layerBuilder;
    }

    public static void SetLayerBuilder(ISliceProcessor value)
    {
        layerBuilder = value;
    }

    /// <summary>
    /// Does nothing unless both a machine and a print profile are set. It makes sure the layer
    /// builder type matches the profile's adaptive setting. It then clears and refills all five
    /// problem tallies from visible parts and linked copies, slices when needed, trims the name
    /// strings, and queues the log refresh.
    /// </summary>
    public static void RecomputeSlices()
    {
        if (GetMachine() == null || GetPrintProfile() == null)
        {
            return;
        }
        bool flag = false;
        // A new builder is created when none exists or when the existing type does not match the
        // adaptive setting; only a new adaptive builder sets the flag that forces slicing below.
        if (GetLayerBuilder() == null || (GetPrintProfile().AdaptiveLayerThickness && GetLayerBuilder() is LayerStackBuilder)
            || (!GetPrintProfile().AdaptiveLayerThickness && GetLayerBuilder() is AdaptiveLayerSlicer))
        {
            if (GetPrintProfile().AdaptiveLayerThickness)
            {
                SetLayerBuilder(new AdaptiveLayerSlicer());
                flag = true;
            }
            else
            {
                SetLayerBuilder(new LayerStackBuilder());
            }
        }
        float num = float.MinValue;
        // The platform is centred on the origin, so half sizes give the X and Y limits.
        float num2 = GetMachine().SizeX / 2f;
        float num3 = GetMachine().SizeY / 2f;
        float sizeZ = GetMachine().SizeZ;
        overhangPartCount = 0;
        overhangPartNames = string.Empty;
        outsidePartCount = 0;
        outsidePartNames = string.Empty;
        warningPartCount = 0;
        warningPartNames = string.Empty;
        supportPartCount = 0;
        supportPartNames = string.Empty;
        fragilePartCount = 0;
        fragilePartNames = string.Empty;
        if (Parts.Count == 0 && Supports.Count == 0)
        {
            num = GetMachine().SizeZ;
        }
        else
        {
            // With SectionDeadZone on, each edge moves inward by its dead zone. Example: SizeX 120
            // and DeadzoneXmin 5 put the lowest allowed X at -55 instead of -60.
            float num4 = GetMachine().SectionDeadZone ? GetMachine().DeadzoneXmin : 0f;
            float num5 = GetMachine().SectionDeadZone ? GetMachine().DeadzoneXmax : 0f;
            float num6 = GetMachine().SectionDeadZone ? GetMachine().DeadzoneYmin : 0f;
            float num7 = GetMachine().SectionDeadZone ? GetMachine().DeadzoneYmax : 0f;
            foreach (StlModel part in GetVisibleParts())
            {
                // Bounds are computed on demand for parts that do not have them yet, before they
                // are read below.
                if (part.GetBounds() == null)
                {
                    part.ComputeBounds();
                }
                Vector33 min = part.GetBounds().GetMin();
                Vector33 max = part.GetBounds().GetMax();
                if (max.Z > num)
                {
                    num = max.Z;
                }
                // A part is outside if any X or Y limit is crossed or its top is above the
                // machine's SizeZ.
                if (min.X < -num2 + num4 || max.X > num2 - num5 ||
                    min.Y < -num3 + num6 || max.Y > num3 - num7 || max.Z > sizeZ)
                {
                    outsidePartCount++;
                    outsidePartNames = outsidePartNames + part.GetLabel() + StringTable.GetString(-1394822389);
                }
                // The small tolerance keeps parts resting exactly on Z=0 out of the below-platform
                // list despite float rounding.
                if (min.Z < -0.0001f)
                {
                    overhangPartCount++;
                    overhangPartNames = overhangPartNames + part.GetLabel() + StringTable.GetString(-1394822389);
                }
                // Analysis counts are used only for parts in the Normal state whose analysis is
                // complete and not outdated, so selected or highlighted parts drop out of these
                // three lists.
                if (part.GetState() == PartState.Normal && part.Analysis != null && part.Analysis.IsComplete() && !part.Analysis.IsOutdated)
                {
                    int holesCount = part.Analysis.CountHoles();
                    if (holesCount > 0)
                    {
                        // Adds the number of holes, not the number of parts, so one part with
                        // three holes adds 3; islands are summed the same way.
                        warningPartCount += holesCount;
                        warningPartNames = warningPartNames + part.GetLabel() + StringTable.GetString(-1394825670) + holesCount.ToString() + StringTable.GetString(-1394820649) + ResourceStrings.HolesText() + StringTable.GetString(-1394822389);
                    }
                    int islandsCount = part.Analysis.CountSmallIslands();
                    if (islandsCount > 0)
                    {
                        supportPartCount += islandsCount;
                        supportPartNames = supportPartNames + part.GetLabel() + StringTable.GetString(-1394825670) + islandsCount.ToString() + StringTable.GetString(-1394820649) + ResourceStrings.SmallIslandsText() + StringTable.GetString(-1394822389);
                    }
                    if (part.Analysis.HasFragileParts())
                    {
                        fragilePartCount++;
                        fragilePartNames = fragilePartNames + part.GetLabel() + StringTable.GetString(-1394822389);
                    }
                }
            }
            foreach (FLinkedCopy flinkedCopy in LinkedCopies2.Where(o => o.IsVisible()))
            {
                BoundingBox2 bounds = flinkedCopy.GetBoundingBox();
                if (bounds != null)
                {
                    Vector33 min = bounds.GetMin();
                    Vector33 max = bounds.GetMax();
                    if (max.Z > num)
                    {
                        num = max.Z;
                    }
                    if (min.X < -num2 + num4 || max.X > num2 - num5 || min.Y < -num3 + num6 || max.Y > num3 - num7 || max.Z > sizeZ)
                    {
                        outsidePartCount++;
                        outsidePartNames = outsidePartNames + flinkedCopy.GetLabel() + StringTable.GetString(-1394822389);
                    }
                    if (min.Z < -0.0001f)
                    {
                        overhangPartCount++;
                        overhangPartNames = overhangPartNames + flinkedCopy.GetLabel() + StringTable.GetString(-1394822389);
                    }
                }
            }
            if (Supports.Count > 0)
            {
                num = Math.Max(Supports.Max(o => o.LayerCount) * GetPrintProfile().GetLayerThicknessMm(), num);
            }
        }
        if (num <= 0f)
        {
            num = GetMachine().SizeZ;
        }
        // Slices the filtered visible items only when the builder is active or a new adaptive
        // builder was made above.
        if (GetLayerBuilder().GetIsActive() || flag)
        {
            GetLayerBuilder().Slice(GetVisibleItems(), GetPrintProfile());
        }
        // Each name list loses its last two characters and is cut to 60 characters for display.
        overhangPartNames = TextUtils.Truncate(TextUtils.RemoveSuffix(overhangPartNames, 2), 60);
        outsidePartNames = TextUtils.Truncate(TextUtils.RemoveSuffix(outsidePartNames, 2), 60);
        supportPartNames = TextUtils.Truncate(TextUtils.RemoveSuffix(supportPartNames, 2), 60);
        warningPartNames = TextUtils.Truncate(TextUtils.RemoveSuffix(warningPartNames, 2), 60);
        fragilePartNames = TextUtils.Truncate(TextUtils.RemoveSuffix(fragilePartNames, 2), 60);
        // With no storage there is no UI, so both the journal refresh and the queued log update
        // are skipped.
        if (AppHost.GetStorage() != null)
        {
            AppHost.GetJournal()?.RefreshStatus();
            ItemCommands.QueueAction(RefreshStatusReport);
        }
    }

    /// <summary>
    /// Runs through ItemCommands.QueueAction after RecomputeSlices. The layer slider's page count
    /// is set from the builder. Each log group is deleted before it may be added again, so tallies
    /// that dropped to zero also clear their old entry. The below-platform and outside-platform
    /// entries also depend on their warning settings; holes, islands and fragile entries appear
    /// whenever their count is above zero.
    /// </summary>
    private static void RefreshStatusReport()
    {
        AppHost.GetStorage().Canvas.GetLayerSlider()?.SetPageCount(GetLayerBuilder().GetCount());
        AppHost.GetLogger().DeleteFor(ItemGroup.BelowPlatform);
        if (overhangPartCount > 0 && GetSettings().WarningPartBelowBuidPlatform)
        {
            AppHost.GetLogger().AddItem(ResourceStrings.PartsBelowPlatformText() + StringTable.GetString(-1394820640) + overhangPartNames + StringTable.GetString(-1394822918), MessageKind.Warning, ItemGroup.BelowPlatform);
        }
        AppHost.GetLogger().DeleteFor(ItemGroup.OutsidePlatform);
        if (outsidePartCount > 0 && GetSettings().WarningPartOutsideXYPlatform)
        {
            AppHost.GetLogger().AddItem(ResourceStrings.PartsOutsidePlatformText() + StringTable.GetString(-1394820640) + outsidePartNames + StringTable.GetString(-1394822918), MessageKind.Error, ItemGroup.OutsidePlatform);
        }
        AppHost.GetLogger().DeleteFor(ItemGroup.Holes);
        if (warningPartCount > 0)
        {
            AppHost.GetLogger().AddItem(warningPartCount.ToString() + StringTable.GetString(-1394820649) + ResourceStrings.HolesWarningText() + StringTable.GetString(-1394820640) + warningPartNames + StringTable.GetString(-1394822918), MessageKind.Error, ItemGroup.Holes);
        }
        AppHost.GetLogger().DeleteFor(ItemGroup.Islands);
        if (supportPartCount > 0)
        {
            AppHost.GetLogger().AddItem(supportPartCount.ToString() + StringTable.GetString(-1394820649) + ResourceStrings.IslandsWarningText() + StringTable.GetString(-1394820640) + supportPartNames + StringTable.GetString(-1394822918), MessageKind.Error, ItemGroup.Islands);
        }
        AppHost.GetLogger().DeleteFor(ItemGroup.Fragile);
        if (fragilePartCount > 0)
        {
            AppHost.GetLogger().AddItem(fragilePartCount.ToString() + StringTable.GetString(-1394820649) + ResourceStrings.FragilePartsText() + StringTable.GetString(-1394820640) + fragilePartNames + StringTable.GetString(-1394822918), MessageKind.Warning, ItemGroup.Fragile);
        }
    }

    /// <summary>
    /// The numeric version is the file version with a separator string removed, parsed as an
    /// integer. Any failure is swallowed, leaving Version at 0 and VersionText at whatever was set
    /// before the error.
    /// </summary>
    public static void ReadAppVersion()
    {
        try
        {
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            VersionText = versionInfo.FileVersion;
            Version = int.Parse(versionInfo.FileVersion.Replace(StringTable.GetString(-1394822569), string.Empty));
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Reports false until the machine list has loaded and is non-empty. A machine counts as
    /// outdated when the entry with its TypeId has a LastUpdate later than the machine's own
    /// LastUpdated. A null machine writes a debug line and returns false.
    /// </summary>
    public static bool IsMachineOutdated(Machine machine)
    {
        if (machine == null)
        {
            DrawHub.WriteDebug(StringTable.GetString(-1394825695));
            return false;
        }
        if (!isMachineListLoaded)
        {
            return false;
        }
        if (MachineList == null)
        {
            return false;
        }
        if (MachineList.Count == 0)
        {
            return false;
        }
        FMachineListDto entry = MachineList.FirstOrDefault(o => o.TypeId == machine.TypeId);
        if (entry != null && machine.LastUpdated < entry.LastUpdate)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same checks and matching as IsMachineOutdated, but returns a message with the update date,
    /// plus the server comment after a blank line when one exists, or an empty string when no newer
    /// entry is found.
    /// </summary>
    public static string GetMachineUpdateNote(Machine machine)
    {
        if (!isMachineListLoaded)
        {
            return string.Empty;
        }
        if (MachineList == null)
        {
            return string.Empty;
        }
        if (MachineList.Count == 0)
        {
            return string.Empty;
        }
        FMachineListDto entry = MachineList.FirstOrDefault(o => o.TypeId == machine.TypeId);
        if (entry != null)
        {
            if (machine.LastUpdated < entry.LastUpdate)
            {
                if (!string.IsNullOrEmpty(entry.LastUpdateComment))
                {
                    return ResourceStrings.MachineUpdatedText() + StringTable.GetString(-1394825670) + entry.LastUpdate.ToString() + Environment.NewLine + Environment.NewLine + entry.LastUpdateComment;
                }
                return ResourceStrings.MachineUpdatedText() + StringTable.GetString(-1394825670) + entry.LastUpdate.ToString();
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Blocks for one second and reads the version list synchronously, so it runs off the UI
    /// thread. The first line sets the latest version. Any later line containing the brand name
    /// replaces it after the brand and one other string are removed, so the last matching line
    /// wins. Only a strictly higher number marks an update. After reading, it starts the
    /// machine-list job and the version-info download. Any exception along the way, including a
    /// failed integer parse, sets isUpdateFailed and skips those later steps.
    /// </summary>
    public static void CheckForUpdates()
    {
        Thread.Sleep(1000);
        try
        {
            using (WebResponse response = WebRequest.Create(StringTable.GetString(-1394825713)).GetResponse())
            using (Stream responseStream = response.GetResponseStream())
            using (StreamReader streamReader = new StreamReader(responseStream))
            {
                int i = 0;
                string text;
                while ((text = streamReader.ReadLine()) != null)
                {
                    if (i == 0)
                    {
                        LatestVersionText = text.Trim();
                        LatestVersion = int.Parse(LatestVersionText.Replace(StringTable.GetString(-1394822569), string.Empty));
                    }
                    else if (text.ToLower().Contains(RenderDefaults.GetBrand().ToString().ToLower()))
                    {
                        LatestVersionText = text.ToLower().Replace(RenderDefaults.GetBrand().ToString().ToLower(), string.Empty).Replace(StringTable.GetString(-1394825269), string.Empty).Trim();
                        LatestVersion = int.Parse(LatestVersionText.Replace(StringTable.GetString(-1394822569), string.Empty));
                    }
                    i++;
                }
                if (LatestVersion > Version)
                {
                    isUpdateAvailable = true;
                }
            }
            // OnMachineListLoaded is handed to the job as its completion callback.
            PrintJob job = new PrintJob();
            job.Run(0, null, OnMachineListLoaded, false);
            DownloadVersionInfo();
        }
        catch (Exception)
        {
            isUpdateFailed = true;
        }
    }

    /// <summary>
    /// Called when the PrintJob finishes. On success data must be a List of FMachineListDto, and
    /// any configured machine older than its matching entry raises the machine-update flag.
    /// isMachineListLoaded is set even on failure, leaving MachineList null for the lookups to
    /// check. Exceptions in the scan are written to the console and rethrown.
    /// </summary>
    private static void OnMachineListLoaded(bool failed, object data, string message)
    {
        if (failed)
        {
            isUpdateFailed = true;
        }
        else
        {
            MachineList = (List<FMachineListDto>)data;
            try
            {
                foreach (Machine machine in GetSettings().Machines2)
                {
                    FMachineListDto entry = MachineList.FirstOrDefault(o => o.TypeId == machine.TypeId);
                    if (entry != null && machine.LastUpdated < entry.LastUpdate)
                    {
                        isMachineUpdateAvailable = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }
        isMachineListLoaded = true;
        // The note is queued only when storage exists, which needs the UI to be up.
        if (AppHost.GetStorage() != null)
        {
            ItemCommands.QueueAction(ShowMachineUpdateNote);
        }
    }

    /// <summary>
    /// Shows the new-version entry when an update is available, or always while a debugger is
    /// attached; shows the machine-update entry when any machine is behind. Each entry is skipped
    /// when there is no logger.
    /// </summary>
    private static void ShowMachineUpdateNote()
    {
        if (isUpdateAvailable || Debugger.IsAttached)
        {
            string message = ResourceStrings.NewVersionText() + StringTable.GetString(-1394820641) + LatestVersionText + StringTable.GetString(-1394820667) + VersionText + StringTable.GetString(-1394820685);
            ControllerBase logger = AppHost.GetLogger();
            if (logger != null)
            {
                logger.RenderImage(message, BitmapCache.GetCachedBitmap124(), true, OnLogLinkClicked);
            }
        }
        if (isMachineUpdateAvailable)
        {
            ControllerBase logger2 = AppHost.GetLogger();
            if (logger2 == null)
            {
                return;
            }
            logger2.RenderImage(ResourceStrings.MachineUpdateText(), BitmapCache.GetCachedBitmap124(), true, OnUpdateLinkClicked);
        }
    }

    /// <summary>
    /// Asks for confirmation with the version text before launching the download target; if
    /// launching throws, the user is shown the target text in a message instead.
    /// </summary>
    private static void OnLogLinkClicked(object sender, EventArgs e)
    {
        string message = ResourceStrings.NewVersionText() + StringTable.GetString(-1394820641) + LatestVersionText + StringTable.GetString(-1394820667) + VersionText + StringTable.GetString(-1394820685) + Environment.NewLine + Environment.NewLine + ResourceStrings.DownloadPromptText();
        if (AppHost.GetTheme().Validate(message, ResourceStrings.NewVersionText()))
        {
            try
            {
                ProcessLauncher.Launch(RenderDefaults.GetModelText(), null);
            }
            catch (Exception)
            {
                AppHost.GetTheme().ShowMessage(ResourceStrings.OpenLinkFailedText() + Environment.NewLine + StringTable.GetString(-1394822926) + RenderDefaults.GetModelText() + StringTable.GetString(-1394822918));
            }
        }
    }

    /// <summary>
    /// Opens the settings panel on a fixed page.
    /// </summary>
    private static void OnUpdateLinkClicked(object sender, EventArgs e)
    {
        ToolBarRegistry.ConfigurationPanelCommand.OpenSettingsPanel(StringTable.GetString(-1394820678), null);
    }

    /// <summary>
    /// Builds the URI from the service base, a fixed number, the brand and the current Version, and
    /// starts an asynchronous download that ends in OnVersionDownloaded. Errors while building or
    /// starting the request are swallowed.
    /// </summary>
    private static void DownloadVersionInfo()
    {
        using (WebClient webClient = new WebClient())
        {
            webClient.Encoding = Encoding.UTF8;
            webClient.DownloadDataCompleted += OnVersionDownloaded;
            try
            {
                int partNumber = 401;
                Uri uri = new Uri(serviceBaseUrl + StringTable.GetString(-1394825293) + partNumber.ToString() + StringTable.GetString(-1394825313) + RenderDefaults.GetBrand().ToString() + StringTable.GetString(-1394825332) + Version.ToString());
                webClient.DownloadDataAsync(uri);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Same pattern as DownloadVersionInfo with its own path and number; it is only reached from
    /// OnVersionDownloaded, and the result goes to OnMediaDownloaded.
    /// </summary>
    private static void DownloadMediaInfo()
    {
        using (WebClient webClient = new WebClient())
        {
            webClient.Encoding = Encoding.UTF8;
            webClient.DownloadDataCompleted += OnMediaDownloaded;
            try
            {
                int partNumber = 400;
                Uri uri = new Uri(serviceBaseUrl + StringTable.GetString(-1394825348) + partNumber.ToString() + StringTable.GetString(-1394825313) + RenderDefaults.GetBrand().ToString() + StringTable.GetString(-1394825332) + Version.ToString());
                webClient.DownloadDataAsync(uri);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// A failed download is ignored. The payload is decoded with the brand as key and read as an
    /// UpdateTimestamp. Media are fetched only if that timestamp is later than the one stored
    /// locally. Decode or parse errors end the chain without any report.
    /// </summary>
    private static void OnVersionDownloaded(object sender, DownloadDataCompletedEventArgs e)
    {
        if (e.Error != null)
        {
            return;
        }
        try
        {
            UpdateTimestamp timestamp = JsonSerializer.Deserialize<UpdateTimestamp>(PayloadCodec.Decode(e.Result, RenderDefaults.GetBrand()), JsonOptionsFactory.CreateOptions());
            if (IsExpiryPassed(timestamp.LastUpdatedUtc))
            {
                DownloadMediaInfo();
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Replaces the stored product media with the downloaded list. The timestamp file is written
    /// before the old media are deleted and the new ones saved, so an exception while saving still
    /// leaves the new timestamp in place, and the next check will not refetch until the server
    /// reports a newer date.
    /// </summary>
    private static void OnMediaDownloaded(object sender, DownloadDataCompletedEventArgs e)
    {
        if (e.Error != null)
        {
            return;
        }
        try
        {
            List<ProductMediaDto> list = JsonSerializer.Deserialize<List<ProductMediaDto>>(PayloadCodec.Decode(e.Result, RenderDefaults.GetBrand()), JsonOptionsFactory.CreateOptions());
            WriteExpiryFile();
            ProductMediaDto.DeleteAll();
            foreach (ProductMediaDto productMediaDto in list)
            {
                productMediaDto.Save();
            }
        }
        catch (Exception)
        {
        }
    }

    private static string GetExpiryFilePath()
    {
        return AppHost.BuildDataPath() + StringTable.GetString(-1394825383);
    }

    /// <summary>
    /// With no timestamp file, the reference is local now minus nine years, so any recent server
    /// date counts as newer. If the file exists but does not parse, TryParse sets the reference to
    /// DateTime.MinValue, so any server date counts as newer.
    /// </summary>
    private static bool IsExpiryPassed(DateTime updatedUtc)
    {
        DateTime now = DateTime.Now;
        DateTime t = now.AddYears(-9);
        if (File.Exists(GetExpiryFilePath()))
        {
            DateTime.TryParse(File.ReadAllText(GetExpiryFilePath()), out t);
        }
        return updatedUtc > t;
    }

    /// <summary>
    /// Stores the current UTC time using the current culture's default format, which is the form
    /// IsExpiryPassed parses back.
    /// </summary>
    private static void WriteExpiryFile()
    {
        string path = GetExpiryFilePath();
        DateTime utcNow = DateTime.UtcNow;
        string contents = utcNow.ToString();
        File.WriteAllText(path, contents);
    }

    /// <summary>
    /// False while no slice is active. In double-slider mode, true for points below the lower or
    /// above the upper height. In single mode, true for points above the one height.
    /// </summary>
    public static bool IsSliceAtHeight(Vector33 point)
    {
        if (!isSliceActive)
        {
            return false;
        }
        if (GetSettings().SliceTrackBarDouble)
        {
            return point.Z < sliceLowerBound || point.Z > sliceUpperBound;
        }
        return point.Z > sliceLowerBound;
    }

    /// <summary>
    /// Checks whether a height lies within a tenth of a layer of an active slice bound. Example:
    /// LayerThickness 50 gives a tolerance of 0.005, and with adjust set a positive height is first
    /// lowered by 0.025, half a layer. Each bound is tested only when its has-flag is set.
    /// </summary>
    public static bool IsNearSlice(float height, bool adjust)
    {
        if (!isSliceActive)
        {
            return false;
        }
        if (height > 0f && adjust)
        {
            height -= 0.5f * (GetPrintProfile().LayerThickness / 1000f);
        }
        float num = GetPrintProfile().LayerThickness / 10000f;
        if (hasLowerSlice && Math.Abs(height - sliceLowerBound) < num)
        {
            return true;
        }
        if (hasUpperSlice && Math.Abs(height - sliceUpperBound) < num)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rebuilds the slice state from layer indices. int.MinValue for lower and int.MaxValue for
    /// upper mean no bound, and an index with no slice is treated the same way. Everything is reset
    /// first, so a side left unset keeps index -1 and a zero plane. Clip distances are only
    /// switched off here when nothing became active; ShowSlicePlanes switches them on.
    /// </summary>
    public static void SetSliceRange(int lower, int upper)
    {
        isSliceActive = false;
        hasLowerSlice = false;
        hasUpperSlice = false;
        lowerSlicePlane = Plane.Zero;
        upperSlicePlane = Plane.Zero;
        lowerSliceIndex = -1;
        upperSliceIndex = -1;
        if (GetSettings().SliceTrackBarDouble)
        {
            if (lower != int.MinValue)
            {
                LayerSlice slice = GetLayerBuilder().GetItemAt(lower);
                if (slice != null)
                {
                    isSliceActive = true;
                    sliceLowerBound = slice.Height;
                    lowerSliceIndex = lower;
                    // In double mode the lower plane uses +Z with minus the height and the upper
                    // uses -Z with plus the height, so the two face opposite ways.
                    lowerSlicePlane = new Plane(0f, 0f, 1f, -sliceLowerBound);
                    hasLowerSlice = true;
                }
            }
            if (upper != int.MaxValue)
            {
                LayerSlice slice = GetLayerBuilder().GetItemAt(upper);
                if (slice != null)
                {
                    isSliceActive = true;
                    sliceUpperBound = slice.Height;
                    upperSliceIndex = upper;
                    upperSlicePlane = new Plane(0f, 0f, -1f, sliceUpperBound);
                    hasUpperSlice = true;
                }
            }
        }
        else if (lower != int.MinValue)
        {
            LayerSlice slice = GetLayerBuilder().GetItemAt(lower);
            if (slice != null)
            {
                isSliceActive = true;
                sliceLowerBound = slice.Height;
                lowerSliceIndex = lower;
                // Single mode stores its one bound in the lower fields but builds the plane with
                // -Z, as the upper plane is built in double mode.
                lowerSlicePlane = new Plane(0f, 0f, -1f, sliceLowerBound);
                hasLowerSlice = true;
            }
        }
        if (!isSliceActive)
        {
            AppHost.GetClock().Disable(Capability.ClipDistance0);
            AppHost.GetClock().Disable(Capability.ClipDistance1);
        }
    }

    /// <summary>
    /// Turns off both clip distances without touching the slice fields, so ShowSlicePlanes can turn
    /// them back on later.
    /// </summary>
    public static void ClearSlicePlanes()
    {
        AppHost.GetClock().Disable(Capability.ClipDistance0);
        AppHost.GetClock().Disable(Capability.ClipDistance1);
    }

    /// <summary>
    /// Enables clip distance 0 for the lower plane and 1 for the upper plane, each only when
    /// SetSliceRange found a slice for that side.
    /// </summary>
    public static void ShowSlicePlanes()
    {
        if (hasLowerSlice)
        {
            AppHost.GetClock().Enable(Capability.ClipDistance0);
        }
        if (hasUpperSlice)
        {
            AppHost.GetClock().Enable(Capability.ClipDistance1);
        }
    }
}
