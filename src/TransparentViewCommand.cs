/*
 * Switches the default view to transparent when triggered from the View category or with F8. On
 * execute it resets the panels, sets Workspace.DefaultViewStyle to Transparent, marks the command
 * as checked and redraws the canvas. The command is enabled from construction.
 */
using System;

/// <summary>
/// transparent view mode action
/// </summary>
[Command(SettingsCategory.View, "draws the mesh transparent. In this mode you can only select supports/infills/holes etc. but not the mesh it self. This helps you to select difficult to select parts. After several commands (hollowing/infill) the program switches to transparent view mode in order to show you the generated features", 0)]
sealed class TransparentViewCommand : PanelResetter
{
    /// <summary>
    /// constructor
    /// </summary>
    public TransparentViewCommand() : base("F8")
    {
        base.SetText("transparent_16x16.png");
        base.SetToolTip("transparent_16x16.png");
        base.SetImage(BitmapCache.GetCachedBitmap022());
        base.SetShortcut(MiteZa.fservices.KeyService.FKey.F8);
        base.SetEnabled(true);
    }
    /// <summary>
    /// show transparent
    /// </summary>
    /// <param name="e"></param>
    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        this.ResetPanels();
        // The panels are reset before the style changes, and the redraw comes last so the next
        // frame uses the new style.
        Workspace.DefaultViewStyle = ViewStyle.Transparent;
        this.SetChecked(true);
        AppHost.GetStorage().Canvas.Redraw(false);
    }
}
