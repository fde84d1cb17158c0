/// <summary>
/// A list-item setting whose optional last constructor flag becomes its IsReadOnly value, false by
/// default.
/// </summary>
internal sealed class BoolSettingAttribute : ListItemBase
{
    public BoolSettingAttribute(string fullpath, string name, SettingTier tier, ModelMesh mesh, bool DLP = false)
        : base(fullpath, name, tier, mesh)
    {
        IsReadOnly = DLP;
    }
}
