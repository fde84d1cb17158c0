/*
 * Selector form contract in which the caller supplies a list of model items, reads or sets the
 * selected item, and subscribes to selection-changed and items-changed notifications. A name and a
 * caption can also be set.
 */
using System;
using System.Collections.Generic;

public interface IItemSelector : IInteractive, IFormHost
{
    string GetName();
    void SetName(string value);
    void SetCaption(string value);
    IModelItem GetSelectedItem();
    void SetSelectedItem(IModelItem value);
    void SetItems(List<IModelItem> value);
    void AddSelectionChanged(EventHandler handler);
    void RemoveSelectionChanged(EventHandler handler);
    void AddItemsChanged(EventHandler handler);
    void RemoveItemsChanged(EventHandler handler);
}
