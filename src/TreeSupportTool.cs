using System.Linq;

[Command(SettingsCategory.Supports, "The tree support acts similar to the single support. However it has multiple branches that can support multiple parts of the model. It saves material and makes post processing quicker by reducing the amount of feet.", 0)]
internal sealed class TreeSupportTool : SkinReset
{
	public TreeSupportTool()
		: base(StringTable.GetString(-1394792484))
	{
		__n4c6731ffd73cfe568e5ec642(StringTable.GetString(-1394808597));
		__nd6d022481dfdfb593a230239(StringTable.GetString(-1394808597));
		__n1b779ccf08241e30e9e18706(BitmapCache.GetCachedBitmap042());
		xss(true);
	}

	protected override void OnCreated(System.EventArgs e)
	{
		base.OnCreated(e);
		xsw(Workspace.ToolKind.PostViewProcess);
	}

	public void AddSupportTree()
	{
		// Does nothing unless kyf() reports at least one entry.
		if (AppHost.GetStorage().ntx.tyi.kyf() > 0)
		{
			ItemCommands.EnterEditMode();
			Workspace.onu();
			// The new ConnectedLines belongs to the first entry's model. Its start and end lists
			// keep the order of kyg().
			MiteZa.objects.StlModel firstt = AppHost.GetStorage().ntx.tyi.kyg().First().Model;
			// The suffix is one more than the existing count, so two existing ConnectedLines give
			// 3.
			var name = ResourceStrings.ibh() + StringTable.GetString(-1394820649) + (firstt.ably().OfType<ConnectedLines>().Count() + 1);
			ConnectedLines mssh = new ConnectedLines(name, firstt, AppHost.GetStorage().ntx.tyi.kyg().Select(a => a.Start).ToList(), AppHost.GetStorage().ntx.tyi.kyg().Select(a => a.End).ToList());
			Workspace.Scene.ExecuteCommand(new AddSupportCommand(firstt, mssh), false);
			// uca() runs only after the add command has been issued.
			AppHost.GetStorage().ntx.uca();
			ItemCommands.ExitEditMode();
			xsw(Workspace.ToolKind.NoPostViewProcess);
		}
	}
}
