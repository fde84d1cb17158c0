using System;
using System.Text;
using SkiaSharp;

[Command(SettingsCategory.Slice, "\n        The print checks command allows you to run a number of print checks. You can use this if you don't want these checks, like cups\nisland or intersections to be calculated live while you edit. This can save calculation time when working with large files. \n\n", 0)]
internal sealed class PrintChecksCommand : CommandBase
{
    public PrintChecksCommand()
        : base(StringTable.GetString(-1394787382))
    {
        SetText(StringTable.GetString(-1394865402));
        SetToolTip(StringTable.GetString(-1394865932));
        SetImage(BitmapCache.GetCachedBitmap086());
        AddedInVersion = 1038;
    }

    /// <summary>
    /// On activation, an PrintChecksPresenter is built around the host's dimensional control only when
    /// nui&lt;PrintChecksPresenter&gt;() is true, and both are passed to ShowTool.
    /// </summary>
    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        if (AppHost.GetStorage().IsActiveTool<PrintChecksPresenter>())
        {
            IDimensionalControl item = AppHost.Host.GetBuildPlateService();
            PrintChecksPresenter item2 = new PrintChecksPresenter(item);
            ShowTool(item2, item);
        }
    }
}
