/*
 * A command base for resizing. OnExecute only redraws the canvas. ResizeSelection reports an empty
 * selection; otherwise it passes delta_size to renderSizeScale for each selected Model part, with
 * isItemList set during the loop, and then refreshes the scene.
 */
using System;
using System.Linq;
using MiteZa.objects;

[FlagAttribute2(0)]
[Flag(1)]
internal class ResizeSelectionCommand : CommandBase
{
	public ResizeSelectionCommand() : base("ResizeSelectionCommand") { }

	protected override void OnExecute(EventArgs e)
	{
		base.OnExecute(e);
		AppHost.GetStorage().Canvas.Redraw(true);
	}

	protected void ResizeSelection(float delta_size)
	{
		if (Workspace.GetSelectionCount() == 0)
		{
			ItemCommands.ReportNoSelection();
			return;
		}
		Workspace.isItemList = true;
		foreach (StlModel item in Workspace.GetSelection().Where((StlModel a) => a.GetPartState() == PartState.Model))
		{
			item.renderSizeScale(delta_size);
		}
		Workspace.isItemList = false;
		Workspace.RefreshScene();
	}
}
