using System;

/// <summary>
/// Scope for one session; call SetCompleted before Dispose to mark success.
/// </summary>
public interface ISessionScope : IDisposable
{
    void SetCompleted(bool completed);
    /// <summary>
    /// The new keyword hides IDisposable.Dispose, so the call goes through this interface.
    /// </summary>
    new void Dispose();
    bool IsCompleted();
    bool IsCancelled();
    void SetMessage(string message);
}
