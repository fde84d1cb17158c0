/*
 * Describes a form-hosted client for a connection: an online flag, port, host name, retry count,
 * session goal, annotations, progress and state, plus busy, faulted and running checks. Each
 * change notification comes as an Add/Remove method pair taking an EventHandler rather than as a
 * C# event.
 */
using System;
using System.Collections.Generic;

public interface IConnectionClient : IFormHost
{
    bool IsConnected();

    void SetConnected(bool p0);

    void AddOnlineChanged(EventHandler p0);

    void RemoveOnlineChanged(EventHandler p0);

    int GetPortNumber();

    void SetPortNumber(int p0);

    void AddTimeoutChanged(EventHandler p0);

    void RemoveTimeoutChanged(EventHandler p0);

    OptimizationGoal GetSession();

    void AddSessionChanged(EventHandler p0);

    void RemoveSessionChanged(EventHandler p0);

    string GetHostName();

    void AddErrorChanged(EventHandler p0);

    void RemoveErrorChanged(EventHandler p0);

    List<SupportEntry> GetAnnotations();

    void SetAnnotations(List<SupportEntry> p0);

    Anchor GetState();

    float GetProgress();

    int GetRetryCount();

    void SetRetryCount(int p0);

    bool IsBusy();

    bool IsFaulted();

    /// <summary>
    /// These setters have no matching getters here, so their values cannot be read back through
    /// this interface.
    /// </summary>
    void SetServerName(string p0);

    void SetBufferSize(int p0);

    void SetVerbose(bool p0);

    void SetTraceEnabled(bool p0);

    void SetLogEnabled(bool p0);

    void AddProgressChanged(EventHandler p0);

    void RemoveProgressChanged(EventHandler p0);

    void AddStateChanged(EventHandler p0);

    void RemoveStateChanged(EventHandler p0);

    void AddCompleted(EventHandler p0);

    void RemoveCompleted(EventHandler p0);

    bool IsRunning();
}
