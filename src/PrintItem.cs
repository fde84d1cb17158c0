using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.fsettings;
using MiteZa.fui.Configuration.Panels;

/// <summary>
/// The page of one machine in the options dialog (over IMachineView): the machine's values are
/// copied into the view when the page is first shown and back into the machine when the dialog
/// saves; its print and support profiles are added, copied, deleted, made default and edited in
/// their dialogs, and its G-code and light mask open their own dialogs.
/// </summary>
internal sealed class PrintItem : PresenterBase2, IModelItem
{
    private readonly IMachineView view;
    private readonly Machine machine;

    /// <summary>
    /// Set when the machine's name or platform values are edited; the dialog then asks zsi before
    /// it leaves the page.
    /// </summary>
    public bool zsd;

    public PrintItem(IMachineView view, Machine machine)
        : base(StringTable.GetString(-1394792975) + machine.Id.ToString(), machine.Name, null, null)
    {
        this.view = view;
        this.machine = machine;
    }

    public ILifecycle GetOwner() => view;

    /// <summary>
    /// Writes the edited values into the machine so that the page can be left; always allows it.
    /// </summary>
    public bool zsi()
    {
        IsSelected();
        return true;
    }

    public void Initialize()
    {
        view.InitializeLayout();
        BindingHelper.CopyToView(machine, typeof(IMachineView), view);
        view.MachineImage = machine.CreateThumbnail(150, false, false);
        view.NameChanged += (sender, e) => zsd = true;
        view.PlatformValueChanged += (sender, e) => zsd = true;
        view.ButtonAddPrintProfileClick += (sender, e) => { machine.printprofiles.Add(new PrintProfile(machine.Id)); ShowProfiles(); };
        view.ButtonCopyPrintProfileClick += (sender, e) => { machine.printprofiles.AddRange(view.SelectedPrintProfiles.Select(p => p.CloneFor(machine.Id, " (2)"))); ShowProfiles(); };
        view.ButtonDeletePrintProfileClick += (sender, e) => Delete(machine.printprofiles, view.SelectedPrintProfiles);
        view.ButtonDefaultPrintProfileClick += (sender, e) => MakeDefault(machine.printprofiles, view.SelectedPrintProfiles, (p, value) => p.Default = value);
        view.ButtonEditPrintProfileClick += (sender, e) => EditPrintProfile();
        view.PrintProfileDoubleClick += (sender, e) => EditPrintProfile();
        view.ButtonAddSupportProfileClick += (sender, e) => { machine.supportprofiles.Add(new SupportProfile(machine.Id)); ShowProfiles(); };
        view.ButtonCopySupportProfileClick += (sender, e) => { machine.supportprofiles.AddRange(view.SelectedSupportProfiles.Select(p => p.CloneWithName(machine.Id, " (2)"))); ShowProfiles(); };
        view.ButtonDeleteSupportProfileClick += (sender, e) => Delete(machine.supportprofiles, view.SelectedSupportProfiles);
        view.ButtonDefaultSupportProfileClick += (sender, e) => MakeDefault(machine.supportprofiles, view.SelectedSupportProfiles, (p, value) => p.Default = value);
        view.ButtonEditSupportProfileClick += (sender, e) => EditSupportProfile();
        view.SupportProfileDoubleClick += (sender, e) => EditSupportProfile();
        view.SelectedPrintProfileChanged += (sender, e) => UpdateButtons();
        view.SelectedSupportProfileChanged += (sender, e) => UpdateButtons();
        view.ButtonEditGCodeClick += (sender, e) => new GCodeSettingsPresenter(AppHost.Host.GetGcodeSettingsView(), machine).ShowView();
        view.ButtonMaskWizardBottomUpclick += (sender, e) =>
        {
            LightMaskPresenter lightMask = new LightMaskPresenter(AppHost.Host.GetMaterialPanel(), machine);
            lightMask.InitializeMachineSettings();
            lightMask.Shutdown();
        };
        view.ButtonMaskWizardEditMaskClick += (sender, e) => new PreviewRenderer(AppHost.Host.GetNetworkService(), machine).Refresh();
        ShowProfiles();
        view.AlignUIBasedOnSettings();
    }

    private void ShowProfiles()
    {
        view.PrintProfiles = machine.printprofiles;
        view.SupportProfiles = machine.supportprofiles;
        view.MachineExportFiles = machine.exportfiles;
        UpdateButtons();
    }

    /// <summary>
    /// Delete keeps at least one profile, so it is only offered while some stay unselected.
    /// </summary>
    private void UpdateButtons()
    {
        int printSelected = view.SelectedPrintProfiles.Count;
        view.ButtonEditPrintProfileEnabled = view.ButtonDefaultPrintProfileEnabled = printSelected == 1;
        view.ButtonCopyPrintProfileEnabled = printSelected > 0;
        view.ButtonDeletePrintProfileEnabled = printSelected > 0 && printSelected < machine.printprofiles.Count;
        int supportSelected = view.SelectedSupportProfiles.Count;
        view.ButtonEditSupportProfileEnabled = view.ButtonDefaultSupportProfileEnabled = supportSelected == 1;
        view.ButtonCopySupportProfileEnabled = supportSelected > 0;
        view.ButtonDeleteSupportProfileEnabled = supportSelected > 0 && supportSelected < machine.supportprofiles.Count;
    }

    private void Delete<T>(List<T> profiles, List<T> selected)
    {
        if (selected.Count == 0 || selected.Count == profiles.Count)
        {
            return;
        }
        profiles.RemoveAll(selected.Contains);
        ShowProfiles();
    }

    private void MakeDefault<T>(List<T> profiles, List<T> selected, Action<T, bool> setDefault)
    {
        if (selected.Count != 1)
        {
            return;
        }
        profiles.ForEach(p => setDefault(p, p.Equals(selected[0])));
        ShowProfiles();
    }

    private void EditPrintProfile()
    {
        if (view.SelectedPrintProfiles.Count == 1)
        {
            new PrintProfilePresenter(AppHost.Host.GetPrintProfileView(), view.SelectedPrintProfiles[0], machine).Dismiss();
            ShowProfiles();
        }
    }

    private void EditSupportProfile()
    {
        if (view.SelectedSupportProfiles.Count == 1)
        {
            new SupportProfilePresenter(AppHost.Host.GetSupportProfileView(), view.SelectedSupportProfiles[0]).Refresh();
            ShowProfiles();
        }
    }

    /// <summary>
    /// Writes the view's values into the machine; no change of a machine needs a restart.
    /// </summary>
    public override bool IsSelected()
    {
        BindingHelper.CopyFromView(machine, typeof(IMachineView), view);
        zsd = false;
        return false;
    }
}
