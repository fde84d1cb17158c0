using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Base of the background jobs (import, export, slicing, hollowing, repair, placement, supports).
/// Start runs OnRunStart, Run and OnRunEnd on a worker thread, or on the caller's thread when asked.
/// Run polls the cancel flag mjs and ends by calling Dispatcher (CompletionCallback) or Finished
/// (StatusCallback); Progress reports (message, value, maximum, detail).
/// </summary>
internal abstract class JobBase : IDisposable
{
	/// <summary>Cancel requested.</summary>
	public volatile bool mjs;

	/// <summary>Running; clearing it stops the job's loops.</summary>
	public volatile bool mjt;

	public bool HasError;

	protected CompletionCallback Dispatcher;

	protected StatusCallback Finished;

	protected LogMessageHandler Progress;

	protected List<string> ResultMessages = new List<string>();

	private string message;

	protected JobBase(CompletionCallback completion, LogMessageHandler progress)
	{
		Dispatcher = completion;
		Progress = progress;
	}

	protected JobBase(StatusCallback status, LogMessageHandler progress)
	{
		Finished = status;
		Progress = progress;
	}

	public void Start(bool synchronous)
	{
		mjs = false;
		mjt = true;
		if (synchronous)
		{
			RunAll();
		}
		else
		{
			new Thread(RunAll) { IsBackground = true }.Start();
		}
	}

	private void RunAll()
	{
		OnRunStart();
		Run();
		OnRunEnd();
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
		return mjs;
	}

	public bool IsCompleted()
	{
		return !mjt;
	}

	public void Cancel()
	{
		mjs = true;
	}

	public void Stop()
	{
		mjt = false;
	}

	/// <summary>
	/// Hands the job its result message once its completion was handled; the job is then done.
	/// </summary>
	public void SetMessage(string message)
	{
		this.message = message;
		mjt = false;
	}

	public void AddResultMessage(string text)
	{
		ResultMessages.Add(text);
	}

	public virtual void Dispose()
	{
		mjs = true;
		mjt = false;
	}
}
