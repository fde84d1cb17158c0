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
        _support.Enable(_index);

        // A support without an owner has no mesh, supports or slices to refresh, but the view is
        // still redrawn.
        if (_support.GetOwner() != null)
        {
            Workspace.Current.InvalidateMesh(_support.GetOwner());
            Workspace.Current.InvalidateSupports(_support.GetOwner());
            Workspace.Current.InvalidateSlices(_support.GetOwner());
        }

        Workspace.Redraw();
    }

    public void Undo()
    {
        _support.Disable(_index);

        if (_support.GetOwner() != null)
        {
            Workspace.Current.InvalidateMesh(_support.GetOwner());
            Workspace.Current.InvalidateSupports(_support.GetOwner());
            Workspace.Current.InvalidateSlices(_support.GetOwner());
        }

        Workspace.Redraw();
    }

    public void Apply()
    {
        Redo();
    }

    public string GetDescription()
    {
        // The description is a localized prefix followed by the support's name.
        return StringTable.Get(-1394804029) + _support.GetName();
    }
}
