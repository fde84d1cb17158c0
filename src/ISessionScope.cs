using System;

/// <summary>
/// A background job as the workspace holds it: started, stopped or cancelled, given its result message, disposed.
/// </summary>
public interface ISessionScope : IDisposable
{
    void Start(bool synchronous);

    void Cancel();

    void Stop();
    /// <summary>
    /// The new keyword hides IDisposable.Dispose, so the call goes through this interface.
    /// </summary>
    new void Dispose();
    bool IsCompleted();
    bool IsCancelled();
    void SetMessage(string message);
}
