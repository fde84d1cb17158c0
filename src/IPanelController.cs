using System;
using System.Collections.Generic;

/// <summary>
/// Machine management panel. Every button has an Add handler and most also have an enable setter.
/// </summary>
public interface IPanelController : ILifecycle
{
    void AddAddMachineHandler(EventHandler handler);
    void AddRemoveMachineHandler(EventHandler handler);
    void AddEditMachineHandler(EventHandler handler);
    void AddCopyMachineHandler(EventHandler handler);
    /// <summary>
    /// Remove and edit should be enabled only while a machine is selected.
    /// </summary>
    void SetRemoveEnabled(bool enabled);
    void SetEditEnabled(bool enabled);
    void AddImportHandler(EventHandler handler);
    void AddExportHandler(EventHandler handler);
    void AddDuplicateHandler(EventHandler handler);
    void AddRenameHandler(EventHandler handler);
    void AddDeleteHandler(EventHandler handler);
    void AddMoveUpHandler(EventHandler handler);
    void AddMoveDownHandler(EventHandler handler);
    void AddApplyHandler(EventHandler handler);
    void AddResetHandler(EventHandler handler);
    void AddSaveHandler(EventHandler handler);
    void AddLoadHandler(EventHandler handler);
    void AddDefaultsHandler(EventHandler handler);
    void AddHelpHandler(EventHandler handler);
    void AddCloseHandler(EventHandler handler);
    void SetImportEnabled(bool enabled);
    void SetExportEnabled(bool enabled);
    void SetDuplicateEnabled(bool enabled);
    void SetRenameEnabled(bool enabled);
    void SetDeleteEnabled(bool enabled);
    /// <summary>
    /// GetMachines returns the list order shown, including reordering done by move up and move
    /// down.
    /// </summary>
    void SetMachines(List<MiteZa.fsettings.Machine> machines);
    List<MiteZa.fsettings.Machine> GetMachines();
    /// <summary>
    /// Returns the index into the machine list; a value outside it means nothing is selected.
    /// </summary>
    int GetSelectedIndex();
    void AddSelectionChangedHandler(EventHandler handler);
    void AddDoubleClickHandler(EventHandler handler);
    void AddProfileChangedHandler(EventHandler handler);
    void AddRefreshHandler(EventHandler handler);
    /// <summary>
    /// Presenters should disable move up on the first row and move down on the last.
    /// </summary>
    void SetMoveUpEnabled(bool enabled);
    void SetMoveDownEnabled(bool enabled);
    void SetStatusText(string text);
    /// <summary>
    /// Displays only the count given and computes nothing from the machines.
    /// </summary>
    void SetLayerCount(int count);
}
