using MiteZa.objects;

/// <summary>
/// A command that acts on the selected parts.
/// </summary>
internal abstract class CommandTool : CommandBase
{
	protected CommandTool(string id)
		: base(id)
	{
	}

	/// <summary>
	/// Moves the selected parts up or down so that each one's lowest point stands at height, as one undo
	/// step, as the gumball commits a move.
	/// </summary>
	protected void MoveToHeight(float height)
	{
		Workspace.BeginUndoStep();
		foreach (StlModel part in Workspace.GetSelectedParts())
		{
			part.PlaceOnPlatform(height);
		}
		Workspace.EndUndoStep();
	}
}
