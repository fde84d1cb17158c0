/// <summary>
/// Undoable action that selects the item with the stored index in a given support; Undo deselects
/// it and Apply simply runs Redo. Both directions invalidate the mesh, supports and slices of the
/// support's model when it has one, then redraw the workspace. The description joins a table string
/// with the support's name.
/// </summary>
internal sealed class SupportActivator : ActionBase2, Component
{
    private BaseSpruce _support;
    private uint _index;

    public SupportActivator(BaseSpruce support, uint index)
    {
        _support = support;
        _index = index;
    }

    public void Redo()
    {
        _support.SelectById(_index);

        if (_support.Model() != null)
        {
            Workspace.Current.InvalidateMesh(_support.Model());
            Workspace.Current.InvalidateSupports(_support.Model());
            Workspace.Current.InvalidateSlices(_support.Model());
        }

        Workspace.Redraw();
    }

    public void Undo()
    {
        _support.DeselectById(_index);

        if (_support.Model() != null)
        {
            Workspace.Current.InvalidateMesh(_support.Model());
            Workspace.Current.InvalidateSupports(_support.Model());
            Workspace.Current.InvalidateSlices(_support.Model());
        }

        Workspace.Redraw();
    }

    public void Apply()
    {
        Redo();
    }

    public string GetDescription()
    {
        return StringTable.Get(-1394804029) + _support.GetName();
    }
}
