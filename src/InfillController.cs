/*
 * Starts a slicing job over the displayed parts when its view reports a value change, or cancels
 * it when the view's title shows the cancel text. Batch changes refresh the view's enabled state
 * only while no slice cache is set. The job's result reaches PendingCall.Run through RunOnUi,
 * which applies the batch or the error and then re-enables the view.
 */
using System;
using System.Linq;

internal sealed class InfillController : BaseTool
{
	public readonly ISupportView modelHost;

	public InfillController(ISupportView host)
		: base(host, ResourceStrings.InfillToolTitle())
	{
		modelHost = host;
		host.SetSupportsDrag(false);
		host.ValueChanged += delegate(object sender, EventArgs e)
		{
			// The view title works as the run/cancel switch: any title other than the cancel text
			// starts a new job.
			if (modelHost.GetTitle() != ResourceStrings.CancelRunText())
			{
				modelHost.SetEnabled(false);
				// The view stays disabled from here until PendingCall.Run re-enables it; the job
				// takes the view's max, min and animated values.
				Workspace.SetSliceCache(new RotarySliceJob(new LogMessageHandler(OnLogMessage), new CompletionCallback(OnSliceCompleted), Workspace.GetPartsForDisplay().ToList(), modelHost.GetMaxValue(), modelHost.GetMinValue(), modelHost.GetIsAnimated()));
				StartRunning();
			}
			else
			{
				CancelJob();
			}
		};
		host.SetTooltip(Workspace.GetSettings().UIInfill);
		// Dispose passes these same two handlers to ForEachBatch.
		MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachItem<ClosedMessage>(OnClosed);
		RefreshState();
	}

	private void OnClosed(ClosedMessage message)
	{
		CancelJob();
	}

	private void OnSliceCompleted(bool success, object payload, string errorMessage)
	{
		PendingCall call = new PendingCall();
		call.Success = success;
		call.ErrorMessage = errorMessage;
		call.Payload = payload;
		call.Owner = this;
		// Captures the three results in a PendingCall so that Run can apply them later through
		// RunOnUi, with the view given as the dispatcher.
		RunOnUi((IUiDispatcher)modelHost, new Action(call.Run));
	}

	private void OnBatchChanged(BatchChangedArgs args)
	{
		RefreshState();
	}

	protected override void RefreshState()
	{
		// Only acts when omp() is null. The view is enabled only when CountPartsForDisplay() is above zero. isUpdating is
		// true only while that call runs.
		if (Workspace.GetSliceCache() == null)
		{
			isUpdating = true;
			modelHost.SetEnabled(Workspace.CountPartsForDisplay() > 0);
			isUpdating = false;
		}
	}

	public override void Dispose()
	{
		MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachBatch<ClosedMessage>(OnClosed);
		// Writes the view's tooltip back into the UIInfill setting that the constructor loaded it
		// from.
		Workspace.GetSettings().UIInfill = modelHost.GetTooltip();
	}

	private sealed class PendingCall
	{
		public bool Success;

		public string ErrorMessage;

		public object Payload;

		public InfillController Owner;

		internal void Run()
		{
			// The batch in Payload runs only when Success is false and ErrorMessage is null or
			// empty; any other case sends ErrorMessage to the slice cache.
			if (!Success && string.IsNullOrEmpty(ErrorMessage))
			{
				ActionBatch batch = (ActionBatch)Payload;
				Workspace.Scene.ExecuteCommand(batch, false);
				if (Owner.modelHost.GetIsReversed())
				{
					ToolBarRegistry.TransparentViewCommand.Activate();
				}
				// The tip is offered only while FinishInfillShowTip is on; once MatchImage returns
				// true, the setting is turned off and saved.
				if (Workspace.GetSettings().FinishInfillShowTip && AppHost.GetTheme().MatchImage(ResourceStrings.InfillFinished() + StringTable.GetString(-1394825670) + ResourceStrings.InfillAddedText(), ResourceStrings.InfillTipTitle(), BitmapCache.GetCachedBitmap022()))
				{
					Workspace.GetSettings().FinishInfillShowTip = false;
					PrintJob.SaveSettings(Workspace.GetSettings(), string.Empty);
				}
			}
			else
			{
				Workspace.GetSliceCache().SetMessage(ErrorMessage);
			}
			// Both branches end here, re-enabling the view that the ValueChanged handler disabled.
			Owner.SetStatus(ResourceStrings.InfillStatus());
			Owner.modelHost.SetEnabled(true);
		}
	}
}
