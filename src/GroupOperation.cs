/// <summary>
/// Undo step that takes a part off the platform (Apply, Redo) and puts it back (Undo), as when a
/// part is replaced by its pieces.
/// </summary>
sealed class GroupOperation : ActionBase2, Component
{
    private readonly StlModel model;

    public GroupOperation(StlModel model)
    {
        this.model = model;
    }

    public void Apply()
    {
        Redo();
    }

    public void Redo()
    {
        Workspace.Parts.Remove(model);
        Workspace.Scene.AddPendingUpdate(model);
        Workspace.Scene.AddPendingRefresh(model);
    }

    public void Undo()
    {
        Workspace.Parts.Add(model);
        Workspace.Scene.AddPendingUpdate(model);
        Workspace.Scene.AddPendingRefresh(model);
    }

    public string GetDescription()
    {
        return model.GetLabel();
    }
}
