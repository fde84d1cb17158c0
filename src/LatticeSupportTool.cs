/*
 * Switches the workspace to the support-generator tool, and GenerateSupports turns the canvas's
 * picked points into lattice supports. Picks are grouped by model, and each group becomes one
 * LatticeObject inside an AddSupportCommand. All commands run as a single batch, so the scene
 * receives them as one action. Picks are then cleared, edit mode ends and the generic tool comes
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.objects;

[CommandAttribute(SettingsCategory.Supports, "The lattice support is handy when you want to create a strong but thin support structure for large objects. Select multiple points and press enter to create the geometry. The lattice support has some special options that need a bit more explanation.\n\nAll sizes of the lattice can be edited.\nThe gridsize regulates the distance between joints.\nThe diagonals checkbox determines if shores are added in XY,X and Y direction or only in X and Y.\nThe alternating checkbox determines if shores in X and Y direction are alternating. This saves you a lot of material.\nIntersection checking and removal can be activated if you would like an intersectioncheck to run after generation of the geometry.", 0)]
internal sealed class LatticeSupportTool : CommandBase
{
    public LatticeSupportTool()
        : base("Lattice Support")
    {
        SetText("");
        SetToolTip("");
        SetImage(BitmapCache.GetCachedBitmap039());
        SetCheckable(true); 
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        SetActiveTool(Workspace.ToolKind.SupportGenerator);
    }

    public void GenerateSupports()
    {
        // With nothing picked the method returns before entering edit mode, so no state changes.
        if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() == 0)
        {
            return;
        }
        ItemCommands.EnterEditMode();
        Workspace.NotifyEditorSupportChanged();
        List<NodeInput> ald = AppHost.GetStorage().Canvas.PickedPoints.GetItems();
        var objs = ald.GroupBy(q => q.Model);
        ActionBatch batch = new();
        foreach (var obj in objs)
        {
            // The number in the name is one more than the LatticeObject attachments the model
            // already has; a model with two gets suffix 3.
            var fla = ResourceStrings.LatticeName() + "_Support_" + (obj.Key.GetAttachments().OfType<LatticeObject>().Count() + 1);

            // Start and End are taken from the same group in the same order, so the i-th entries
            // of both lists come from one pick.
            var sl = new AddSupportCommand(obj.Key, new LatticeObject(fla, obj.Select(q => q.Start).ToList(), obj.Select(q => q.End).ToList(), obj.Key, null));

            batch.Add(sl);
        }

        Workspace.Scene.ExecuteCommand(batch, false);
        
        AppHost.GetStorage().Canvas.ClearPicks();
        ItemCommands.ExitEditMode();
        SetActiveTool(Workspace.ToolKind.generic);
    }
}
