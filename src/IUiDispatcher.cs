/*
 * Exposes Invoke with InvokeRequired, disposal and handle-created checks, and a switch for
 * allowing updates.
 */
using System;
using System.Runtime.CompilerServices;

public interface IUiDispatcher
{
    object Invoke(Delegate p0);

    bool InvokeRequired { get; }

    bool IsDisposed();

    bool IsHandleCreated();

    void SetAllowUpdate(bool p0);
}
