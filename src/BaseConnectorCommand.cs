/*
 * Adds one base connector support for the current selection. After the base command runs and
 * TryMergeStacks succeeds, it collects the selected part ids, builds a BaseConnector on a host
 * part and executes it through the workspace undo manager, all inside edit mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.objects;

[Command(SettingsCategory.Supports, "The base connector can be added to multiple parts on your build table. It can only be added when you are not inside supporting view mode. Select multiple parts and click the connector button to add this item. It will help you to easily peel all your parts from your build table. ", 0)]
sealed class BaseConnectorCommand : SkinReset
{
    public BaseConnectorCommand()
        : base(StringTable.GetString(-1394787973))
    {
        SetText(StringTable.GetString(-1394814327));
        SetToolTip(StringTable.GetString(-1394814363));
        SetImage(BitmapCache.GetCachedBitmap050());
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);

        if (!ItemCommands.TryMergeStacks(true))
            return;

        ItemCommands.EnterEditMode();
        // The try/finally pairs EnterEditMode with ExitEditMode, so edit mode is left even when a
        // later step throws.
        try
        {

        List<Guid> selectedIds = new List<Guid>();
        foreach (StlModel stl in Workspace.GetSelectedStls())
        {
            selectedIds.Add(stl.GetId());
        }

        // The host is the first solid part in Normal state across the whole workspace, not just
        // the selection; First throws if no part qualifies.
        StlModel target = Workspace.Stls.Where(stl => stl.IsSolid() && stl.GetState() == PartState.Normal).First();

        BaseConnector connector = new BaseConnector(ResourceStrings.GetConnectorColor(), target, selectedIds, (FSupportBaseConnectorSettings)null);
        AddSupportCommand command = new AddSupportCommand(target, connector);
        Workspace.UndoManager.Execute(command, false);
        }
        finally
        {
        ItemCommands.ExitEditMode();
        }
    }
}
