using System;

/// <summary>
/// Information is summed when several parts are selected, as the command text states.
/// </summary>
[Command("Show part info", SettingsCategory.Edit, "Will show the part info for the selected parts. When multiple parts are selected it will sum information.\nWhen no tool is loaded in the toolbox this will show automatically when selecting a part.", 0)]
internal sealed class PartInfoTool : CommandBase {
    public PartInfoTool() : base(StringTable.lkx(-1394806091)) {
        SetText(StringTable.lkx(-1394837396));
        SetToolTip(StringTable.lkx(-1394837396));
        SetImage(BitmapCache.GetCachedBitmap125());
    }

    /// <summary>
    /// Builds a view over the current context and hands both to ShowTool once the base activation has
    /// run.
    /// </summary>
    protected override void OnExecute(EventArgs e) {
        base.OnExecute(e);
        IPayloadHolder context = AppHost.Host.GetNotificationService();
        SelectionSummary view = new SelectionSummary(context);
        ShowTool(view, context);
    }
}
