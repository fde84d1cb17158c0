using System;

public interface IFormHost {
    void ShowDialog();

    void Show();

    void Close();

    object Invoke(Delegate method);

    /// <summary>
    /// Check this before touching the form. When it is true, marshal the work through
    /// Invoke.
    /// </summary>
    bool InvokeRequired { get; }

    bool IsHandleCreated();

    bool IsDisposed();

    void Dispose();
}
