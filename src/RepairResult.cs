using System.Collections.Generic;

/// <summary>
/// What a mesh repair hands back: one undoable batch that swaps in the repaired meshes, and the
/// report lines shown in the repair panel.
/// </summary>
internal sealed class RepairResult
{
	private readonly ActionBatch command = new ActionBatch();

	private readonly List<string> messages = new List<string>();

	public ActionBatch GetCommand()
	{
		return command;
	}

	public List<string> GetMessages()
	{
		return messages;
	}
}
