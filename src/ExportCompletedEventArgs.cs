using System;

/// <summary>
/// Raised to a command when an export finished; carries where the output went.
/// </summary>
internal sealed class ExportCompletedEventArgs : EventArgs
{
	private readonly string outputPath;

	public ExportCompletedEventArgs(string outputPath = null)
	{
		this.outputPath = outputPath;
	}

	public string GetOutputPath()
	{
		return outputPath;
	}
}
