/*
 * Checkable tool that builds an internal tree support from points picked on a model. Executing the
 * command switches the workspace to the internal-tree-support tool. ExecuteSupportTool then takes
 * the lowest pick as the support's centre and uses the remaining picks' Start and End as branch
 * points and normals. It adds a TreeSupport2 through an undoable AddSupportCommand, then returns
 * to the Select tool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa;
using MiteZa.objects;

[Command(SettingsCategory.Supports, "The internal tree support is very handy for rings that are oriented vertically. With this support you can create start shaped supports inside a ring.", 0)]
sealed class InternalTreeSupportTool : SkinReset
{

    public InternalTreeSupportTool()
        : base(StringTable.GetString(-1394792525))
    {
        SetToolTip(StringTable.GetString(-1394808144));
        SetDescription(StringTable.GetString(-1394808144));

        SetImage(BitmapCache.GetCachedBitmap043());
        SetCheckable(true);
    }

    protected override void OnExecute(EventArgs a)
    {
        base.OnExecute(a);
        SetActiveTool(Workspace.ToolKind.InternalTreeSupport);
    }

    public void ExecuteSupportTool()
    {
        // Needs more than one pick, one for the centre and at least one for a branch; otherwise a
        // message asks the user for more points.
        if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() > 1)
        {
            ItemCommands.EnterEditMode();
            Workspace.ClearSelection();
            List<NodeInput> tpl = AppHost.GetStorage().Canvas.PickedPoints.GetItems();
            // Lowest picked point becomes the centre and leaves the picks, as InternalSupportTool
            // removes its anchor; the rest are read in picker order, not this sorted order.
            tpl = tpl.OrderBy(x => x.Start.Z).ToList();
            NodeInput pc = tpl.First();

            AppHost.GetStorage().Canvas.PickedPoints.Remove(pc);

            List<Vector33> points = new List<Vector33>();
            List<Vector33> normals = new List<Vector33>();
            for (int i = 0; i < AppHost.GetStorage().Canvas.PickedPoints.GetItemCount(); i++)
            {
                points.Add(AppHost.GetStorage().Canvas.PickedPoints.GetItems()[i].Start);
                normals.Add(AppHost.GetStorage().Canvas.PickedPoints.GetItems()[i].End);
            }

            // The support is attached to the model of the first remaining pick, and its label
            // number is one more than the AttachableBase objects already on that model; for
            // example, two existing ones give suffix 3.
            StlModel st = AppHost.GetStorage().Canvas.PickedPoints.GetItems().First().Model;
            TreeSupport2 sup = new TreeSupport2(ResourceStrings.TreeSupport() + StringTable.GetString(-1394820649) + ((st.GetAttachedObjects().OfType<AttachableBase>().Count()) + 1).ToString(), st, pc.Start, pc.End, points, normals);
            Workspace.Scene.ExecuteCommand(new AddSupportCommand(st, sup), false);
            AppHost.GetStorage().Canvas.Redraw(false);
            // Edit mode ends only after the command has run and the canvas has been redrawn, and
            // then the Select tool takes over.
            ItemCommands.ExitEditMode();
            SetActiveTool(Workspace.ToolKind.Select);
        }
        else
            AppHost.GetTheme().Delete(ResourceStrings.SelectMorePoints());
    }

}
