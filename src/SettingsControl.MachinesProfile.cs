/*
 * Shows a list of machine entries in a view, filtered by search text and a type selector, and adds
 * chosen entries to the default workspace. The constructor fills the selector, shows the
 * still-empty list and wires the view's events. Download requests go through PrintJob, and their
 * callbacks restore interaction and refresh the list. Chosen entries go into machinesToAdd.
 * MachinesAdd takes them one at a time, and for downloaded entries
 * downloadMachineCompletedCallback takes the next, so the queue drains one completed step at a
 * time until the view closes.
 */
using MiteZa.fsettings;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class MachinePresenter
{
    #region ----------------- Fields ----------------- 
    private readonly IMachineListView2 settingsControl;
    /// <summary>
    /// Replaced by each successful list download. Three built-in entries are appended after every
    /// completed download, whether or not it failed.
    /// </summary>
    private List<FMachineListDto> machines;
    /// <summary>
    /// Holds entries waiting to be added. The add and export handlers fill it and MachinesAdd
    /// drains it.
    /// </summary>
    private readonly Queue<FMachineListDto> machinesToAdd;
    private readonly PrintJob machinePrinterProcess;
    #endregion

    #region ----------------- Constructors ----------------- 
    public MachinePresenter(IMachineListView2 settingsControl)
    {
        machines = new List<FMachineListDto>();
        machinesToAdd = new Queue<FMachineListDto>();
        // Processes
        machinePrinterProcess = new PrintJob();

        this.settingsControl = settingsControl;

        // ComboBox
        var comboBoxes = new List<string> { ResourceStrings.sAll() };
        // For this brand the selector holds the all entry followed by every MachineType name.
        // UpdateMachinesList maps a nonzero GetMachineCount value n to MachineType n-1, so n = 1
        // picks the enum value 0.
        if (RenderDefaults.GetBrand() == MiteZa.WhiteLabel.GarleRio)
        {
            foreach (var machine in Enum.GetNames(typeof(MachineType)))
            {
                comboBoxes.Add(machine);
            }
        }
        else
        {
            // Other brands get two choices: a GetMachineCount of 0 lists non-default entries, and
            // any other value lists default entries only.
            comboBoxes.Add(ResourceStrings.sDlp());
        }

        this.settingsControl.SetMachineNames(comboBoxes);

        // Machines List
        UpdateMachinesList();

        // Events
        settingsControl.AddCheckedHandler(OnCheckMachinesList);
        settingsControl.AddSelectionHandler(SettingsProfilesPprinter_SearchMachinesList);
        settingsControl.AddRefreshHandler(SettingsProfilesPprinter_FilterMachinesList);
        settingsControl.AddImportHandler(SettingsProfilesPprinter_Download);
        settingsControl.AddMachineEditHandler(SettingsProfilesPprinter_CheckedChangedMachinesList);
        settingsControl.AddMachineAddHandler(SettingsProfilesPprinter_MachineSelected);
        settingsControl.AddExportHandler(SettingsProfilesPprinter_Remove);
        settingsControl.AddMachineDeleteHandler(SettingsControl_ResetMachines);
    }

    private void OnCheckMachinesList(object? sender, EventArgs e)
    {
    }
    #endregion

    #region ----------------- Methods ----------------- 
    public void UpdateMachinesList()
    {
        // Defaults sort first because false orders before true, and entries then sort by name.
        var filteredMachines = machines.OrderBy(a => !a.IsDefault).ThenBy(a => a.Name).ToList();

        // The search text is trimmed and lowered before comparing, so "  Dl " matches "DLP". Empty
        // text skips this filter.
        if (!string.IsNullOrEmpty(settingsControl.GetSelectedMachine().ToLower().Trim()))
            filteredMachines = filteredMachines.Where(a => a.Name.ToLower().Contains(settingsControl.GetSelectedMachine().ToLower().Trim())).ToList();

        if (RenderDefaults.GetBrand() == MiteZa.WhiteLabel.GarleRio)
        {
            if (settingsControl.GetMachineCount() != 0)
            {
                var type = (MachineType)(settingsControl.GetMachineCount() - 1);
                filteredMachines = filteredMachines.Where(a => a.Type == type).ToList();
            }
        }
        else
        {
            if (settingsControl.GetMachineCount() != 0)
                filteredMachines = filteredMachines.Where(a => a.IsDefault).ToList();
            else
                filteredMachines = filteredMachines.Where(a => !a.IsDefault).ToList();
        }

        settingsControl.SetMachines(filteredMachines);

        // One match uses the singular strings, and more matches put the count first, so three
        // matches give text starting with "3".
        if (filteredMachines.Count > 0)
        {
            if (filteredMachines.Count == 1)
                settingsControl.SetEmptyMessage(StringTable.GetString(-1394791071) + ResourceStrings.sMachineList());
            else
                settingsControl.SetEmptyMessage(filteredMachines.Count + StringTable.GetString(-1394820649) + ResourceStrings.sMachinesList());
        }
        else
            settingsControl.SetEmptyMessage(string.Empty);
    }

    public void ResetView()
    {
        settingsControl.ShowDialog();
    }

    /// <summary>
    /// Interaction stays off until downloadCompletedCallback turns it back on.
    /// </summary>
    private void SetMachinesFromDB()
    {
        SetUserInteraction(false);

        settingsControl.SetFilterText(ResourceStrings.sProtocols() + "...");
        machinePrinterProcess.SendDB_GetMachines(1, downloadCallback, downloadCompletedCallback, true);
    }

    /// <summary>
    /// Default entries are built locally and added at once, then the next queued entry follows.
    /// Other entries are downloaded, and the queue continues in downloadMachineCompletedCallback.
    /// Close runs only when the queue is empty.
    /// </summary>
    private void MachinesAdd(FMachineListDto machine)
    {
        if (machine.IsDefault)
        {
            Machine machineToAdd = new Machine(machine.Type, machine.Name);
            machineToAdd.CreateDefaultVariations();
            Workspace.Default().Machines2.Add(machineToAdd);

            if (machinesToAdd.Count > 0)
                MachinesAdd(machinesToAdd.Dequeue());
            else
                settingsControl.Close();
        }
        else
        {
            // The view stays disabled until downloadMachineCompletedCallback re-enables it and
            // takes the next queued entry.
            SetUserInteraction(false);
            settingsControl.SetFilterText(ResourceStrings.sProtocols());

            machinePrinterProcess.SendDB_GetMachine(100, machine.TypeId, settingsControl.GetIsReadOnly(), downloadCallback, downloadMachineCompletedCallback);
        }
    }
    private void downloadMachineCompletedCallback(bool error, object obj, string message)
    {
        SetUserInteraction(true);

        // After an error the queue is neither advanced nor cleared and the view stays open, so the
        // remaining entries wait until a handler clears the queue.
        if (error)
        {
            if (!string.IsNullOrEmpty(message))
            {
                AppHost.GetTheme().Emit(message.Replace("(Note:  You can safely proceed without this profile!)", string.Empty));
            }
        }
        else
        {
            if (obj != null)
            {
                Machine machineToAdd = (Machine)obj;

                // The suffix counts workspace machines with the same TypeId before this one is
                // added. With two already present the name becomes "Name (3)"; with none it stays
                // unchanged.
                var name = 1 + Workspace.Default().Machines2.Count(a => a.TypeId.Equals(machineToAdd.TypeId));
                machineToAdd.SetNewMachineVariables();
                if (name > 1)
                    machineToAdd.Name = machineToAdd.Name + " (" + name + ")";

                Workspace.Default().Machines2.Add(machineToAdd);
            }

            if (machinesToAdd.Count > 0)
                MachinesAdd(machinesToAdd.Dequeue());
            else
                settingsControl.Close();
        }
    }
    private void downloadCallback(string res, int totalItems, int currentItems, string message)
    {
        // Progress values are applied through ItemCommands.QueueAction rather than directly in
        // this callback.
        ItemCommands.QueueAction(() =>
        {
            settingsControl.SetFilterText(res);
            settingsControl.SetColumnCount(totalItems);
        });
    }
    private void downloadCompletedCallback(bool error, object obj, string message)
    {
        ItemCommands.QueueAction(() =>
        {
            SetUserInteraction(true);
            if (error)
            {
                if (!string.IsNullOrEmpty(message))
                    AppHost.GetTheme().Emit(ResourceStrings.sProtocolsDownloadFailed() + Environment.NewLine + Environment.NewLine + Environment.NewLine + message.Replace("(Note:  You can safely proceed without this profile!)", string.Empty));
            }
            else
            {
                // On success the downloaded list replaces machines; on error the previous list is
                // kept.
                machines = (List<FMachineListDto>)obj;
            }

            // These three entries are appended on every completion, onto whatever list machines
            // holds at that point.
            machines.Add(new FMachineListDto(MachineType.DLP));
            machines.Add(new FMachineListDto(MachineType.SLA));
            machines.Add(new FMachineListDto(MachineType.Inkjet));

            UpdateMachinesList();
        });
    }

    /// <summary>
    /// Passing false turns SetIsEditable and SetIsBusy off and SetIsMultiSelect and SetIsSortable
    /// on. Passing true does the reverse, then keeps editing off while no machine ids are selected.
    /// </summary>
    private void SetUserInteraction(bool enabled)
    {
        settingsControl.SetIsEditable(enabled);
        settingsControl.SetIsBusy(enabled);
        settingsControl.SetIsMultiSelect(!enabled);
        settingsControl.SetIsSortable(!enabled);

        if (enabled)
        {
            if (settingsControl.GetMachineIds().Count == 0)
                settingsControl.SetIsEditable(false);
        }
    }
    #endregion

    #region ----------------- Events -----------------
    private void SettingsProfilesPprinter_Download(object? sender, EventArgs e)
    {
        SetMachinesFromDB();
    }

    private void SettingsProfilesPprinter_CheckedChangedMachinesList(object? sender, EventArgs e)
    {
        settingsControl.SetIsEditable(settingsControl.GetMachineIds().Count > 0);
    }
    private void SettingsProfilesPprinter_SearchMachinesList(object? sender, EventArgs e)
    {
        UpdateMachinesList();
    }

    private void SettingsProfilesPprinter_FilterMachinesList(object? sender, EventArgs e)
    {
        UpdateMachinesList();
    }

    private void SettingsProfilesPprinter_MachineSelected(object? sender, EventArgs e)
    {
        // The sender carries the chosen machine's Guid, and a sender of any other type makes this
        // cast throw.
        var machineId = (Guid)sender;
        FMachineListDto machine = machines.FirstOrDefault(a => a.MachineId == machineId);

        // A match replaces whatever was queued. With no match the queue is left unchanged, so any
        // leftover entries are processed instead.
        if (machine != null)
        {
            machinesToAdd.Clear();
            machinesToAdd.Enqueue(machine);
        }

        if (machinesToAdd.Count > 0)
            MachinesAdd(machinesToAdd.Dequeue());
    }

    private void SettingsProfilesPprinter_Remove(object? sender, EventArgs e)
    {
        // Does nothing while editing is off, which is the case during a download or while no ids
        // are selected.
        if (!settingsControl.GetIsEditable())
            return;

        if (settingsControl.GetMachineIds().Count == 0)
        {
            AppHost.GetTheme().Emit(ResourceStrings.sError(), ResourceStrings.sProtocolsNoToRemove());
            return;
        }

        machinesToAdd.Clear();

        // Selected ids are queued in GetMachineIds order, and ids without a matching entry are
        // skipped.
        foreach (var id in settingsControl.GetMachineIds())
        {
            FMachineListDto machine = machines.FirstOrDefault(a => a.MachineId == id);

            if (machine != null)
            {
                machinesToAdd.Enqueue(machine);
            }
        }

        if (machinesToAdd.Count > 0)
            MachinesAdd(machinesToAdd.Dequeue());
    }

    private void SettingsControl_ResetMachines(object? sender, EventArgs e)
    {
        SetMachinesFromDB();
    }
    #endregion
}
