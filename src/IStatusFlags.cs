/*
 * Refreshable status view that reports connected, printing, idle and faulted states, with a
 * status-changed notification.
 */
using System;

public interface IStatusFlags : IRefreshable, IUiDispatcher
{
    bool IsConnected();
    bool IsPrinting();
    bool IsIdle();
    bool IsFaulted();
    void AddStatusChanged(EventHandler handler);
    void RemoveStatusChanged(EventHandler handler);
    void SetEnabled(bool value);
}
