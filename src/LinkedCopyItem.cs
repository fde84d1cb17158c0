using MiteZa.fobject;

/// <summary>
/// Undo step: puts a linked copy into the workspace; the reverse of LinkedCopyHolder.
/// </summary>
internal sealed class LinkedCopyItem : ActionBase2, Component
{
	private readonly FLinkedCopy copy;

	public LinkedCopyItem(FLinkedCopy copy)
	{
		this.copy = copy;
	}

	public void Redo()
	{
		Workspace.LinkedCopies2.Add(copy);
	}

	public void Undo()
	{
		Workspace.LinkedCopies2.Remove(copy);
	}

	public void Apply()
	{
		Redo();
	}

	public string GetDescription()
	{
		return "Added " + copy.GetName();
	}
}
