using System;
using System.Text;
using SkiaSharp;

[Command(SettingsCategory.Slice, "\n        The print checks command allows you to run a number of print checks. You can use this if you don't want these checks, like cups\nisland or intersections to be calculated live while you edit. This can save calculation time when working with large files. \n\n", 0)]
internal sealed class PrintChecksCommand : CommandBase
{
    public PrintChecksCommand()
        : base(StringTable.GetString(-1394787382))
    {
        __n4c6731ffd73cfe568e5ec642(StringTable.GetString(-1394865402));
        __nd6d022481dfdfb593a230239(StringTable.GetString(-1394865932));
        __n1b779ccf08241e30e9e18706(BitmapCache.GetCachedBitmap086());
        xsa = 1038;
    }

    /// <summary>
    /// On activation, an avu is built around the host's dimensional control only when
    /// nui&lt;avu&gt;() is true, and both are passed to xsv.
    /// </summary>
    protected override void OnActivate(EventArgs e)
    {
        base.OnActivate(e);
        if (AppHost.GetStorage().nui<avu>())
        {
            IDimensionalControl item = AppHost.Host.GetBuildPlateService();
            avu item2 = new avu(item);
            xsv(item2, item);
        }
    }
}
