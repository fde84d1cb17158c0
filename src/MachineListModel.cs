/*
 * Runs a machine picker dialog. The constructor hooks accept and cancel, then fills the view with
 * the workspace's machines sorted by name, leaving out the excluded one. It also shows a thumbnail
 * of the selected machine and refreshes it on every selection change. Refresh shows the dialog:
 * accepting stores the view's selection in SelectedMachine and cancelling sets it to null, so
 * callers read it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.fsettings;

internal sealed class MachineListModel
{
    private IMachineListView machineView;

    public Machine SelectedMachine;

    public MachineListModel(IMachineListView view, Machine excluded = null)
    {
        this.machineView = view;
        view.AddCancelHandler(new EventHandler(this.OnCanceled));
        view.AddAcceptHandler(new EventHandler(this.OnAccepted));
        List<Machine> list = Workspace.GetSettings().Machines2.OrderBy((Machine m) => m.Name).ToList<Machine>();
        if (excluded != null)
        {
            // Exclusion compares Id, so a different object with the same Id is also left out.
            list = list.Where((Machine m) => m.Id != excluded.Id).ToList<Machine>();
        }
        view.SetMachines(list);
        // The label is set once on opening and again on every selection change, always using CreateThumbnail
        // with the same arguments.
        view.SetPreviewImage(view.GetSelectedMachine().CreateThumbnail(100, false, false));
        view.AddSelectionChangedHandler(new EventHandler((object sender, EventArgs e) => view.SetPreviewImage(view.GetSelectedMachine().CreateThumbnail(100, false, false))));
    }

    private void OnAccepted(object sender, EventArgs e)
    {
        this.SelectedMachine = this.machineView.GetSelectedMachine();
    }

    private void OnCanceled(object sender, EventArgs e)
    {
        this.SelectedMachine = null;
    }

    public void Refresh()
    {
        this.machineView.ShowDialog();
    }
}
