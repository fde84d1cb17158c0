/*
 * Declares an interactive, form-hosted item source with keywords, a label, a priority and an
 * items-changed notification.
 */
using System;
using System.Collections.Generic;

public interface IItemSource : IInteractive, IFormHost
{
    void SetKeywords(List<string> p0);

    void AddItemsChanged(EventHandler p0);

    void RemoveItemsChanged(EventHandler p0);

    int GetPriority();

    string GetLabel();

    void SetLabel(string p0);
}
