/// <summary>
/// Undoable move of a linked copy: the constructor stores a matrix and its inverse, Redo and Apply
/// pass the matrix's translation to the copy's Transform, and Undo passes the inverse's
/// translation. Only the translation part of either matrix is used.
/// </summary>
internal sealed class LinkedCopyCommand : ActionBase2, Component {
    private Matrix4 sourceTransform;
    private Matrix4 inverseTransform;
    private MiteZa.fobject.FLinkedCopy linkedCopy;
    public LinkedCopyCommand(Matrix4 component, MiteZa.fobject.FLinkedCopy fobByUser)
    {
        sourceTransform = component;
        linkedCopy = fobByUser;
        inverseTransform = component.Inverted();
    }
    public void Redo()
        => ApplyTransform(sourceTransform);

    public void Undo()
        => ApplyTransform(inverseTransform);

    public void Apply()
        => Redo();

    private void ApplyTransform(Matrix4 transformation)
    {
        Vector33 t = transformation.GetTranslation();
        linkedCopy.Transform(t.X, t.Y, t.Z);
    }

    public string GetDescription()
        => StringTable.Get(-1394804065);
}
