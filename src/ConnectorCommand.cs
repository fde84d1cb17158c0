using MiteZa.objects;

/// <summary>
/// Undo step: removes a picked connector point from a part's supports; the reverse of LinkCommand.
/// </summary>
internal sealed class ConnectorCommand : ActionBase2, Component
{
	private readonly LinkCommand add;

	public ConnectorCommand(StlModel model, SupportNode2 connector)
	{
		add = new LinkCommand(model, connector);
	}

	public void Redo()
	{
		add.Undo();
	}

	public void Undo()
	{
		add.Redo();
	}

	public void Apply()
	{
		Redo();
	}

	public string GetDescription()
	{
		return "Removed: " + add.GetDescription();
	}
}
