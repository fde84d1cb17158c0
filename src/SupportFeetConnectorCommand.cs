/*
 * Command that rebuilds the support-feet connector on each selected item. It does nothing but
 * report when nothing is selected, or when CalculateFeetPositions finds no feet across the
 * selection. Otherwise, inside edit mode, it batches the removal of each item's existing
 * connectors with the addition of a new one, and runs that batch through the scene.
 */
using MiteZa.objects;
using System;
using System.Linq;

[Command(SettingsCategory.Supports,
         ("The support feet connector command generates a mesh structure that connects all feet of your support structure. " +
          "\n" +
          "This can be beneficial in case you are printing on a build platform with holes." +
          "\n" +
          "It works on both supports generated in the software but also on files that already have supports. The taper is a small amount of incline that you can " +
          "\n" +
          "use in case of using the triangulation mode. "), 0)]
internal sealed class SupportFeetConnectorCommand : SkinReset
{
    public SupportFeetConnectorCommand() : base("SupportFeetConnectorCommand")
    {
        SetText("*.stl");
        SetToolTip("STL_file");
        SetImage(BitmapCache.GetCachedBitmap052());
    }

    protected override void OnExecute(EventArgs e)
    {
        base.OnExecute(e);
        if (Workspace.GetSelectionCount() == 0)
        {
            ItemCommands.ReportNoSelection();
            return;
        }

        // The feet are counted over the whole selection only to decide whether any work exists.
        // The results are not reused when the connectors are built.
        var nrLines = 0;
        foreach (var item in Workspace.GetSelection()) nrLines += SupportFeetConnector.CalculateFeetPositions(item, .5f).Count;

        if (nrLines == 0)
        {
            AppHost.GetTheme().ShowInfo(ResourceStrings.NoSupportFeetFound());
            return;
        }

        Workspace.Prepare();

        ItemCommands.EnterEditMode();

        var undolist = new ActionBatch();
        foreach (var item in Workspace.GetSelection())
        {
            // ToList snapshots the existing connectors, so each one gets its own removal command
            // before the replacement is added.
            if (item.GetChildren().OfType<SupportFeetConnector>().Count() > 0)
                foreach (var connector in item.GetChildren().OfType<SupportFeetConnector>().ToList())
                    undolist.Add(new RemoveConnectorCommand(item, connector));

            // The new connector is given null settings.
            var newConnector = new SupportFeetConnector(item, (FSupportFeetConnectorSettings)null);
            undolist.Add(new AddSupportCommand(item, newConnector));
        }

        // Every removal and addition for all items is executed as one batch.
        Workspace.Scene.ExecuteCommand(undolist, false);

        ItemCommands.ExitEditMode();
    }
}
