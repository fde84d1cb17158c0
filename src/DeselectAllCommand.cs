/*
 * Defines an Edit command whose execution calls DeselectAll on the instance held by
 * ToolBarRegistry, not on itself, with notify on. In the support-editing stage it only unlocks the
 * critical-feature links of each model. In any other stage it deactivates models, their
 * attachments and linked copies, finishes annotations, hides the gumball handles and publishes a
 * batch change.
 */
using System;
using MiteZa.fobject;
using MiteZa.fservices;
using KeyService = MiteZa.fservices.KeyService;

[Command("Deselect all", SettingsCategory.Edit, "Deselect all selected objects.")]
internal sealed class DeselectAllCommand : CommandBase
{
	public DeselectAllCommand()
		: base(StringTable.lkx(-1394806050))
	{
		SetText(StringTable.lkx(-1394818643));
		SetToolTip(StringTable.lkx(-1394818643));
		SetShortcut(KeyService.FKey.Escape | KeyService.FKey.F1 | KeyService.FKey.A | KeyService.FKey.Control);
		SetEnabled(true);
		SetEnabled(true);
	}

	protected override void OnExecute(EventArgs a)
	{
		base.OnExecute(a);
		ToolBarRegistry.DeselectAllCommand.DeselectAll(notify: true);
	}

	public void DeselectAll(bool notify)
	{
		if (Workspace.CurrentPrintStage == Workspace.ToolKind.EditSupports)
		{
			foreach (StlModel item in Workspace.Stls)
			{
				// Models with no critical features are skipped, so uis() is never called on a null
				// value.
				if (item.CriticalFeatures == null)
				{
					continue;
				}
				foreach (ItemLink2 item2 in item.CriticalFeatures.uis())
				{
					item2.SetLocked(false);
				}
			}
		}
		else
		{
			foreach (StlModel item3 in Workspace.Stls)
			{
				item3.OnDeactivate(0u);
				foreach (AttachableBase item4 in item3.GetAttachments())
				{
					item4.OnDeactivate(0u);
				}
			}
			foreach (Annotation item5 in Workspace.oid)
			{
				item5.Finish();
			}
			foreach (FLinkedCopy item6 in Workspace.LinkedCopies)
			{
				item6.OnDeactivate(0u);
			}
			Workspace.ActiveGumball.HideHandles();
			MessageBus.GetInstance().Publish(new BatchChangedArgs());
		}
		// With notify set, a cleanup is scheduled. The parts and slice-file views are refreshed
		// only when their services exist, because ?. skips the call on null.
		if (notify)
		{
			AppHost.GetStorage().ScheduleCleanup(true, true);
			AppHost.GetProfiles()?.ShowParts(Workspace.Stls, Workspace.LinkedCopies);
			AppHost.GetDisplay()?.ShowSliceFiles(Workspace.oid);
		}
	}
}
