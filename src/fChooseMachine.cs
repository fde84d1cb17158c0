using System;
using System.Linq;
using MiteZa.fsettings;

/// <summary>
/// The machine and print profile chooser shown at start when ChooseMachineOnStartup is set (over
/// IMachineProfileView): it lists the machines with the selected one and its print profiles,
/// lists the profiles of another machine when it is chosen, and on OK makes the choice the
/// selected machine and print profile.
/// </summary>
internal sealed class fChooseMachine
{
    private readonly IMachineProfileView view;

    public fChooseMachine(IMachineProfileView view)
    {
        this.view = view;
        view.SetMachines(Workspace.GetSettings().Machines2.OrderBy(m => m.Name).ToList());
        view.SetMachine(Workspace.GetSelectedMachine());
        ShowProfiles();
        view.SetProfile(Workspace.GetProfile());
        view.AddMachineChanged((sender, e) => ShowProfiles());
        view.AddAcceptHandler(OnAccepted);
    }

    private void ShowProfiles()
    {
        Machine machine = view.GetMachine();
        if (machine == null)
        {
            return;
        }
        view.SetPreview(machine.CreateThumbnail(150, false, false));
        view.SetProfiles(machine.printprofiles);
    }

    private void OnAccepted(object sender, EventArgs e)
    {
        Machine machine = view.GetMachine();
        Workspace.SetSelectedMachine(machine);
        Workspace.SetSelectedPrintProfile(view.GetProfile() ?? machine.printprofiles.First());
    }

    public void ShowDialog() => view.ShowDialog();
}
