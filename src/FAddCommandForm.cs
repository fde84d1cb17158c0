using System.Collections.Generic;
using System.Linq;
using MiteZa.code;
using MiteZa.fsettings;

/// <summary>
/// Offers the commands that no toolbar holds yet (ToolBarRegistry.ShowMissingCommands) in the
/// command list view; each ticked command is added to the toolbar made from its group.
/// </summary>
internal sealed class FAddCommandForm
{
	private readonly List<ICommandItem> commands;

	private readonly FSettings settings;

	public FAddCommandForm(MainWindow owner, List<ICommandItem> commands, FSettings settings)
	{
		this.commands = commands;
		this.settings = settings;
	}

	public void ShowForm()
	{
		IConfigListView view = AppHost.Host.GetCloudService();
		view.SetItems(commands);
		// The list view's check-all button: handing it the full list ticks or clears every box.
		view.AddSelectionChangedHandler((sender, e) => view.SetSelectedItems(commands));
		view.AddItemActivatedHandler((sender, e) => AddToToolbars(view.GetItems()));
		view.ShowDialog();
	}

	public void AddToToolbars(List<ICommandItem> selected)
	{
		foreach (CommandBase command in selected.OfType<CommandBase>())
		{
			ToolBarGroup group = ToolBarRegistry.ToolBarGroups.FirstOrDefault(g => g.GetCommands().Contains(command));
			if (group == null)
			{
				continue;
			}
			FToolbar toolbar = settings.ToolBars.FirstOrDefault(t => t.NameKey == group.GetName());
			if (toolbar == null)
			{
				toolbar = new FToolbar(group.GetName());
				settings.ToolBars.Add(toolbar);
			}
			toolbar.CommandsIds.Add(command.GetCommandId());
		}
		ToolBarRegistry.ApplyToolBars(settings);
	}
}
