/// <summary>
/// Undoable action that removes a NodeInput from the canvas's PickedPoints on Apply or Redo and
/// adds it back on Undo, publishing a DocumentLoadedEvent for that target after each change;
/// GetDescription names the target's model.
/// </summary>
internal sealed class ItemChangeCommand :
	ActionBase2, Component
{
	private NodeInput target;

	public ItemChangeCommand(NodeInput profile)
	{
		SetTarget(profile);
	}

	public NodeInput GetTarget()
	{
		return target;
	}

	public void SetTarget(NodeInput value)
	{
		target = value;
	}

	public void Redo()
	{
		AppHost.GetStorage().Canvas.PickedPoints.Remove(GetTarget());
		MessageBus.GetInstance().Publish(new DocumentLoadedEvent(GetTarget()));
	}

	public void Undo()
	{
		AppHost.GetStorage().Canvas.PickedPoints.Add(GetTarget());
		MessageBus.GetInstance().Publish(new DocumentLoadedEvent(GetTarget()));
	}

	public void Apply()
	{
		Redo();
	}

	public string GetDescription()
	{
		return "Changed PrintProfile to " + GetTarget().Model.GetName();
	}
}
