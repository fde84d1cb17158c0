using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiteZa.code;
using MiteZa.fobject;
using MiteZa.fsettings;
using MiteZa.fsettings.v2;
using MiteZa.io;
using SkiaSharp;

/// <summary>
/// New, Open and Save of the program's own project file, and the callers' names for Workspace.cs's
/// selection and machine choice.
/// </summary>
public static partial class Workspace
{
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

    // The obfuscated names below are Workspace.cs's members in the order they are declared there
    // (oid, oie ... for the fields, omk, oml ... for the methods), so each points at its member.
    public static List<Annotation> oid => Supports;
    public static List<Annotation> Annotations => Supports;
    public static GumballManipulator ActiveGumball => ActiveSession;

    public static bool RecordsTransformChanges
    {
        get { return isAutoRotate; }
        set { isAutoRotate = value; }
    }

    public static ToolMode2 CurrentToolMode
    {
        get { return InputModeCurrent; }
        set { InputModeCurrent = value; }
    }

    public static bool ojg
    {
        get { return isGridSnap; }
        set { isGridSnap = value; }
    }

    public static Plane PlateWarningBounds
    {
        get { return BuildPlateBounds; }
        set { BuildPlateBounds = value; }
    }

    public static bool IsBusy
    {
        get { return GetIsBusy(); }
        set { SetIsBusy(value); }
    }

    public static uint PickIdLimit() => GetCurrentId();
    public static float opt() => GetTotalVolume();
    public static float GetModelVolume() => GetTotalVolume();
    public static float GetModelWeight() => GetTotalWeight();
    public static void RecalculateBounds() => UpdateTransforms();

    public static CommandHistory UndoHistory => Scene;

    public static void SetActiveMachine(Guid machineId) => SelectMachine(machineId);
    public static void SetCurrentMachine(Guid machineId) => SelectMachine(machineId);

    public static void SetActivePrintProfile(Guid profileId) => SelectPrintProfile(profileId);
    public static void SetCurrentProfile(Guid profileId) => SelectPrintProfile(profileId);
    public static void SelectProfile(Guid profileId) => SelectPrintProfile(profileId);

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
    /// Reads a project file in place of the open project: its parts, whose meshes get fresh pick
    /// ids, and its linked copies go on the platform as one undo step.
    /// </summary>
    public static void OpenProject(string path)
    {
        RenvatixFileV2 file = new RenvatixFileV2();
        using (FileStream stream = File.OpenRead(path))
        using (FBuffer reader = new FBuffer(stream))
        {
            file.ReadFrom(reader);
        }
        NewProject();
        ActionBatch batch = new ActionBatch();
        foreach (StlModel model in file.GetStls())
        {
            foreach (Mesh2 mesh in model.GetItems())
            {
                mesh.SetPickId(NextId(mesh.GetTriangleCount()));
            }
            batch.Add(new CopyItem(model));
        }
        foreach (FLinkedCopy copy in file.GetLinkedCopies())
        {
            batch.Add(new LinkedCopyItem(copy));
        }
        Scene.ExecuteCommand(batch, false);
        SetIsDirty(false);
    }
    /// <summary>
    /// Supports are picked in the support stage; everywhere else whole parts.
    /// </summary>
    public static SelectionMode SelectionMode => PrintStageCurrent == ToolKind.Supports ? SelectionMode.Supports : SelectionMode.Models;

    /// <summary>
    /// The build volume, whose largest side sets how far out the camera starts.
    /// </summary>
    public static Machine GetScene() => GetMachine();
    internal static ToolPanel ModelList => AppHost.GetProfiles();
    internal static IMessageLogger GetMessageWindow() => AppHost.GetTheme();

    /// <summary>
    /// Before a support tool adds its support: the open support panel refreshes, as the other
    /// support tools' NotifyEditorSupportChanged() does at the same step.
    /// </summary>
    public static void BeginEdit() => NotifyEditorSupportChanged();
    public static void BeginUpdate() => NotifyEditorSupportChanged();
    public static void Prepare() => NotifyEditorSupportChanged();
    public static void PrepareChange() => NotifyEditorSupportChanged();

    /// <summary>
    /// After an undo or redo: the part list shows the restored parts.
    /// </summary>
    public static void UpdateBindings() => RefreshObjectList();
    public static void RefreshPropertyView() => RefreshObjectList();
    public static void RefreshSupports() => NotifyEditorSupportChanged();
    public static void UpdateCalculationState() => RebuildScene();
    public static void UpdateTowersGroundStats() => RecomputeSlices();
    public static void SetForceRefresh(bool value) => SupportPasteEnable(value);

    /// <summary>
    /// The profile's rest after a lift, in ms, written as the layer wait of the print file.
    /// </summary>
    public static int GetOptionCalibrationOld() => GetPrintProfile().RestTimeAfterLift;

    /// <summary>
    /// The height of the highest visible part in microns.
    /// </summary>
    public static float GetPrintHeight() => Math.Max(0f, ComputeBoundingBox().GetMax().Z) * 1000f;

    /// <summary>
    /// The thinnest layer the profile slices: its adaptive minimum when adaptive layers are on.
    /// </summary>
    public static float MinimumLayerThickness()
    {
        PrintProfile profile = GetPrintProfile();
        return profile.AdaptiveLayerThickness ? Math.Min(profile.AdaptiveLayerThicknessMin, profile.LayerThickness) : profile.LayerThickness;
    }

    /// <summary>
    /// Draws the visible parts' meshes with the shader the caller has bound.
    /// </summary>
    public static void DrawModels()
    {
        foreach (Mesh2 mesh in GetVisibleParts().SelectMany(p => p.GetItems()))
        {
            mesh.Render();
        }
    }

    /// <summary>
    /// The pick pass: the parts' meshes, then (DrawAttachmentsForPicking) their attached objects', each in its pick colour.
    /// In the transparent display mode only the attached objects can be picked, as its command says.
    /// </summary>
    public static void DrawPartsForPicking()
    {
        if (DefaultViewStyle == ViewStyle.Transparent)
        {
            return;
        }
        foreach (Mesh2 mesh in GetVisibleParts().SelectMany(p => p.GetItems()))
        {
            mesh.DrawHighlight();
        }
    }

    public static void DrawAttachmentsForPicking()
    {
        foreach (Mesh2 mesh in GetVisibleParts().SelectMany(p => p.GetAttachments()).SelectMany(a => a.GetItems()))
        {
            mesh.DrawHighlight();
        }
    }
}
