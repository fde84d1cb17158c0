/*
 * Form contract for a list of machine profiles. The list is filled from FMachineListDto items or
 * plain names. Selection is read and written as a string, while GetMachineIds returns Guids.
 * Add/Remove pairs attach handlers for add, edit, delete, selection, refresh, import and export.
 */
using System;
using System.Collections.Generic;
using MiteZa.fsettings;

public interface IMachineListView2 : IInteractive, IFormHost {
    void SetMachines(List<FMachineListDto> value);

    void AddCheckedHandler(EventHandler value);

    /// <summary>
    /// Machines are identified by Guid here but selected by string through GetSelectedMachine.
    /// </summary>
    List<Guid> GetMachineIds();

    void AddMachineAddHandler(EventHandler value);

    void RemoveMachineAddHandler(EventHandler value);

    void AddMachineEditHandler(EventHandler value);

    void RemoveMachineEditHandler(EventHandler value);

    void AddMachineDeleteHandler(EventHandler value);

    void RemoveMachineDeleteHandler(EventHandler value);

    string GetSelectedMachine();

    void SetSelectedMachine(string value);

    void AddSelectionHandler(EventHandler value);

    void RemoveSelectionHandler(EventHandler value);

    void AddRefreshHandler(EventHandler value);

    void RemoveRefreshHandler(EventHandler value);

    void SetMachineNames(List<string> value);

    int GetMachineCount();

    void AddImportHandler(EventHandler value);

    void RemoveImportHandler(EventHandler value);

    void AddExportHandler(EventHandler value);

    void RemoveExportHandler(EventHandler value);

    /// <summary>
    /// Display switches follow: busy, editable, read-only, multi-select and sortable flags, plus
    /// column count, filter text and the message shown for an empty list.
    /// </summary>
    void SetIsBusy(bool value);

    bool GetIsEditable();

    void SetIsEditable(bool value);

    void SetColumnCount(int value);

    void SetIsMultiSelect(bool value);

    void SetFilterText(string value);

    void SetIsSortable(bool value);

    bool GetIsReadOnly();

    void SetIsReadOnly(bool value);

    void SetEmptyMessage(string value);
}
