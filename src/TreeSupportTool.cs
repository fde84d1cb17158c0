/*
 * Command for adding connected-line supports. Executing it switches the workspace to post-view
 * processing. AddSupportTree then turns the canvas's picked points into one ConnectedLines
 * attachment on the first pick's model, adds it through an undoable command, clears the picks and
 * switches processing off again.
 */
using System.Linq;

[Command(SettingsCategory.Supports, "The tree support acts similar to the single support. However it has multiple branches that can support multiple parts of the model. It saves material and makes post processing quicker by reducing the amount of feet.", 0)]
internal sealed class TreeSupportTool : SkinReset
{
	public TreeSupportTool()
		: base(StringTable.GetString(-1394792484))
	{
		SetText(StringTable.GetString(-1394808597));
		SetToolTip(StringTable.GetString(-1394808597));
		SetImage(BitmapCache.GetCachedBitmap042());
		SetCheckable(true);
	}

	protected override void OnExecute(System.EventArgs e)
	{
		base.OnExecute(e);
		SetActiveTool(Workspace.ToolKind.PostViewProcess);
	}

	public void AddSupportTree()
	{
		// With no picks, nothing happens and the active tool stays as it is.
		if (AppHost.GetStorage().Canvas.PickedPoints.GetItemCount() > 0)
		{
			ItemCommands.EnterEditMode();
			Workspace.NotifyEditorSupportChanged();
			// The new support is attached to the model of the first pick only.
			StlModel firstt = AppHost.GetStorage().Canvas.PickedPoints.GetItems().First().Model;
			// Numbers the name one past the model's existing ConnectedLines, so two existing ones
			// give 3.
			var name = ResourceStrings.ConnectedLinesName() + StringTable.GetString(-1394820649) + (firstt.GetAttachments().OfType<ConnectedLines>().Count() + 1);
			// Start and end lists are built from the same picks in the same order, so index i of
			// each belongs to one pick.
			ConnectedLines mssh = new ConnectedLines(name, firstt, AppHost.GetStorage().Canvas.PickedPoints.GetItems().Select(a => a.Start).ToList(), AppHost.GetStorage().Canvas.PickedPoints.GetItems().Select(a => a.End).ToList());
			Workspace.Scene.ExecuteCommand(new AddSupportCommand(firstt, mssh), false);
			// Picks are cleared only after the command has been run with them.
			AppHost.GetStorage().Canvas.ClearPicks();
			ItemCommands.ExitEditMode();
			SetActiveTool(Workspace.ToolKind.NoPostViewProcess);
		}
	}
}
