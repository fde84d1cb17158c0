using MiteZa.fobject;

/// <summary>
/// Undo step that puts a linked copy on the platform (Apply, Redo) or takes it off again (Undo).
/// </summary>
sealed class LinkedCopyItem : ActionBase2, Component
{
    private readonly FLinkedCopy copy;

    public LinkedCopyItem(FLinkedCopy copy)
    {
        this.copy = copy;
    }

    public FLinkedCopy GetCopy()
    {
        return copy;
    }

    public void Apply()
    {
        Redo();
    }

    public void Redo()
    {
        Workspace.EnsureUniqueName(copy);
        Workspace.LinkedCopies.Add(copy);
    }

    public void Undo()
    {
        Workspace.LinkedCopies.Remove(copy);
    }

    public string GetDescription()
    {
        return copy.GetLabel();
    }
}
