using System.Collections.Generic;

/// <summary>
/// A view or input mode on the toolbar: of all modes, at most one is checked.
/// </summary>
internal abstract class ModeTool : CommandBase
{
	private static readonly List<ModeTool> modes = new List<ModeTool>();

	protected ModeTool(string id)
		: base(id)
	{
		modes.Add(this);
	}

	protected void ResetModes()
	{
		foreach (ModeTool mode in modes)
		{
			mode.SetChecked(false);
		}
	}

	/// <summary>
	/// Makes this the one checked mode.
	/// </summary>
	protected void ActivateTool()
	{
		ResetModes();
		SetChecked(true);
	}
}
