using System;

[Command(SettingsCategory.Move, "This button allows you to quickly move your object to a fixed height from the build platform. You can use absolute translation if you need another specific amount.", 0)]
internal sealed class MoveToHeightButton : CommandTool
{
    #region Constructors

    public MoveToHeightButton() : base("Set Height Low")
    {
        Category(StringTable.GetString(-1394860653));
        Group(StringTable.GetString(-1394860653));
        Icon(BitmapCache.GetCachedBitmap024());
        ModelSelected(true);
    }

    #endregion

    /// <summary>
    /// The height comes from the device's low build table distance, not from user input.
    /// </summary>
    protected override void OnClick(EventArgs e)
    {
        base.OnClick(e);
        MoveToHeight(Workspace.GetDevice().BuildTableDistanceLow);
    }
}
