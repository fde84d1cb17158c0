/// <summary>
/// Callback that takes a success flag and an optional message defaulting to null.
/// </summary>
public delegate void StatusCallback(bool success, string message = null);
