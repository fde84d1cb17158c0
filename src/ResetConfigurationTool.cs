using System;

[Command("Reset Configuration", SettingsCategory.File, "Resets the configuration file to the default configuration", 0)]
internal sealed class ResetConfigurationTool : CommandBase
{
	public ResetConfigurationTool()
		: base(StringTable.GetString(-1394805329))
	{
		__n4c6731ffd73cfe568e5ec642(StringTable.GetString(-1394838426));
		__nd6d022481dfdfb593a230239(StringTable.GetString(-1394838426));
		__nf7c522cc4a7cc59ceefaa53d(true);
	}

	protected override void OnResetRequested(EventArgs e)
	{
		// Nothing is reset unless the first Validate call returns true.
		if (AppHost.GetTheme().Validate(ResourceStrings.hos(), ResourceStrings.fzo()))
		{
			PrintJob.pux(AppHost.GetTheme().Validate(ResourceStrings.gxx(), ResourceStrings.gxw()));
			// When no machines remain, a MachinePresenter is created so a machine view is still
			// available.
			if (Workspace.onv().Machines2.Count == 0)
			{
				MachinePresenter printer = new MachinePresenter(AppHost.Host.GetMachineListView());
				printer.ResetView();
			}

			// Published last, after the reset and any machine setup.
			MessageBus.GetInstance().Publish(new ProfileUpdatedMessage());
		}
	}
}
