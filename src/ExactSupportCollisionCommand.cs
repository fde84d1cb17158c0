/// <summary>
/// Toggles the workspace setting for exact support-to-part intersection, then updates this
/// command's image and checked state, invalidates every loaded model's supports and redraws the
/// canvas. RefreshState only reads the setting, so the constructor calls it to show the current
/// value.
/// </summary>
[Command(SettingsCategory.View, "This command allows you to toggle the exact calculation of intersections from support structures with your part. For larger parts this calculation will be slower and can also be used from the 'print checks' command to run it just before printing.", 0)]
internal sealed class ExactSupportCollisionCommand : CommandBase
{
    protected override void OnExecute(System.EventArgs e)
    {
        base.OnExecute(e);
        // XOR with true negates the boolean, so each execution flips the setting.
        Workspace.GetSettings().CalculateExactPartSupportCollision = true ^ Workspace.GetSettings().CalculateExactPartSupportCollision;
        this.RefreshState();
        // Supports were built under the old setting, so each model drops them before the redraw.
        foreach (StlModel item in Workspace.Stls)
            item.InvalidateSupports();
        AppHost.GetStorage().Canvas.Redraw(false);
    }

    public override void RefreshState()
    {
        this.SetImage(Workspace.GetSettings().CalculateExactPartSupportCollision ? BitmapCache.GetCachedBitmap076() : BitmapCache.GetCachedBitmap077());
        this.SetChecked(Workspace.GetSettings().CalculateExactPartSupportCollision);
    }

    public ExactSupportCollisionCommand() : base(StringTable.Get(-1394789992))
    {
        this.SetToolTip(StringTable.Get(-1394811332));
        this.SetDescription(StringTable.Get(-1394811389));
        this.RefreshState();
        this.AddedInVersion = 1042;
    }
}
