/// <summary>
/// Extends the base list item with a settable free-text Note, empty unless given.
/// </summary>
internal sealed class LabeledItem : ListItemBase
{
    public LabeledItem(string key, string label, SettingTier tier, ModelMesh mesh, string note = "") : base(key, label, tier, mesh)
    {
        Note = note;
    }

    public string Note { get; set; }
}
