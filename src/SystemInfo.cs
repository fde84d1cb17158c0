using System;
using System.Collections.Generic;

/// <summary>
/// The diagnostics summary: the graphics driver's strings, then the in-memory log, one item a line.
/// </summary>
internal sealed class SystemInfo
{
	public string GetSummary()
	{
		var lines = new List<string>
		{
			AppHost.GetClock().GetString(StringName.Vendor),
			AppHost.GetClock().GetString(StringName.Version),
			AppHost.GetClock().GetString(StringName.Renderer),
			AppHost.GetClock().GetString(StringName.ShadingLanguageVersion)
		};
		lines.AddRange(DrawHub.LogLines);
		return string.Join(Environment.NewLine, lines);
	}
}
