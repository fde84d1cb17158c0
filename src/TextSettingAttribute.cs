/// <summary>
/// A text setting with its default text.
/// </summary>
internal sealed class TextSettingAttribute : ListItemBase
{
	public TextSettingAttribute(string key, string label, SettingTier tier, ModelMesh mesh, string defaultText, bool isReadOnly = false)
		: base(key, label, tier, mesh)
	{
		DefaultText = defaultText;
		IsReadOnly = isReadOnly;
	}

	public string DefaultText { get; set; }
}
