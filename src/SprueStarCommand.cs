using System;
using System.Linq;
using MiteZa.objects;

sealed class SprueStarCommand : CommandBase
{
    public SprueStarCommand() : base(StringTable.GetString(-1394787921))
    {
        this.__n4c6731ffd73cfe568e5ec642(StringTable.GetString(-1394843239));
        this.__nd6d022481dfdfb593a230239(StringTable.GetString(-1394843239));
        this.__n1b779ccf08241e30e9e18706(BitmapCache.GetCachedBitmap093());
        this.xss(true);
    }

    protected override void __nb4475a1c87e868155b4d446d(EventArgs e)
    {
        base.__nb4475a1c87e868155b4d446d(e);
        this.xsw(Workspace.ToolKind.SprueStar);
    }

    /// <summary>
    /// This runs only when kyf() is above 0. Every picked Start point goes into one builder,
    /// attached to the first input's model. Then uca is called and the tool is reset to None.
    /// </summary>
    public void Apply()
    {
        if (AppHost.GetStorage().ntx.tyi.kyf() > 0)
        {
            Workspace.onu();
            StlModel model = AppHost.GetStorage().ntx.tyi.kyg().First<NodeInput>().Model;
            StlModel objectx = model;
            SupportBuilder builder = new SupportBuilder(objectx, AppHost.GetStorage().ntx.tyi.kyg().Select(delegate (NodeInput a)
            {
                return a.Start;
            }).ToList<Vector33>(), null);
            Workspace.Scene.ExecuteCommand(new AddSupportCommand(model, builder), false);
            AppHost.GetStorage().ntx.uca();
            this.xsw(Workspace.ToolKind.None);
        }
    }
}
