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

    public static List<Annotation> oid => Supports;

    public static void SetActiveMachine(Guid machineId) => SelectMachine(machineId);
    public static void SetCurrentMachine(Guid machineId) => SelectMachine(machineId);
    public static void onm(Guid machineId) => SelectMachine(machineId);

    public static void SetActivePrintProfile(Guid profileId) => SelectPrintProfile(profileId);
    public static void SetCurrentProfile(Guid profileId) => SelectPrintProfile(profileId);
    public static void SelectProfile(Guid profileId) => SelectPrintProfile(profileId);
    public static void onr(Guid profileId) => SelectPrintProfile(profileId);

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
                mesh.wyi(NextId(mesh.GetTriangleCount()));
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
}
