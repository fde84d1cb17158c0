/*
 * Adds accept and cancel events to a form host, plus replaceable predicates saying whether accept
 * or cancel may go ahead.
 */
using System;

public interface IInteractive : IFormHost
{
    void AddAcceptHandler(EventHandler handler);
    void RemoveAcceptHandler(EventHandler handler);
    void AddCancelHandler(EventHandler handler);
    void RemoveCancelHandler(EventHandler handler);
    Func<bool> GetCanExecute();
    void SetCanExecute(Func<bool> predicate);
    Func<bool> GetCanCancel();
    void SetCanCancel(Func<bool> predicate);
}
