/// <summary>
/// The part of CommandBase that works on the workspace.
/// </summary>
public abstract partial class CommandBase
{
	/// <summary>
	/// Makes kind the workspace's current tool (the same kind again leaves the tool).
	/// </summary>
	protected void SetActiveTool(Workspace.ToolKind kind)
	{
		Workspace.ChangePrintStage(kind, false);
	}
}
