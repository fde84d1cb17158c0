/*
 * Provides a checkable Supports command that switches to the utility tool when executed. It can
 * also add a single beam between two points picked on the canvas, using an add-support command run
 * through the workspace's prop operations between entering and leaving edit mode.
 */
using System;
using System.Linq;

[Command(SettingsCategory.Supports,
    "The internal props can be used to support narrow area's between to sections of a part. They generate a single beam connecting part to part.", 0)]
internal sealed class InternalPropsTool : SkinReset {
    public InternalPropsTool() : base("Platform mod support") {
        SetImage(AppHost.GetNavigator().LoadBitmap("platform_closure.png"));
        SetCategory("Supports");
        SetCheckable(true);
        AddedInVersion = 1038;
        SetImage(BitmapCache.GetCachedBitmap041());
    }

    protected override void OnExecute(EventArgs e) {
        base.OnExecute(e);
        SetActiveTool(Workspace.ToolKind.enUtility);
    }

    public void AddInternalProp() {
        // Exactly two picked points are required, and any other count falls through to the info
        // message. The model comes from the first point only. The beam name counts the model's
        // existing BaseSpruce props plus one, so a model with three gets number 4.
        if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() == 2) {
            ItemCommands.EnterEditMode();
            Workspace.ClearSelection();
            var source = AppHost.GetStorage().Canvas.PickedPoints.GetItems().First();
            var pen = AppHost.GetStorage().Canvas.PickedPoints.GetItems().Last();
            var stlModObj = source.Model;
            var prop = new SupportInternalModeSetting(ResourceStrings.GetBeamName() + " " + (stlModObj.GetProps().OfType<BaseSpruce>().Count() + 1),
                stlModObj, source.Start, pen.Start, null);
            Workspace.PropOperations.Do(new AddSupportCommand(stlModObj, prop), false);
            AppHost.GetStorage().Canvas.Redraw(false);
            ItemCommands.ExitEditMode();
            return;
        }

        AppHost.GetTheme().ShowInfo(ResourceStrings.No2PointsForProp());
    }
}
