/// <summary>
/// A line for the log, sent through MessageBus.
/// </summary>
internal sealed class LogMessage : IPrintable
{
	public LogMessage(string text)
	{
		Text = text;
	}

	public string Text { get; }
}
