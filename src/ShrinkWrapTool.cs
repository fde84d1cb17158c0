/*
 * Defines a mesh-category command for shrink wrapping. On execution it runs the base handling,
 * then may build a ShrinkWrapHandler form from the host's menu service and show it.
 */
using System;

[Command(SettingsCategory.Mesh, "\nThe shrink wrap function will attempt to wrap your mesh inside a new mesh closely approximating the surface of the existing mesh. With the accuracy parameter you control the size of the sampling grid that is used to generate the replacement surface. The program indicates what your approximate mesh triangle size will be with the used accuracy setting. If your accuracy is low the calculation goes faster. Please note that if your accuracy is to low you might lose detail\n", 0)]
internal sealed class ShrinkWrapTool : CommandBase
{
	public ShrinkWrapTool()
		: base(StringTable.Get(-1394787720))
	{
		SetGroup(StringTable.Get(-1394837100));
		SetToolTip(StringTable.Get(-1394837117));
		SetImage(BitmapCache.GetCachedBitmap096());
	}

	protected override void OnExecute(EventArgs a)
	{
		base.OnExecute(a);
		// The form is created only when the storage's IsActiveTool check for ShrinkWrapHandler
		// returns true; otherwise execution ends after the base call. The same view object is
		// handed to both the form constructor and ShowTool.
		if (AppHost.GetStorage().IsActiveTool<ShrinkWrapHandler>())
		{
			IPrintSettingsView currentActiveView = AppHost.Host.GetMenuService();
			ShrinkWrapHandler form = new ShrinkWrapHandler(currentActiveView);
			ShowTool(form, currentActiveView);
		}
	}
}
