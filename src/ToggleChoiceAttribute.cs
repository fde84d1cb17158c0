/// <summary>
/// Extends ListItemBase with a second text. The primary text goes to the base constructor and is
/// also stored here, and both texts stay settable afterwards.
/// </summary>
internal sealed class ToggleChoiceAttribute : ListItemBase
{
	public ToggleChoiceAttribute(string primaryText, string secondaryText, string description, SettingTier tier, ModelMesh mesh) : base(primaryText, description, tier, mesh)
	{
		this.SecondaryText = secondaryText;
		this.PrimaryText = primaryText;
	}

	public string PrimaryText
	{
		get
		{
			return this._primaryText;
		}
		set
		{
			this._primaryText = value;
		}
	}

	public string SecondaryText
	{
		get
		{
			return this._secondaryText;
		}
		set
		{
			this._secondaryText = value;
		}
	}

	private string _primaryText;

	private string _secondaryText;
}
