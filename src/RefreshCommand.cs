using System.Collections.Generic;

/// <summary>
/// Published when attachments were activated by a pick and need redrawing.
/// </summary>
internal sealed class RefreshCommand : IPrintable
{
	public List<AttachableBase> Changed;

	public RefreshCommand(List<AttachableBase> changed)
	{
		Changed = changed;
	}
}
