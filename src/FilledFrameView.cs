using System;

/// <summary>
/// Filled frame: draws the mesh including all triangles.
/// </summary>
[Command(SettingsCategory.View, "Filled frame: draws the mesh including all triangles.", 0)]
internal sealed class FilledFrameView : PanelResetter
{
	public FilledFrameView() : base("Filled frame") 
	    {
	        this.Description = "Filled frame: draws the mesh including all triangles.";
	        this.ToolTipText = "Filled frame: draws the mesh including all triangles.";
	        this.uiImage = BitmapCache.GetCachedBitmap021();
	        this.Key = MiteZa.fservices.KeyService.FKey.F7;
	    }

	    protected override void OnLoaded(EventArgs e)
	    {
	        base.OnLoaded(e);
	        ResetPanels();      
	        Workspace.DefaultViewStyle = ViewStyle.Filled;
	        SetChecked(true);   
	        AppHost.GetStorage().viewModeWidget.setcolors(false);     
	    }

}
