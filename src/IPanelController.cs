using System;
using System.Collections.Generic;

/// <summary>
/// The machines page: the list of machines with its action buttons, and a progress bar for
/// catalog updates. GetMachines returns the selected machines, GetMachineCount how many are listed.
/// </summary>
public interface IPanelController : ILifecycle
{
    void AddSelectionChangedHandler(EventHandler handler);
    void AddItemActivatedHandler(EventHandler handler);
    void AddNewHandler(EventHandler handler);
    void AddDeleteHandler(EventHandler handler);
    void AddDuplicateHandler(EventHandler handler);
    void AddImportHandler(EventHandler handler);
    void AddExportHandler(EventHandler handler);
    void AddEditHandler(EventHandler handler);
    void AddSetDefaultHandler(EventHandler handler);
    void AddCheckUpdatesHandler(EventHandler handler);
    void AddUpdateHandler(EventHandler handler);
    void SetMachines(List<MiteZa.fsettings.Machine> machines);
    List<MiteZa.fsettings.Machine> GetMachines();
    int GetMachineCount();
    void SetDeleteEnabled(bool enabled);
    void SetDuplicateEnabled(bool enabled);
    void SetExportEnabled(bool enabled);
    void SetEditEnabled(bool enabled);
    void SetMakeDefaultEnabled(bool enabled);
    void SetCheckUpdatesEnabled(bool enabled);
    void SetUpdateEnabled(bool enabled);
    void SetListEnabled(bool enabled);
    void SetProgressVisible(bool visible);
    void SetProgressValue(int value);
    void SetStatusText(string text);
}
