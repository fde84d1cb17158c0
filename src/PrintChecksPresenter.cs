using System;
using MiteZa.objects;

/// <summary>
/// The print checks tool's presenter. PrintChecksCommand names it PrintChecksPresenter and the first commit does not
/// hold it, so it is written from that caller, its view (OperationPanel) and the print-check settings:
/// the order track bar (0 to 4, starting at 2) is the island calculation accuracy, the height the
/// minimum island size and the width the minimum cup size. Run writes them back and runs every part's
/// checks in full (cups, islands and collisions with its supports), whose results the part's overlay
/// takes (ApplyResult) and shows whatever the live toggles are (ShowAllSupports), so checks that are
/// not calculated live while editing are brought up to date on demand.
/// </summary>
internal sealed class PrintChecksPresenter : BaseTool
{
	private readonly IDimensionalControl view;

	public PrintChecksPresenter(IDimensionalControl view)
		: base(view, StringTable.GetString(-1394865402))
	{
		this.view = view;
		view.AddSizeChanged(OnRun);
		MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);
		RefreshState();
	}

	private void OnRun(object sender, EventArgs e)
	{
		Workspace.GetSettings().IslandCalculationAccuracy = view.GetOrder();
		Workspace.GetSettings().IslandMinimumSize = view.GetHeight();
		Workspace.GetSettings().CupMinimumSize = view.GetWidth();
		foreach (StlModel part in Workspace.Stls)
		{
			SupportOverlay overlay = part.OverhangOverlay;
			IslandBuilder checks = null;
			checks = new IslandBuilder(null, (failed, message) =>
			{
				if (!failed && string.IsNullOrEmpty(message))
				{
					overlay.ApplyResult(checks);
					overlay.ShowAllSupports = true;
				}
				AppHost.GetStorage().ScheduleCleanup(true, false);
			}, part, true, true, false, true);
			checks.Start(false);
		}
		AppHost.GetStorage().Canvas.Redraw(false);
	}

	private void OnBatchChanged(BatchChangedArgs args)
	{
		RefreshState();
	}

	protected override void RefreshState()
	{
		isUpdating = true;
		view.SetOrder(Workspace.GetSettings().IslandCalculationAccuracy);
		view.SetHeight(Workspace.GetSettings().IslandMinimumSize);
		view.SetWidth(Workspace.GetSettings().CupMinimumSize);
		view.SetEnabled(Workspace.Stls.Count > 0);
		isUpdating = false;
	}

	public override void Dispose()
	{
		view.RemoveSizeChanged(OnRun);
		MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
	}
}
