using System;

public interface IFormHost {
    void Show();

    void Activate();

    void Refresh();

    object InvokeDelegate(Delegate method);

    /// <summary>
    /// Check this before touching the form. When it is true, marshal the work through
    /// InvokeDelegate.
    /// </summary>
    bool InvokeRequired { get; }

    bool GetIsDisposed();

    bool GetIsBusy();

    void Dispose();
}
