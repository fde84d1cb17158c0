using System;

/// <summary>
/// transparent view mode action
/// </summary>
[Command(SettingsCategory.View, "draws the mesh transparent. In this mode you can only select supports/infills/holes etc. but not the mesh it self. This helps you to select difficult to select parts. After several commands (hollowing/infill) the program switches to transparent view mode in order to show you the generated features", 0)]
sealed class TransparentViewCommand : PanelResetter
{
    /// <summary>
    /// constructor
    /// </summary>
    public TransparentViewCommand() : base("F8")
    {
        // F8 is passed both to the base constructor and to the key setter below; change both
        // together.
        base.__n4c6731ffd73cfe568e5ec642("transparent_16x16.png");
        base.__nd6d022481dfdfb593a230239("transparent_16x16.png");
        base.__n1b779ccf08241e30e9e18706(BitmapCache.GetCachedBitmap022());
        base.__n96393220e94fb667439825c3(MiteZa.fservices.KeyService.FKey.F8);
        base.__nf7c522cc4a7cc59ceefaa53d(true);
    }
    /// <summary>
    /// show transparent
    /// </summary>
    /// <param name="e"></param>
    protected override void OnInitialized(EventArgs e)
    {
        base.OnInitialized(e);
        this.ResetPanels();
        // The view style is set on the Workspace, so it stays in effect for every part until
        // another command changes it.
        Workspace.DefaultViewStyle = ViewStyle.Transparent;
        this.__nfa7175357b489c8dcdc0dd08(true);
        AppHost.GetStorage().ntx.uan(false);
    }
}
