/*
 * Shows a list of command items that callers replace, read back and select, with handlers for
 * selection changes and item activation.
 */
using System;
using System.Collections.Generic;

public interface IConfigListView : IInteractive, IFormHost
{
    void SetItems(List<ICommandItem> items);
    List<ICommandItem> GetItems();
    void SetSelectedItems(List<ICommandItem> items);
    void AddSelectionChangedHandler(EventHandler handler);
    void AddItemActivatedHandler(EventHandler handler);
}
