using MiteZa.objects;

/// <summary>
/// Undo step: adds a connector point to a part's supports.
/// </summary>
internal sealed class LinkCommand : ActionBase2, Component
{
	private readonly StlModel model;

	private readonly SupportNode2 connector;

	public LinkCommand(StlModel model, SupportNode2 connector)
	{
		this.model = model;
		this.connector = connector;
	}

	public void Redo()
	{
		model.Supports.GetItems().Add(connector);
		Workspace.Scene.AddPendingRebuild(model);
	}

	public void Undo()
	{
		model.Supports.GetItems().Remove(connector);
		Workspace.Scene.AddPendingRebuild(model);
	}

	public void Apply()
	{
		Redo();
	}

	public string GetDescription()
	{
		return "Added a connector to " + model.GetLabel();
	}
}
