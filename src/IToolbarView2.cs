/*
 * Editor view contract with click handlers for new, open and save, and CellEventArgs handlers for
 * selection changes and for items added, removed or moved. It also holds an item count, a selected
 * index, an input mode and an IUndoStack.
 */
using System;

public interface IToolbarView2 {
    void AddNewClickHandler(EventHandler value);

    void RemoveNewClickHandler(EventHandler value);

    void AddOpenClickHandler(EventHandler value);

    void RemoveOpenClickHandler(EventHandler value);

    void AddSaveClickHandler(EventHandler value);

    void RemoveSaveClickHandler(EventHandler value);

    void AddSelectionChangedHandler(EventHandler<CellEventArgs> value);

    void RemoveSelectionChangedHandler(EventHandler<CellEventArgs> value);

    void AddItemAddedHandler(EventHandler<CellEventArgs> value);

    void RemoveItemAddedHandler(EventHandler<CellEventArgs> value);

    void AddItemRemovedHandler(EventHandler<CellEventArgs> value);

    void RemoveItemRemovedHandler(EventHandler<CellEventArgs> value);

    void AddItemMovedHandler(EventHandler<CellEventArgs> value);

    void RemoveItemMovedHandler(EventHandler<CellEventArgs> value);

    int GetItemCount();

    void SetItemCount(int value);

    int GetSelectedIndex();

    void SetSelectedIndex(int value);

    void SetInputMode(InputMode value);

    /// <summary>
    /// The undo stack is supplied from outside through SetUndoStack and read back here.
    /// </summary>
    IUndoStack GetUndoStack();

    void SetUndoStack(IUndoStack value);

    void ClearItems();

    void RefreshToolbar();

    /// <summary>
    /// ReleaseResources and Dispose are separate calls, and this interface does not extend
    /// IDisposable, so a using block cannot call Dispose through it.
    /// </summary>
    void ReleaseResources();

    void Dispose();
}
