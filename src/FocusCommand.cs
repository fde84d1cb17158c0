/*
 * Toggles focus on one part; from the toolbar, that part is the first in the workspace. Hiding
 * every other part and linked copy isolates it, and when it is selected and already isolated, the
 * others are shown again. Each toggle then re-shows the part, aims the perspective camera at it,
 * publishes a batch-changed message, schedules cleanup and reloads the workspace.
 */
using System;
using System.Linq;
using MiteZa.fobject;
using MiteZa.objects;

/// <summary>
/// Focus on 1 item. If the current item is already in focus removes the focus by making other objects visible again.
/// </summary>
[Command("Focus", SettingsCategory.Edit, "Focus on 1 item. If the current item is already in focus removes the focus by making other objects visible again.", 0)]
internal sealed class FocusCommand : CommandBase
{
    public FocusCommand() : base("Focus") 
    {
        this.SetDescription("Focus on 1 item. If the current item is already in focus removes the focus by making other objects visible again.");
        this.SetToolTip("Focus on 1 item. If the current item is already in focus removes the focus by making other objects visible again.");
        this.SetImage(BitmapCache.GetCachedBitmap145());
        this.SetEnabled(true);
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);

        // With no parts, the command does nothing.
        StlModel Stl = Workspace.GetParts().FirstOrDefault();

        if (Stl != null)
        {
            ToggleFocus(Stl);
        }
    }

    public void ToggleFocus(StlModel current)
    {
        if (current.isselected())
        {
            // More than one visible object means focus is not applied yet, so the others are
            // hidden; at one or fewer, they are shown again. An unselected part is always
            // isolated.
            if (Workspace.GetVisibleCount() > 1)
            {
                foreach (StlModel Oitem in Workspace.Parts.Where(Oitem => Oitem != current))
                {
                    Oitem.setvisible(false);
                }
                foreach (FLinkedCopy item in Workspace.LinkedCopies2)
                {
                    item.setvisible(false);
                }
            }
            else
            {
                foreach (StlModel item in Workspace.Parts.Where(item => item != current))
                {
                    item.setvisible(true);
                }
                foreach (FLinkedCopy item in Workspace.LinkedCopies2)
                {
                    item.setvisible(true);
                }
            }
        }
        else
        {
            foreach (StlModel item in Workspace.Parts.Where(item => item != current))
            {
                item.setvisible(false);
            }
            foreach (FLinkedCopy item in Workspace.LinkedCopies2)
            {
                item.setvisible(false);
            }
        }

        current.setvisible(true);
        // The eye sits at the centre plus three times the size. For example, centre (0,0,0) and
        // size (10,20,5) put it at (30,60,15), looking at the centre.
        ToolBarRegistry.PerspectiveViewCommand.SetZoom(current.getbounds().Center + 3f * current.getbounds().Size, current.getbounds().Center);
        MessageBus.GetInstance().Publish<BatchChangedArgs>(new BatchChangedArgs());
        AppHost.GetStorage().ScheduleCleanup(true, true);
        Workspace.Reload();
    }
}
