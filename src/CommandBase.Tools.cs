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

	/// <summary>
	/// Shows tool (a tool panel's presenter) with its view in the main window's tool panel.
	/// </summary>
	protected void ShowTool(IReadableSource tool, IRefreshable view)
	{
		AppHost.GetStorage().ActivateTool(tool, view);
	}
}
