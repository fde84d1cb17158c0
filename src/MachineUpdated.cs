/// <summary>
/// Published when a machine was updated; Text tells which.
/// </summary>
internal sealed class MachineUpdated : IPrintable
{
	public MachineUpdated(string text)
	{
		Text = text;
	}

	public string Text { get; }
}
