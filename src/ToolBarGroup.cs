using System.Collections.Generic;
using MiteZa.fsettings;

/// <summary>
/// A named group of commands; the default toolbars are made from the groups (ToToolbar).
/// </summary>
internal sealed class ToolBarGroup
{
	private readonly string name;

	private readonly bool deleteAble;

	private readonly bool showInMenu;

	private readonly bool showInToolbar;

	private readonly List<CommandBase> commands = new List<CommandBase>();

	public ToolBarGroup(string name, bool deleteAble, bool showInMenu, bool showInToolbar)
	{
		this.name = name;
		this.deleteAble = deleteAble;
		this.showInMenu = showInMenu;
		this.showInToolbar = showInToolbar;
	}

	public string GetName()
	{
		return name;
	}

	public List<CommandBase> GetCommands()
	{
		return commands;
	}

	public FToolbar ToToolbar()
	{
		FToolbar toolbar = new FToolbar(name);
		toolbar.AddCommands(commands);
		toolbar.DeleteAble = deleteAble;
		toolbar.ShowInMenu = showInMenu;
		toolbar.ShowInToolbar = showInToolbar;
		return toolbar;
	}
}
