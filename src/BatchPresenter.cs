/*
 * Drives a batch preparation dialog over the workspace's normal-state models. The constructor
 * fills the dialog with one SupportEntry per model and wires its events. Four handlers copy a
 * single dialog value onto every entry. OnStart then runs orientation, support generation, support
 * removal, copying and a final layout pass, each long step on a background task. The
 * abortRequested and isRunning flags are shared with OnAbort and OnClosing and reset in
 * FinishBatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiteZa.fobject;
using MiteZa.fsettings;
using MiteZa.objects;

internal sealed class BatchPresenter : PresenterBase
{
	private readonly IConnectionClient client;

	/// <summary>
	/// Snapshot of the dialog's rows, re-read from the client by each handler and by OnStart before
	/// use.
	/// </summary>
	private List<SupportEntry> entries;

	/// <summary>
	/// Set by OnAbort or by closing during a run and polled between items, so the current item
	/// finishes before the batch stops; FinishBatch clears it.
	/// </summary>
	private bool abortRequested;

	/// <summary>
	/// True from the moment OnStart passes its empty check until FinishBatch's queued reset runs.
	/// </summary>
	private bool isRunning;

	public BatchPresenter(IConnectionClient form)
	{
		client = form;
		List<SupportEntry> listOfObjectView = new List<SupportEntry>();
		// Only models in PartState.Normal get a row.
		foreach (StlModel item in Workspace.Stls.Where(stl => stl.GetPartState() == PartState.Normal))
		{
			listOfObjectView.Add(new SupportEntry(item));
		}
		form.SetAnnotations(listOfObjectView);
		form.SetVerbose(false);
		form.SetTraceEnabled(false);
		form.AddSessionChanged(OnKindChanged);
		form.AddTimeoutChanged(OnCountChanged);
		form.AddOnlineChanged(OnActiveChanged);
		form.AddErrorChanged(OnProfileChanged);
		form.AddProgressChanged(OnStart);
		form.AddStateChanged(OnAbort);
		form.AddCompleted(OnClosing);
	}

	private void OnClosing(object sender, EventArgs e)
	{
		// Closing during a run does not tear down the view; it asks the loop to stop at its next
		// abort check.
		if (isRunning)
		{
			AppHost.GetTheme().ShowInfo(ResourceStrings.BatchFinished());
			abortRequested = true;
			return;
		}
		AppHost.GetStorage().Canvas.RelayoutWidgets();
		ToolBarRegistry.PerspectiveViewCommand.SetZoom(null, null);
	}

	private void OnProfileChanged(object sender, EventArgs e)
	{
		// Each of these four handlers applies one dialog value to every row, so a change to it
		// overrides any per-row setting.
		entries = client.GetAnnotations();
		foreach (SupportEntry item in client.GetAnnotations())
		{
			item.ProfileName = client.GetHostName();
		}
		client.SetAnnotations(entries);
	}

	private void OnKindChanged(object sender, EventArgs e)
	{
		entries = client.GetAnnotations();
		foreach (SupportEntry item in client.GetAnnotations())
		{
			item.Kind = client.GetSession();
		}
		client.SetAnnotations(entries);
	}

	private void OnCountChanged(object sender, EventArgs e)
	{
		entries = client.GetAnnotations();
		foreach (SupportEntry item in client.GetAnnotations())
		{
			item.Count = client.GetPortNumber();
		}
		client.SetAnnotations(entries);
	}

	private void OnActiveChanged(object sender, EventArgs e)
	{
		entries = client.GetAnnotations();
		foreach (SupportEntry item in client.GetAnnotations())
		{
			item.IsActive = client.IsConnected();
		}
		client.SetAnnotations(entries);
	}

	private async void OnStart(object sender, EventArgs e)
	{
		List<Guid> list = null;
		List<FLinkedCopy> list2 = null;
		entries = client.GetAnnotations();
		// Ids of the active models; duplicates made later are appended so the final layout pass
		// covers them too.
		list = entries.Where(entry => entry.IsActive).Select(entry => entry.Id).ToList();
		if (entries.Count(entry => entry.IsActive) == 0)
		{
			AppHost.GetTheme().ShowInfo(ResourceStrings.NoPartsFit(), ResourceStrings.NoPartsFit());
			return;
		}
		client.SetLogEnabled(false);
		client.SetTraceEnabled(true);
		client.SetVerbose(true);
		isRunning = true;
		// First pass: orient every active model whose goal is not None, one model per solver and
		// one solver at a time.
		foreach (SupportEntry item2 in entries.Where(entry => entry.IsActive && entry.Kind != OptimizationGoal.None))
		{
			if (abortRequested)
			{
				FinishBatch(true, null);
				return;
			}
			await Task.Run(delegate
			{
				// Each model gets its own solver, registered in Workspace for the length of the
				// job. That lets OnAbort reach it through Workspace.GetSliceCache() and dispose it while it
				// runs.
				PlacementSolver solver = new PlacementSolver(new LogMessageHandler(ReportProgress), new StatusCallback(IgnoreStatus), Workspace.GetMachine(), new List<StlModel>(1) { item2.Store }, 8, item2.Kind, Workspace.GetCriticalAngle(), 0f);
				Workspace.SetSliceCache(solver);
				Workspace.GetSliceCache().Start(true);
				Workspace.GetSliceCache().Dispose();
				Workspace.SetSliceCache(null);
			});
			AppHost.GetStorage().ScheduleCleanup(false, false);
		}
		foreach (SupportEntry item3 in entries.Where(entry => entry.IsActive && entry.ProfileName != ResourceStrings.NoneProfileName()))
		{
			if (abortRequested)
			{
				FinishBatch(true, null);
				return;
			}
			// Profiles are matched by SName; a row naming a profile the machine does not have is
			// skipped without notice.
			SupportProfile sp = Workspace.GetMachine().supportprofiles.FirstOrDefault((SupportProfile profile) => profile.SName.Equals(item3.ProfileName));
			if (sp == null)
			{
				continue;
			}
			await Task.Run(delegate
			{
				// Unlike the solver above, this job is disposed through its own reference, not
				// through Workspace.GetSliceCache().
				SupportGenerator job = new SupportGenerator(new LogMessageHandler(ReportProgress), new StatusCallback(IgnoreStatus), new List<StlModel>(1) { item3.Store }, sp);
				Workspace.SetSliceCache(job);
				job.ApplyFlagsAndResume(points: true, contacts: true, supports: true);
				job.Dispose();
				Workspace.SetSliceCache(null);
			});
			AppHost.GetStorage().Canvas.RelayoutWidgets();
			AppHost.GetStorage().ScheduleCleanup(false, false);
		}
		// Removals and copies are gathered into one batch and executed once.
		ActionBatch batch = new ActionBatch();
		// Only active entries that match the profile and kind conditions add their results to
		// the batch.
		foreach (SupportEntry item4 in entries.Where(entry => entry.IsActive && entry.ProfileName == ResourceStrings.NoneProfileName() && entry.Kind != OptimizationGoal.None))
		{
			ActionBatch result = item4.Store.BuildRemoval(true, true);
			if (result.HasChildren())
			{
				batch.AddRange(result.Children);
			}
		}
		ToolBarRegistry.DeselectAllCommand.DeselectAll(false);
		foreach (SupportEntry item5 in entries.Where(entry => entry.IsActive))
		{
			if (abortRequested)
			{
				FinishBatch(true, null);
				return;
			}
			// Count includes the original, so Count 3 makes 2 copies and Count 0 or 1 makes none.
			if (item5.Count <= 1)
			{
				continue;
			}
			for (int i = 0; i < item5.Count - 1; i++)
			{
				// When IsRunning is true, copies are linked copies kept in list2; otherwise full
				// duplicates are built and their ids added to list.
				if (client.IsRunning())
				{
					if (list2 == null)
					{
						list2 = new List<FLinkedCopy>();
					}
					FLinkedCopy fLinkedCopy = new FLinkedCopy(item5.Store, Vector33.Empty2);
					batch.Add(new LinkedCopyItem(fLinkedCopy));
					list2.Add(fLinkedCopy);
					continue;
				}
				StlModel obj = item5.Store.duplicate();
				obj.OnActivate(0u);
				obj.AssignPickIds();
				batch.Add(new CopyItem(obj));
				obj.OnDeactivate(0u);
				list.Add(obj.GetId());
			}
		}
		if (batch.HasChildren())
		{
			Workspace.Scene.ExecuteCommand(batch, false);
		}
		if (client.IsBusy())
		{
			// These dialog values are read before the background task starts; IsFaulted is still
			// queried inside it.
			float YShift = client.GetProgress();
			Anchor pos = client.GetState();
			int supportprofile = client.GetRetryCount();
			await Task.Run(delegate
			{
				float sizeX = Workspace.GetMachine().SizeX;
				float sizeY = Workspace.GetMachine().SizeY;
				// Restricts the camera state to the bed minus its dead zones, centred on the
				// origin: sizeX 200, DeadzoneXmin 10 and DeadzoneXmax 5 give x -90 and width 185.
				if (Workspace.GetMachine().SectionDeadZone)
				{
					Workspace.SetCameraState(new PageLayout(-sizeX / 2f + Workspace.GetMachine().DeadzoneXmin, -sizeY / 2f + Workspace.GetMachine().DeadzoneYmin, sizeX - Workspace.GetMachine().DeadzoneXmin - Workspace.GetMachine().DeadzoneXmax, sizeY - Workspace.GetMachine().DeadzoneYmin - Workspace.GetMachine().DeadzoneYmax));
				}
				else
				{
					Workspace.SetCameraState(new PageLayout(-sizeX / 2f, -sizeY / 2f, sizeX, sizeY));
				}
				if (!client.IsFaulted())
				{
					// The final job gets FinishBatch as its status callback, while the per-item
					// jobs above get IgnoreStatus.
					Workspace.SetSliceCache(new ImportPlacementJob(new LogMessageHandler(ReportProgress), new StatusCallback(FinishBatch), YShift, pos, list, list2));
				}
				else
				{
					Workspace.SetSliceCache(new NestingPlanner(new LogMessageHandler(ReportProgress), new StatusCallback(FinishBatch), YShift, supportprofile, false, list, list2));
				}
				Workspace.GetSliceCache().Start(true);
				Workspace.GetSliceCache().Dispose();
				Workspace.SetSliceCache(null);
				Workspace.SetCameraState(null);
			});
		}
		// Passing abortRequested clears the flag only if an abort arrived during the last phase.
		FinishBatch(abortRequested, null);
	}

	private void OnAbort(object sender, EventArgs e)
	{
		// Both an affirmative answer and a running job are needed: the flag is set and the job
		// registered in Workspace is disposed at once.
		if (AppHost.GetTheme().Validate(ResourceStrings.ResetTitle(), ResourceStrings.ResetTitle()))
		{
			abortRequested = true;
			if (Workspace.GetSliceCache() != null)
			{
				Workspace.GetSliceCache().Dispose();
			}
		}
	}

	private void ReportProgress(string itemName, int done, int total, string detail)
	{
		// Progress comes from background jobs, so the dialog update is queued through
		// ItemCommands.QueueAction.
		ItemCommands.QueueAction(delegate
		{
			// Integer percentage: done 3 of total 12 gives 25.
			int value = done * 100 / total;
			client.SetBufferSize(value);
			client.SetServerName(done.ToString(StringTable.lkx(-1394810434)) + StringTable.lkx(-1394826796) + total.ToString(StringTable.lkx(-1394810434)) + StringTable.lkx(-1394793295) + itemName + StringTable.lkx(-1394793295) + detail);
		});
	}

	/// <summary>
	/// Lets per-item jobs report their status without reaching FinishBatch.
	/// </summary>
	private void IgnoreStatus(bool aborted, string message)
	{
	}

	private void FinishBatch(bool clearAbort, string message)
	{
		// The whole reset is queued, so isRunning stays true until that action runs, not when
		// FinishBatch returns.
		ItemCommands.QueueAction(delegate
		{
			client.SetServerName(string.Empty);
			client.SetVerbose(false);
			client.SetBufferSize(0);
			client.SetLogEnabled(true);
			if (clearAbort)
			{
				abortRequested = false;
			}
			AppHost.GetStorage().Canvas.RelayoutWidgets();
			ToolBarRegistry.PerspectiveViewCommand.SetZoom(null, null);
			AppHost.GetStorage().ScheduleCleanup(true, false);
			client.SetTraceEnabled(false);
			isRunning = false;
		});
	}

	public void Refresh()
	{
		client.ShowDialog();
	}
}
