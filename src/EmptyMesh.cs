/// <summary>
/// A mesh type with no properties of its own that takes part in project serialization. Attach
/// writes base state unless SerializationHelper.SkipBaseState is set, then a zero depth marker, and
/// Detach reads them back in the same order.
/// </summary>
[FlagAttribute((byte)1)]
[ModelTypeAttribute(MiteZa.io.FTypes.FInfillFlattened)]
[FlagAttribute2((byte)0)]
internal sealed class EmptyMesh : AttachableBase, IPropertyHost
{
    public short PropertyCount => 0;

    public void Attach(ISettingSetter serLayout)
    {
        if (!SerializationHelper.SkipBaseState)
        {
            base.Attach(serLayout);
        }
        // The depth marker is written even when base state is skipped, so Detach always expects it
        // in that position.
        SerializationHelper.WriteDepth(serLayout, PropertyCount);
    }

    public void Detach(ISettingsReader deLayout)
    {
        if (!SerializationHelper.SkipBaseState)
        {
            base.Detach(deLayout);
        }
        SerializationHelper.ReadDepth(deLayout);
    }

    public EmptyMesh Duplicate()
    {
        return (EmptyMesh)CloneCore();
    }

    protected override ClonedObject CloneCore()
    {
        EmptyMesh result = (EmptyMesh)base.CloneCore();
        return result;
    }
}
