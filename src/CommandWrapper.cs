/// <summary>
/// Undo step: adds a picked item to the scene's shapes (the reverse of ItemChangeCommand).
/// </summary>
internal sealed class CommandWrapper : ActionBase2, Component
{
	private readonly NodeInput item;

	public CommandWrapper(NodeInput item)
	{
		this.item = item;
	}

	public void Redo()
	{
		AppHost.GetStorage().Canvas.PickedPoints.Add(item);
		MessageBus.GetInstance().Publish(new DocumentLoadedEvent(item));
	}

	public void Undo()
	{
		AppHost.GetStorage().Canvas.PickedPoints.Remove(item);
		MessageBus.GetInstance().Publish(new DocumentLoadedEvent(item));
	}

	public void Apply()
	{
		Redo();
	}

	public string GetDescription()
	{
		return "Added a point to " + item.Model.GetLabel();
	}
}
