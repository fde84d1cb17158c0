using System;

[Command(SettingsCategory.Move, "There are 2 nesting algoritms included in the program. The first is a regular rectangular algoritm that is fast. It uses the bounding box of each object to place objects. The second is a more advanced irregular shape algoritm. This algoritm determines how irregular shaped parts are best positioned together to minimize the total area. You can give in how many rotations per part should be tried. More rotations means equally more computation time. ", 0)]
sealed class NestingCommand : CommandBase
{
    public NestingCommand() : base(StringTable.GetString(-1394806353))
    {
        this.__n4c6731ffd73cfe568e5ec642(StringTable.GetString(-1394861176));
        this.__nd6d022481dfdfb593a230239(StringTable.GetString(-1394861208));
        this.__n1b779ccf08241e30e9e18706(BitmapCache.GetCachedBitmap033());
        this.__nf7c522cc4a7cc59ceefaa53d(true);
    }

    protected override void __nb4475a1c87e868155b4d446d(EventArgs e)
    {
        base.__nb4475a1c87e868155b4d446d(e);
        // The settings view opens only when nui<xw>() returns true. The advanced flag passed to xw
        // follows the current UIStyle.
        if (AppHost.GetStorage().nui<xw>())
        {
            IPrintSettingsView2 x = AppHost.Host.GetProfileService();
            xw xw = new xw(x, Workspace.onv().UIStyle == MiteZa.code.UIStyle.Advanced);
            this.xsv(xw, x);
        }
    }
}
