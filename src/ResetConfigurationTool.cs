/*
 * Resets the configuration file to defaults after the user confirms, then asks a second question
 * whose answer is passed to the reset. It rebuilds the machine list view if no machines remain,
 * and announces the profile change.
 */
using System;

[Command("Reset Configuration", SettingsCategory.File, "Resets the configuration file to the default configuration", 0)]
internal sealed class ResetConfigurationTool : CommandBase
{
	public ResetConfigurationTool()
		: base(StringTable.GetString(-1394805329))
	{
		SetText(StringTable.GetString(-1394838426));
		SetToolTip(StringTable.GetString(-1394838426));
		SetEnabled(true);
	}

	protected override void OnExecute(EventArgs e)
	{
		if (AppHost.GetTheme().Validate(ResourceStrings.ResetConfigurationQuestion(), ResourceStrings.ResetTitle()))
		{
			// The second prompt's yes or no becomes the argument to ResetToDefaultSettings, so one
			// confirmation starts the reset and the other chooses how it runs.
			PrintJob.ResetToDefaultSettings(AppHost.GetTheme().Validate(ResourceStrings.ResetSettingsTitle(), ResourceStrings.ResetSettingsQuestion()));
			// With zero machines left after the reset, the machine list view is recreated through
			// a new presenter.
			if (Workspace.GetSettings().Machines2.Count == 0)
			{
				MachinePresenter printer = new MachinePresenter(AppHost.Host.GetMachineListView());
				printer.ResetView();
			}

			// Published after the reset and any view rebuild, so listeners read the new settings.
			MessageBus.GetInstance().Publish(new ProfileUpdatedMessage());
		}
	}
}
