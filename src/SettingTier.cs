/// <summary>
/// The settings page or file kind a setting belongs to (ListItemBase.Scope). The settings' attributes
/// name four pages otherwise than the options dialog does: Viewport is the interface page, Appearance
/// the display pages, Supporting the support page and ImportOptions the import page.
/// </summary>
public enum SettingTier
{
	General,
	Interface,
	Appearance = Display,
	Display = 3,
	Viewport = Interface,
	Graphics = 5,
	Slicing,
	Support,
	Supporting = Support,
	Import = 9,
	ImportOptions = Import,
	Export = 11
}
