using System;
using MiteZa.fobject;
using MiteZa.fservices;

[Command("Deselect all", SettingsCategory.Edit, "Deselect all selected objects.")]
internal sealed class DeselectAllCommand : CommandBase
{
	public DeselectAllCommand()
		: base(StringTable.lkx(-1394806050))
	{
		__n4c6731ffd73cfe568e5ec642(StringTable.lkx(-1394818643));
		__nd6d022481dfdfb593a230239(StringTable.lkx(-1394818643));
		__n96393220e94fb667439825c3(KeyService.FKey.Escape | KeyService.FKey.F1 | KeyService.FKey.A | KeyService.FKey.Control);
		__n6461e4f38456547a9990eaa6(true);
		__nf7c522cc4a7cc59ceefaa53d(true);
	}

	/// <summary>
	/// Showing the command runs the deselection at once, through the registry's instance, with
	/// notification.
	/// </summary>
	protected override void OnShown(EventArgs a)
	{
		base.OnShown(a);
		ToolBarRegistry.slg.DeselectAll(notify: true);
	}

	/// <summary>
	/// In support-editing mode, only support links are cleared. Otherwise, models, their
	/// attachments, annotations and linked copies are cleared, and a batch change is published.
	/// </summary>
	public void DeselectAll(bool notify)
	{
		if (Workspace.ojd == Workspace.ToolKind.EditSupports)
		{
			foreach (StlModel item in Workspace.Stls)
			{
				// A model without support data is skipped.
				if (item.abll == null)
				{
					continue;
				}
				foreach (ItemLink2 item2 in item.abll.uis())
				{
					item2.eax(false);
				}
			}
		}
		else
		{
			foreach (StlModel item3 in Workspace.Stls)
			{
				item3.__n9565349c8da24849ed2a55bb(0u);
				foreach (AttachableBase item4 in item3.ably())
				{
					item4.__n9565349c8da24849ed2a55bb(0u);
				}
			}
			foreach (Annotation item5 in Workspace.oid)
			{
				item5.__n9565349c8da24849ed2a55bb();
			}
			foreach (FLinkedCopy item6 in Workspace.LinkedCopies)
			{
				item6.__n9565349c8da24849ed2a55bb(0u);
			}
			Workspace.oip.qzb();
			MessageBus.GetInstance().Publish(new BatchChangedArgs());
		}
		// Pass false to clear state without refreshing the views, for example when batching
		// changes.
		if (notify)
		{
			AppHost.GetStorage().ScheduleCleanup(true, true);
			AppHost.GetProfiles()?.ShowParts(Workspace.Stls, Workspace.LinkedCopies);
			AppHost.GetDisplay()?.ShowSliceFiles(Workspace.oid);
		}
	}
}
