/*
 * Checkable command that switches the workspace to the SprueStar tool. Apply turns the canvas's
 * picked points into supports: it builds a SupportBuilder from every pick's Start point, runs an
 * AddSupportCommand through the scene, then clears the picks and returns to no tool. With no
 * picks, Apply does nothing and the tool stays active.
 */
using System;
using System.Linq;
using MiteZa.objects;

sealed class SprueStarCommand : CommandBase
{
    public SprueStarCommand() : base(StringTable.GetString(-1394787921))
    {
        this.SetText(StringTable.GetString(-1394843239));
        this.SetToolTip(StringTable.GetString(-1394843239));
        this.SetImage(BitmapCache.GetCachedBitmap093());
        this.SetCheckable(true);
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        this.SetActiveTool(Workspace.ToolKind.SprueStar);
    }

    public void Apply()
    {
        if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() > 0)
        {
            Workspace.NotifyEditorSupportChanged();
            // Every picked point is attached to the model of the first pick.
            StlModel model = AppHost.GetStorage().Canvas.PickedPoints.GetItems().First<NodeInput>().Model;
            StlModel objectx = model;
            SupportBuilder builder = new SupportBuilder(objectx, AppHost.GetStorage().Canvas.PickedPoints.GetItems().Select(delegate (NodeInput a)
            {
                return a.Start;
            }).ToList<Vector33>(), null);
            Workspace.Scene.ExecuteCommand(new AddSupportCommand(model, builder), false);
            AppHost.GetStorage().Canvas.ClearPicks();
            this.SetActiveTool(Workspace.ToolKind.None);
        }
    }
}
