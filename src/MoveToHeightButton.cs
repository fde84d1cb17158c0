/*
 * Command that runs the base execute step and then calls MoveToHeight with the current device's
 * BuildTableDistanceLow.
 */
using System;

[Command(SettingsCategory.Move, "This button allows you to quickly move your object to a fixed height from the build platform. You can use absolute translation if you need another specific amount.", 0)]
internal sealed class MoveToHeightButton : CommandTool
{
    #region Constructors

    public MoveToHeightButton() : base("Set Height Low")
    {
        SetCategory(StringTable.GetString(-1394860653));
        SetGroup(StringTable.GetString(-1394860653));
        SetImage(BitmapCache.GetCachedBitmap024());
        RequiresSelection = true;
    }

    #endregion

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        // The device is looked up on each execution, so a device change between clicks takes
        // effect.
        MoveToHeight(Workspace.GetDevice().BuildTableDistanceLow);
    }
}
