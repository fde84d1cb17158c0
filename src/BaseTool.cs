using System;

/// <summary>
/// Base of the tool panels' presenters: a title, the view (GetView), a flag that is set while the tool
/// writes to its view so that the view's change events are ignored, marshalling onto the UI thread, and
/// the running job's progress shown in the view's title. The main window holds the active tool as an
/// IReadableSource (KeyboardController.ActivateTool).
/// </summary>
internal abstract class BaseTool : IReadableSource
{
	private string title;

	private readonly IDescribedSettings view;

	protected bool isUpdating;

	protected bool isRunning;

	protected BaseTool(string title)
	{
		this.title = title;
	}

	protected BaseTool(IDescribedSettings view, string title)
		: this(title)
	{
		this.view = view;
		view.SetTitle(title);
	}

	public string GetSource()
	{
		return title;
	}

	public void SetDisplayName(string value)
	{
		title = value;
	}

	public bool IsOpen()
	{
		return isRunning;
	}

	public void SetIsOpen(bool value)
	{
		isRunning = value;
	}

	/// <summary>
	/// Called once the tool is shown: brings its view up to date.
	/// </summary>
	public void Close()
	{
		RefreshState();
	}

	/// <summary>
	/// A tool keeps nothing buffered: its changes reach the workspace as they are made.
	/// </summary>
	public void Flush()
	{
	}

	protected virtual IRefreshable GetView()
	{
		return view;
	}

	/// <summary>
	/// Brings the view up to date with the workspace.
	/// </summary>
	protected virtual void RefreshState()
	{
	}

	/// <summary>
	/// Runs action on the dispatcher's thread; nothing runs once the dispatcher is gone.
	/// </summary>
	protected void RunOnUi(IUiDispatcher dispatcher, Action action)
	{
		if (dispatcher.IsDisposed() || !dispatcher.IsHandleCreated())
		{
			return;
		}
		if (dispatcher.InvokeRequired)
		{
			dispatcher.Invoke(action);
		}
		else
		{
			action();
		}
	}

	/// <summary>
	/// A running job's progress, shown in the view's progress bar.
	/// </summary>
	protected void OnLogMessage(string message, int value, int maximum, string detail)
	{
		if (view == null || maximum <= 0)
		{
			return;
		}
		RunOnUi(view, () => view.SetLayerCount(Math.Max(0, Math.Min(100, 100 * value / maximum))));
	}

	/// <summary>
	/// Starts the workspace's job in the background and shows that it runs: the progress bar, and
	/// the cancel caption (or the given one) on the button, which the presenters read to choose
	/// between starting and cancelling.
	/// </summary>
	protected void StartRunning(string cancelCaption = null)
	{
		Workspace.GetSliceCache()?.Start(false);
		isRunning = true;
		if (view != null)
		{
			RunOnUi(view, () =>
			{
				view.SetLayerCount(0);
				view.SetAutoRotate(true);
				view.SetTitle(cancelCaption ?? ResourceStrings.GetCancelText());
			});
		}
	}

	/// <summary>
	/// The job ended: the workspace lets it go, as the exporter lets go of its own, so that imports,
	/// exports and the next job run again, and text (usually the title) shows again.
	/// </summary>
	protected void SetStatus(string text)
	{
		Workspace.SetSliceCache(null);
		isRunning = false;
		if (view != null)
		{
			RunOnUi(view, () =>
			{
				view.SetAutoRotate(false);
				view.SetTitle(text);
			});
		}
	}

	/// <summary>
	/// Asks the workspace's running job, if any, to stop. As the progress dialog's cancel does, it
	/// leaves the job in the workspace: the job still ends through its callback, whose handler lets
	/// it go and shows the title again (SetStatus).
	/// </summary>
	protected void CancelJob()
	{
		Workspace.GetSliceCache()?.Cancel();
	}

	public virtual void Dispose()
	{
	}
}
