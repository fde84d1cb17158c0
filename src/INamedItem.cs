/*
 * Lifecycle item that adds a title and a tooltip, each with change notifications, and a pinned
 * flag.
 */
using System;

public interface INamedItem : ILifecycle
{
    string GetTitle();
    void SetTitle(string value);
    void AddTitleChanged(EventHandler handler);
    void RemoveTitleChanged(EventHandler handler);
    string GetTooltip();
    void SetTooltip(string value);
    void AddTooltipChanged(EventHandler handler);
    void RemoveTooltipChanged(EventHandler handler);
    bool IsPinned();
    void SetPinned(bool value);
}
