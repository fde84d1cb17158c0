/*
 * An interactive, form-hosted item exposing an integer state code and its change notification.
 */
using System;

public interface IStatefulItem : IInteractive, IFormHost
{
    int GetStateCode();

    void AddStateChanged(EventHandler p0);

    void RemoveStateChanged(EventHandler p0);
}
