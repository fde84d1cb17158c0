using MiteZa.objects;

/// <summary>
/// Undo step: adds an attachment (a support, connector, label or other child) to a part.
/// </summary>
internal sealed class AddSupportCommand : ActionBase2, Component
{
	private readonly StlModel model;

	private readonly AttachableBase attachment;

	public AddSupportCommand(StlModel model, AttachableBase attachment)
	{
		this.model = model;
		this.attachment = attachment;
	}

	public void Redo()
	{
		attachment.SetModel(model);
		model.Attachments().Add(attachment);
		QueueUpdates();
	}

	public void Undo()
	{
		model.Attachments().Remove(attachment);
		QueueUpdates();
	}

	public void Apply()
	{
		Redo();
	}

	public string GetDescription()
	{
		return "Added " + attachment.GetLabel() + " to " + model.GetLabel();
	}

	private void QueueUpdates()
	{
		Workspace.Scene.AddPendingUpdate(model);
		Workspace.Scene.AddPendingRefresh(model);
		Workspace.Scene.AddPendingRebuild(model);
	}
}
