/*
 * Disposable dialog-style model. ShowDialog takes an item, a caption, a body, a completion
 * callback and a prompt handler, and returns a string. Separate getters and setters expose the
 * same caption, body, callback and prompt. Items, labels and a description can also be read.
 */
using System;
using System.Collections.Generic;

internal interface DocumentModel : IDisposable {
    bool GetHasResult();
    CompletionCallback GetCallback();
    void SetCallback(CompletionCallback value);
    LogMessageHandler GetPrompt();
    void SetPrompt(LogMessageHandler value);
    string ShowDialog(DocumentItem item, string caption, string body, CompletionCallback callback, LogMessageHandler prompt);
    void Reset();
    string GetBody();
    void SetBody(string value);
    string GetCaption();
    void SetCaption(string value);
    void Close();
    List<DocumentItem> GetItems();
    string GetDescription();
    List<string> GetLabels();
    string FormatMessage(string value);
}
