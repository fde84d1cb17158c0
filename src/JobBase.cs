using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

/// <summary>
/// Base of the background jobs (import, export, slicing, hollowing, repair, placement, supports).
/// Start runs OnRunStart, Run and OnRunEnd on a worker thread, or on the caller's thread when asked.
/// Run polls the cancel flag CancelRequested and ends by calling Dispatcher (CompletionCallback) or Finished
/// (StatusCallback); Progress reports (message, value, maximum, detail).
/// </summary>
internal abstract class JobBase : IDisposable
{
	/// <summary>Cancel requested.</summary>
	public volatile bool CancelRequested;

	/// <summary>Running; clearing it stops the job's loops.</summary>
	public volatile bool KeepRunning;

	public bool HasError;

	protected CompletionCallback Dispatcher;

	protected StatusCallback Finished;

	protected LogMessageHandler Progress;

	protected List<string> ResultMessages = new List<string>();

	private string message;

	/// <summary>Set once the job has called its callback.</summary>
	private bool reported;

	protected JobBase(CompletionCallback completion, LogMessageHandler progress)
	{
		Dispatcher = completion == null ? null : new CompletionCallback((failed, result, text) => { reported = true; completion(failed, result, text); });
		Progress = progress;
	}

	protected JobBase(StatusCallback status, LogMessageHandler progress)
	{
		Finished = status == null ? null : new StatusCallback((failed, text) => { reported = true; status(failed, text); });
		Progress = progress;
	}

	public void Start(bool synchronous)
	{
		CancelRequested = false;
		KeepRunning = true;
		if (synchronous)
		{
			RunAll();
		}
		else
		{
			new Thread(RunAll) { IsBackground = true }.Start();
		}
	}

	/// <summary>
	/// A job that throws (a damaged file, a refused one, an IO error) ends through its callback
	/// with the failure flag and the error's message, as its own failures do. What its callback
	/// throws is no failure of the job: the callback is not called again, and the error goes on.
	/// </summary>
	private void RunAll()
	{
		try
		{
			OnRunStart();
			Run();
			OnRunEnd();
		}
		catch (Exception ex) when (!reported)
		{
			HasError = true;
			Dispatcher?.Invoke(true, this, ex.Message);
			Finished?.Invoke(true, ex.Message);
		}
	}

	public virtual void OnRunStart()
	{
	}

	protected abstract void Run();

	public virtual void OnRunEnd()
	{
	}

	public bool IsCancelled()
	{
		return CancelRequested;
	}

	public bool IsCompleted()
	{
		return !KeepRunning;
	}

	public void Cancel()
	{
		CancelRequested = true;
	}

	public void Stop()
	{
		KeepRunning = false;
	}

	/// <summary>
	/// Hands the job its result message once its completion was handled; the job is then done,
	/// and the message is shown with the warnings the job gathered (ResultMessages).
	/// </summary>
	public void SetMessage(string message)
	{
		this.message = message;
		KeepRunning = false;
		AppHost.GetTheme().Delete(string.Join(Environment.NewLine, new[] { this.message }.Concat(ResultMessages).Where(text => !string.IsNullOrEmpty(text))));
	}

	public void AddResultMessage(string text)
	{
		ResultMessages.Add(text);
	}

	public virtual void Dispose()
	{
		CancelRequested = true;
		KeepRunning = false;
	}
}
