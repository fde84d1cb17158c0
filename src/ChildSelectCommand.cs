using MiteZa.objects;

/// <summary>
/// Published when an attachment (child) of a model was picked in the 3D view.
/// </summary>
internal sealed class ChildSelectCommand : IPrintable
{
	public StlModel Model;

	public AttachableBase Attachment;

	public ChildSelectCommand(StlModel model, AttachableBase attachment)
	{
		Model = model;
		Attachment = attachment;
	}
}
