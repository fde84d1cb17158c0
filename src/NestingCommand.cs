/*
 * Registers the Move-category nesting command. Its constructor sets the text, tooltip and image
 * from the string table and enables the command. Executing it opens a NestingPresenter in the
 * profile service view.
 */
using System;

[Command(SettingsCategory.Move, "There are 2 nesting algoritms included in the program. The first is a regular rectangular algoritm that is fast. It uses the bounding box of each object to place objects. The second is a more advanced irregular shape algoritm. This algoritm determines how irregular shaped parts are best positioned together to minimize the total area. You can give in how many rotations per part should be tried. More rotations means equally more computation time. ", 0)]
sealed class NestingCommand : CommandBase
{
    public NestingCommand() : base(StringTable.GetString(-1394806353))
    {
        this.SetText(StringTable.GetString(-1394861176));
        this.SetToolTip(StringTable.GetString(-1394861208));
        this.SetImage(BitmapCache.GetCachedBitmap033());
        this.SetEnabled(true);
    }

    protected override void OnExecute(EventArgs e)
    {
        // The base handler runs before the tool check.
        base.OnExecute(e);
        // The settings view opens only when nui<NestingPresenter>() returns true. The advanced flag passed to NestingPresenter
        // follows the current UIStyle.
        if (AppHost.GetStorage().IsActiveTool<NestingPresenter>())
        {
            // The same profile service object serves as the presenter's view and as the host
            // passed to ShowTool.
            IPrintSettingsView2 x = AppHost.Host.GetProfileService();
            NestingPresenter presenter = new NestingPresenter(x, Workspace.GetSettings().UIStyle == MiteZa.code.UIStyle.Advanced);
            this.ShowTool(presenter, x);
        }
    }
}
