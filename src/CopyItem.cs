/*
 * Undoable action that adds a copied STL model to the workspace. Redo prepares the model, adds it
 * to Workspace.Parts and queues an update, refresh and rebuild in the scene. Undo removes the
 * model and queues the same three scene passes.
 */
using MiteZa.objects;

sealed class CopyItem : ActionBase2, Component
{

    private StlModel stl;

    public CopyItem(StlModel a)
    {
        SetStlItem(a);
    }

    public StlModel StlItem()
    {
        return stl;
    }

    public void SetStlItem(StlModel a)
    {
        stl = a;
    }
    public void Redo()
    {
        Workspace.PrepareModel(StlItem());
        Workspace.Parts.Add(StlItem());
        Workspace.Scene.AddPendingUpdate(StlItem());
        Workspace.Scene.AddPendingRefresh(StlItem());
        Workspace.Scene.AddPendingRebuild(StlItem());
    }
    public void Undo()
    {

        bool t = Workspace.Parts.Remove(StlItem());
        Workspace.Scene.AddPendingUpdate(StlItem());
        Workspace.Scene.AddPendingRefresh(StlItem());
        Workspace.Scene.AddPendingRebuild(StlItem());

    }
    /// <summary>
    /// The first application goes through Redo, so applying and redoing behave identically.
    /// </summary>
    public void Apply()
    {
        Redo();
    }
    public string GetDescription()
    {
        return StlItem().GetLabel() + StringTable.GetString(-1394803490);
    }
}
