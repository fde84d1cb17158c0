/*
 * Log panel view that takes an untyped log source and handlers for clearing the log.
 */
using System;

public interface ILogView : IRefreshable, IUiDispatcher {
    void SetLogSource(object value);
    void AddLogClearHandler(EventHandler value);
    void RemoveLogClearHandler(EventHandler value);
}
