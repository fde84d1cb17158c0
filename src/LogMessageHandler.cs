/// <summary>
/// Callback signature for a log message with its numeric code, level and source string.
/// </summary>
public delegate void LogMessageHandler(string message, int code, int level, string source);
