/// <summary>
/// Completion signal with a success flag, plus an optional result and message that both default to
/// null.
/// </summary>
public delegate void CompletionCallback(bool success, object result = null, string message = null);
