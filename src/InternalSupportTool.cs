/*
 * A checkable command that switches the canvas to multi-point picking; CreateInternalSupport then
 * turns the collected picks into one tree support. The pick with the largest Start.Z is the
 * anchor: it supplies the target model and the main start and end. The other picks supply the
 * branch start and end lists. The support is added through a scene command inside edit mode.
 * Afterwards the picks are cleared and the Select tool is restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The internal-support can be used to support internal cavities.
/// </summary>
[CommandAttribute(SettingsCategory.Supports, "The internal support can be used to support internal cavities. Select multiple points and press enter to generate the geometry.", 0)]

internal sealed class InternalSupportTool : SkinReset
{
    public InternalSupportTool() : base(StringTable.lkx(-1394792817))
    {
        SetText(StringTable.lkx(-1394808103));
        SetToolTip(StringTable.lkx(-1394808103));
        SetCheckable(true);
        SetImage(BitmapCache.GetCachedBitmap040());
    }

    protected override void OnExecute(EventArgs e)
    {
        // Multi-point picking collects the points that CreateInternalSupport later consumes.
        base.OnExecute(e); SetActiveTool(Workspace.ToolKind.MultiPointPick);
    }

    public void CreateInternalSupport()
    {
        // At least two picks are needed, one anchor plus one or more branch points; otherwise only
        // the info message is shown.
        if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() > 1)
        {
            ItemCommands.EnterEditMode();

            Workspace.NotifyEditorSupportChanged();

            var clickNumbers = AppHost.GetStorage().Canvas.PickedPoints.GetItems();
            // OrderByDescending then First selects the pick with the largest Start.Z; on ties, the
            // earlier pick in list order wins.
            var clickNumberDownLeftPoint = clickNumbers.OrderByDescending(o => o.Start.Z).First();
            var clickNumberDownLeftPointFStl = clickNumberDownLeftPoint.Model;
            // Removing the anchor before the loop keeps it out of val1 and val2.
            AppHost.GetStorage().Canvas.PickedPoints.Remove(clickNumberDownLeftPoint);

            List<Vector33> val1 = new List<Vector33>();
            List<Vector33> val2 = new List<Vector33>();
            for (int index = 0; index < AppHost.GetStorage().Canvas.PickedPoints.GetItemCount(); ++index)
            {
                val1.Add(AppHost.GetStorage().Canvas.PickedPoints.GetItems()[index].Start);
                val2.Add(AppHost.GetStorage().Canvas.PickedPoints.GetItems()[index].End);
            }

            // The name suffix is the count of existing BaseSpruce attachments on the anchor's
            // model plus one; with two existing, the suffix is 3.
            var settings = new TreeSupport((ResourceStrings.InternalSupportName() + StringTable.lkx(-1394820649)) + (clickNumberDownLeftPointFStl.GetAttachments().OfType<BaseSpruce>().Count() + 1).ToString(), clickNumberDownLeftPointFStl, clickNumberDownLeftPoint.Start,
                clickNumberDownLeftPoint.End, val1, val2, null);

            Workspace.Scene.ExecuteCommand(new AddSupportCommand(clickNumberDownLeftPointFStl, settings), false);

            AppHost.GetStorage().Canvas.ClearPicks();
            AppHost.GetStorage().Canvas.ClearPicks();

            ItemCommands.ExitEditMode();

            SetActiveTool(Workspace.ToolKind.Select);
        }
        else
        {
            AppHost.GetTheme().ShowInfo(ResourceStrings.NoCavitiesFound());
        }
    }
}
