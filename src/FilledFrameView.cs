/*
 * Toolbar command, bound to F7, that switches the view to filled rendering. On execute it resets
 * the panel toggles, sets the workspace default view style to Filled, checks itself and redraws
 * the canvas.
 */
using System;

/// <summary>
/// Filled frame: draws the mesh including all triangles.
/// </summary>
[Command(SettingsCategory.View, "Filled frame: draws the mesh including all triangles.", 0)]
internal sealed class FilledFrameView : PanelResetter
{
	public FilledFrameView() : base("Filled frame") 
	    {
	        this.SetDescription("Filled frame: draws the mesh including all triangles.");
	        this.SetToolTip("Filled frame: draws the mesh including all triangles.");
	        this.SetImage(BitmapCache.GetCachedBitmap021());
	        this.SetShortcut(MiteZa.fservices.KeyService.FKey.F7);
	    }

	    protected override void OnExecute(EventArgs e)
	    {
	        base.OnExecute(e);
	        ResetPanels();      
	        Workspace.DefaultViewStyle = ViewStyle.Filled;
	        SetChecked(true);   
	        AppHost.GetStorage().Canvas.Redraw(false);     
	    }

}
