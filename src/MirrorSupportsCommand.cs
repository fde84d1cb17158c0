using System;

/// <summary>
/// The mirror command for supports allows you to mirror supports over a plane. The software will try to fix the supports as accurately 
/// as possible on the model.  
/// </summary>
[Command(SettingsCategory.Supports, "\nThe mirror command for supports allows you to mirror supports over a plane. The software will try to fix the supports as accurately \nas possible on the model.  \n", 0)]
internal sealed class
	MirrorSupportsCommand : CommandBase
{
	public MirrorSupportsCommand()
		: base("Mirror Supports\r\n")
	{
		SetText("Mirror Supports\r\n");
		SetText("Mirror Supports\r\n");
		SetImage(BitmapCache.GetCachedBitmap054());
		AddedInVersion = 1038;
	}

	protected override void OnExecute(EventArgs args)
	{
		base.OnExecute(args);

		// The mirror plane tool is selected first. The action only starts when storage reports
		// that it can run, using the same service instance it was built with.
		Workspace.SelectTool(Workspace.ToolKind.MirrorPlane, false);
		if (AppHost.GetStorage().IsActiveTool<MirrorPlaneAction>())
		{
			IGcodeService selectorPlane = AppHost.Host.GetGcodeService();
			var mirrorTheSupportsCommand = new MirrorPlaneAction(selectorPlane);
			ShowTool(mirrorTheSupportsCommand, selectorPlane);
		}
	}
}
