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
        view.__nef92325d25f0d64bad36f18f(new EventHandler(this.OnCanceled));
        view.__nd58f32f4f5e55579de42eeff(new EventHandler(this.OnAccepted));
        // Machines are sorted by name. The excluded machine is matched by Id, not by reference.
        List<Machine> list = Workspace.onv().Machines2.OrderBy((Machine m) => m.Name).ToList<Machine>();
        if (excluded != null)
        {
            list = list.Where((Machine m) => m.Id != excluded.Id).ToList<Machine>();
        }
        view.SetMachines(list);
        // The label is set once on opening and again on every selection change, always using aayu
        // with the same arguments.
        view.__ncd8cb4d3c26c831bad341cc4(view.__n78b7bac1d82d05fcde22f7f1().aayu(100, false, false));
        view.__n323f0c67d8a9ed3acc713596(new EventHandler((object sender, EventArgs e) => view.__ncd8cb4d3c26c831bad341cc4(view.__n78b7bac1d82d05fcde22f7f1().aayu(100, false, false))));
    }

    private void OnAccepted(object sender, EventArgs e)
    {
        this.SelectedMachine = this.machineView.__n78b7bac1d82d05fcde22f7f1();
    }

    private void OnCanceled(object sender, EventArgs e)
    {
        // A cancel leaves SelectedMachine null, so callers can tell it apart from an accepted
        // choice.
        this.SelectedMachine = null;
    }

    public void Refresh()
    {
        this.machineView.__n6e0e9fdce15487e7e3acb14e();
    }
}
