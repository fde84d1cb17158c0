using System;
using System.Linq;

/// <summary>
/// Subscribes to the message bus in the constructor. Dispose unsubscribes and writes the view's
/// value back to UIInfill, the setting the constructor loaded.
/// </summary>
internal sealed class InfillController : MeshErrorBase
{
	public readonly ISupportView modelHost;

	public InfillController(ISupportView host)
		: base(host, ResourceStrings.gvx())
	{
		modelHost = host;
		host.__n3f3dfd83ee94e003abc44a5a(false);
		host.ValueChanged += delegate(object sender, EventArgs e)
		{
			// The job gets a copy of the workspace items made by ToList, taken when the value
			// changes. The view stays disabled until PendingCall.Run turns it back on.
			if (modelHost.__n3c319210f2f0957e72f04009() != ResourceStrings.gcz())
			{
				modelHost.__ncd0698ffb8c0c4add5b1f9b8(false);
				Workspace.omq(new RotarySliceJob(new LogMessageHandler(__n482add927d06e5fc03e02bbb), new CompletionCallback(OnSliceCompleted), Workspace.onh().ToList(), modelHost.GetMaxValue(), modelHost.GetMinValue(), modelHost.GetIsAnimated()));
				__n8ed50e35cb657afa7f4cf72f();
			}
			else
			{
				__ne1f259ca4ac153d5c11eeea6();
			}
		};
		host.__n01dd2bf68547b8142639eef3(Workspace.onv().UIInfill);
		MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachItem<ClosedMessage>(OnClosed);
		__n3502f32d17759689b989e11b();
	}

	private void OnClosed(ClosedMessage message)
	{
		__ne1f259ca4ac153d5c11eeea6();
	}

	/// <summary>
	/// The result is captured into PendingCall and run through uep. The host must also implement
	/// IUiDispatcher, or the cast throws.
	/// </summary>
	private void OnSliceCompleted(bool success, object payload, string errorMessage)
	{
		PendingCall call = new PendingCall();
		call.Success = success;
		call.ErrorMessage = errorMessage;
		call.Payload = payload;
		call.Owner = this;
		uep((IUiDispatcher)modelHost, new Action(call.Run));
	}

	private void OnBatchChanged(BatchChangedArgs args)
	{
		__n3502f32d17759689b989e11b();
	}

	protected override void __n3502f32d17759689b989e11b()
	{
		// Only acts when omp() is null. The view is enabled only when ong() is above zero. uen is
		// true only while that call runs.
		if (Workspace.omp() == null)
		{
			uen = true;
			modelHost.__ncd0698ffb8c0c4add5b1f9b8(Workspace.ong() > 0);
			uen = false;
		}
	}

	public override void Dispose()
	{
		MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachBatch<ClosedMessage>(OnClosed);
		Workspace.onv().UIInfill = modelHost.__n5502d6acebf9cabc98b99f38();
	}

	private sealed class PendingCall
	{
		public bool Success;

		public string ErrorMessage;

		public object Payload;

		public InfillController Owner;

		internal void Run()
		{
			// Only a false flag with an empty message applies the payload, which must then be an
			// ActionBatch or the cast throws.
			if (!Success && string.IsNullOrEmpty(ErrorMessage))
			{
				ActionBatch batch = (ActionBatch)Payload;
				Workspace.Scene.ExecuteCommand(batch, false);
				if (Owner.modelHost.GetIsReversed())
				{
					ToolBarRegistry.slx.__n4cdb907c5a85a67d814ed9ed();
				}
				// FinishInfillShowTip is cleared and saved only when the dialog call returns true.
				if (Workspace.onv().FinishInfillShowTip && AppHost.GetTheme().MatchImage(ResourceStrings.ick() + StringTable.GetString(-1394825670) + ResourceStrings.iea(), ResourceStrings.icr(), BitmapCache.GetCachedBitmap022()))
				{
					Workspace.onv().FinishInfillShowTip = false;
					PrintJob.puz(Workspace.onv(), string.Empty);
				}
			}
			else
			{
				// Any other outcome passes the message to the object omp() returns, so one must
				// exist here.
				Workspace.omp().SetMessage(ErrorMessage);
			}
			Owner.__ne5d893f0c4e4edb1ea07690b(ResourceStrings.gse());
			// Every outcome re-enables the view that the value handler disabled.
			Owner.modelHost.__ncd0698ffb8c0c4add5b1f9b8(true);
		}
	}
}
