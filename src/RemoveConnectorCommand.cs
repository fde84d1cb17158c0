using MiteZa.objects;

/// <summary>
/// Undo step: takes an attachment (such as a support-feet connector) off a part; the reverse of
/// AddSupportCommand.
/// </summary>
internal sealed class RemoveConnectorCommand : ActionBase2, Component
{
	private readonly AddSupportCommand add;

	public RemoveConnectorCommand(StlModel model, AttachableBase attachment)
	{
		add = new AddSupportCommand(model, attachment);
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
