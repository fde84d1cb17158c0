using System;

/// <summary>
/// The nesting tool's presenter. NestingCommand names it NestingPresenter and the first commit does not hold it, so
/// it is written from that caller, its view (NestingSettingsView) and the other BaseTool presenters:
/// Start runs a nesting job on the visible parts, Stop cancels it. The view's scale is the margin kept
/// around each part, its repeat count the rotations tried per part; its enabled option picks the
/// irregular-shape algorithm (NestingPlanner), otherwise the rectangular one (ImportPlacementJob)
/// places the parts by bounding box at the view's anchor.
/// </summary>
internal sealed class NestingPresenter : BaseTool
{
	private readonly IPrintSettingsView2 view;

	public NestingPresenter(IPrintSettingsView2 view, bool advanced)
		: base(view, ResourceStrings.NestingParts())
	{
		this.view = view;
		// The view starts on NestingPlanner's own defaults: a margin of 1 and 7 rotations. The
		// irregular algorithm is the advanced one, so the Advanced UI style starts on it.
		view.SetScale(1f);
		view.SetRepeatCount(7);
		view.SetEnabled2(advanced);
		view.AddPrintStarted(OnStart);
		view.AddPrintStopped(OnStop);
		MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachItem<ClosedMessage>(OnClosed);
		RefreshState();
	}

	private void OnStart(object sender, EventArgs e)
	{
		if (Workspace.GetSliceCache() != null)
		{
			return;
		}
		view.SetEnabled(false);
		// The jobs place the parts on the plate area the workspace holds, which BatchPresenter sets
		// the same way around its arranging: the build area less the dead zones.
		BoundingBox2 plate = Workspace.GetMachine().GetDeadZoneBounds();
		Workspace.SetCameraState(new PageLayout(plate.GetMin().X, plate.GetMin().Y, plate.GetSize().X, plate.GetSize().Y));
		if (view.IsEnabled())
		{
			Workspace.SetSliceCache(new NestingPlanner(new LogMessageHandler(OnLogMessage), new StatusCallback(OnFinished), view.GetScale(), Math.Max(1, view.GetRepeatCount())));
		}
		else
		{
			Workspace.SetSliceCache(new ImportPlacementJob(new LogMessageHandler(OnLogMessage), new StatusCallback(OnFinished), view.GetScale(), view.GetAnchor()));
		}
		StartRunning(GetSource());
	}

	private void OnStop(object sender, EventArgs e)
	{
		CancelJob();
		RefreshState();
	}

	private void OnClosed(ClosedMessage message)
	{
		CancelJob();
	}

	/// <summary>
	/// The job reports from its own thread; a message tells of a failure and is shown as the status.
	/// </summary>
	private void OnFinished(bool success, string message)
	{
		RunOnUi(view, () =>
		{
			Workspace.SetSliceCache(null);
			SetStatus(string.IsNullOrEmpty(message) ? GetSource() : message);
			RefreshState();
		});
	}

	private void OnBatchChanged(BatchChangedArgs args)
	{
		RefreshState();
	}

	protected override void RefreshState()
	{
		// Start is offered only while no job runs and there are parts to place.
		if (Workspace.GetSliceCache() == null)
		{
			isUpdating = true;
			view.SetEnabled(Workspace.Stls.Count > 0);
			isUpdating = false;
		}
	}

	public override void Dispose()
	{
		view.RemovePrintStarted(OnStart);
		view.RemovePrintStopped(OnStop);
		MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachBatch<ClosedMessage>(OnClosed);
	}
}
