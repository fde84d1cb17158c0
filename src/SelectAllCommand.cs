/*
 * Implements a Ctrl+A select-all command. Running it first clears the current selection. In
 * support-edit mode it then locks every support group of each edited model that has supports.
 * Otherwise it activates each selectable part in normal state and each selectable linked copy,
 * then publishes a batch-change message. Finally it recomputes the selection centre and refreshes
 * the dependent views.
 */
using System;
using System.Linq;
using MiteZa.fobject;
using MiteZa.fservices;
using MiteZa.objects;
using KeyService = MiteZa.fservices.KeyService;

[CommandAttribute("Select all", SettingsCategory.Edit, "Select all parts on the build platform.", 0)]
internal sealed class SelectAllCommand : CommandBase
{
    public SelectAllCommand() : base(StringTable.Get(-1394806043))
    {
        this.SetText(StringTable.Get(-1394835837));
        this.SetToolTip(StringTable.Get(-1394835837));
        this.SetShortcut(KeyService.FKey.A | KeyService.FKey.Control);
        this.SetEnabled(true);
    }

    [FlagAttribute(1)]
    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        // Clearing first means only what this command picks stays selected, instead of adding to
        // an earlier selection.
        ToolBarRegistry.DeselectAllCommand.DeselectAll(false);
        if (Workspace.CurrentTool == Workspace.ToolKind.SupportEdit)
        {
            foreach (StlModel stl in Workspace.GetEditedStls())
            {
                // Models without supports are skipped, since GetGroups would otherwise be called
                // on null.
                if (stl.Supports == null)
                {
                    continue;
                }

                foreach (ItemLink2 link in stl.Supports.GetGroups())
                {
                    link.SetLocked(true);
                }
            }
        }
        else
        {
            // Parts that refuse selection, or are in any state other than Normal, stay unselected.
            foreach (StlModel stl in Workspace.Stls.Where(s => s.CanSelect()).Where(s => s.GetState() == PartState.Normal))
            {
                stl.OnActivate(0u);
            }

            foreach (FLinkedCopy copy in Workspace.LinkedCopies.Where(c => c.CanSelect()))
            {
                copy.OnActivate(0u);
            }

            // One message is published after both loops, not one per item.
            MessageBus.GetInstance().Publish<BatchChangedArgs>(new BatchChangedArgs());
        }

        // The selection box, viewport, object list and machine panel refresh in both modes, so
        // each reflects the new selection.
        Workspace.ActiveSession.ComputeSelectionCenter();
        AppHost.GetStorage().ScheduleCleanup(false, true);
        // The object list and machine panel may be absent; the refresh is then skipped.
        AppHost.GetProfiles()?.ShowParts(Workspace.Stls, Workspace.LinkedCopies);
        AppHost.GetDisplay()?.ShowSliceFiles(Workspace.oid);
    }
}
