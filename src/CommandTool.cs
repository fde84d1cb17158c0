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
	/// step.
	/// </summary>
	protected void MoveToHeight(float height)
	{
		ActionBatch batch = new ActionBatch();
		foreach (StlModel part in Workspace.GetSelectedParts())
		{
			batch.Add(new StyleApplier(part, height - part.GetMinZ(), false));
		}
		Workspace.Scene.ExecuteCommand(batch, false);
	}
}
