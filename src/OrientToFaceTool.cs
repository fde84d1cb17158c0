/*
 * A move command that switches the workspace into face picking. When a face is clicked,
 * HandleFaceClick rotates the model so that face points along negative Z, then places it on the
 * platform. Each of the two steps is committed as its own undo step.
 */
using System;
using MiteZa.fservices;
using MiteZa.objects;
using KeyService = MiteZa.fservices.KeyService;

[CommandAttribute(SettingsCategory.Move, "The orient to face button allows you to orient your object to a specific mesh face. Select the face to orient your object.  ", 0)]
sealed class OrientToFaceTool : CommandBase
{

    public OrientToFaceTool() :base(StringTable.GetString(-1394806735))
    {
        SetText(StringTable.GetString(-1394867666));
        SetToolTip(StringTable.GetString(-1394867666));
        SetImage(BitmapCache.GetCachedBitmap031());
        SetShortcut(KeyService.FKey.Escape | KeyService.FKey.F3 |
                             KeyService.FKey.A | KeyService.FKey.Shift | KeyService.FKey.Control);
    }

    protected override void OnExecute(EventArgs e)
    {
        //do our ancestor's work
        base.OnExecute(e);

        //start picking a face
        SetActiveTool(Workspace.ToolKind.PickFace);
    
    }

    /// <summary>
    /// A model whose status is non-zero ends picking without any change. A model for which
    /// FindItemGroup is false is ignored, and the tool stays active. isAutoRotate is set only while
    /// each transform runs and is cleared before each commit.
    /// </summary>
    public void HandleFaceClick(StlModel obj, Vector33 PickedPoint)
    {
        if (obj.GetStatus() != 0)
        {
            SetActiveTool(Workspace.ToolKind.None);
            return;
        }

        //only orient to mesh
        if (!ItemCommands.FindItemGroup(obj))
            return;

        AppHost.GetStorage()?.Canvas?.ClearPicks();

        Workspace.isAutoRotate = true;

        obj.FaceToZAxis(PickedPoint, new Vector33(0f, 0f, -1f), obj.GetTransform().GetRotation());

        Workspace.isAutoRotate = false;
        Workspace.CommitUndo();

        Workspace.isAutoRotate = true;

        obj.PlaceOnPlatform(0f);

        Workspace.isAutoRotate = false;

        Workspace.CommitUndo();
    }

}
