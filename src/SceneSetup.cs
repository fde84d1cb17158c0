internal sealed class SceneSetup : SceneBase
{
	protected override void __n96ad68c24d624fef7a1f9edd()
	{
		// Draws a line in the button color along y = 0.9, then a centered half-size box in the
		// text color.
		nwo(0.1f, 0.9f, 0.9f, 0.9f, RenderDefaults.GetButtonColor(), 2f);
		nwg(0.25f, 0.25f, 0.5f, 0.5f, RenderDefaults.GetTextColor(), true, 2f);
	}
}
