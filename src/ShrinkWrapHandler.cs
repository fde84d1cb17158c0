/*
 * Drives the shrink-wrap tool. Apply starts a ShrinkWrapJob on the selection, stored with
 * SetSliceCache, and the same button then cancels the job. When the job finishes, its ActionBatch
 * is executed on the UI thread. RefreshState rewrites the size label and the minimum-thickness
 * warning from the slider index whenever the selection changes, but not while a job is stored.
 */
using System;
using System.Linq;
using MiteZa.objects;

[Flag(1)]
[FlagAttribute2(0)]
internal sealed class ShrinkWrapHandler : BaseTool
{
	public readonly IPrintSettingsView m_setting;

	public ShrinkWrapHandler(IPrintSettingsView setting)
		: base(setting, ResourceStrings.ShrinkWrapTitle())
	{
		m_setting = setting;
		setting.SetIndex(50);
		setting.SetSupportsDrag(false);
		setting.AddApplyClickHandler(ComputeStld);
		// Index changes that RefreshState itself makes are ignored through isUpdating.
		setting.AddIndexChangedHandler(delegate(object _, EventArgs _)
		{
			if (!isUpdating)
			{
				RefreshState();
			}
		});
		setting.SetTooltip(Workspace.ConfigSys().UIShrinkWrap);
		MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachItem<ClosedMessage>(OnSceneClosed);
		RefreshState();
	}

	private void ComputeStld(object? sender, EventArgs? e)
	{
		// The button's title decides the action: while it reads the stop label, a click cancels
		// the running job.
		if (m_setting.GetTitle() != ResourceStrings.StopLabel())
		{
			if (ItemCommands.TryCombineLinked(Workspace.GetSelection().ToList()))
			{
				Workspace.SetSliceCache(new ShrinkWrapJob(new LogMessageHandler(OnLogMessage), new CompletionCallback(OnMethodAnviereOutlineAvailable), Workspace.GetSelection().ToList(), m_setting.GetIndex(), m_setting.GetScale()));
				m_setting.SetControlsEnabled(false);
				StartRunning(ResourceStrings.StopLabel());
			}
		}
		else
		{
			CancelJob();
		}
	}

	private void OnSceneClosed(ClosedMessage message)
	{
		CancelJob();
	}

	private void OnMethodAnviereOutlineAvailable(bool IsCancel, object? objRaw, string textual)
	{
		RunOnUi((IUiDispatcher)m_setting, delegate
		{
			Workspace.GetSliceCache().SetMessage(textual);
			// The result batch is applied only when the job was not cancelled and returned no
			// message text.
			if (!IsCancel && string.IsNullOrEmpty(textual))
			{
				ActionBatch batch = (ActionBatch)objRaw;
				Workspace.Scene.ExecuteCommand(batch, false);
			}
			SetStatus(ResourceStrings.ShrinkWrapTitle());
			m_setting.SetControlsEnabled(true);
		});
	}

	private void OnBatchChanged(BatchChangedArgs ev)
	{
		RefreshState();
	}

	protected override void RefreshState()
	{
		// While a job is stored in the slice cache, the controls are left as the job set them.
		if (Workspace.GetSliceCache() != null)
		{
			return;
		}
		isUpdating = true;
		m_setting.SetControlsEnabled(Workspace.GetSelectionCount() > 0);
		m_setting.SetErrorVisible(false);
		IPrintSettingsView uIShrinkWrap = m_setting;
		int obj = m_setting.GetIndex();
		uIShrinkWrap.SetScaleText(obj.ToString() + "px");
		float num2;
		if (Workspace.GetSelectionCount() > 0)
		{
			float num3 = float.MinValue;
			foreach (StlModel item in Workspace.GetSelection())
			{
				// The index maps to the mesher's level by integer division; for example, index 50
				// gives 50 / 3 - 33 = -17.
				num2 = MarchingCubesMesher.ComputeVoxelScale(item.GetWorldBounds().GetSize(), m_setting.GetIndex() / 3 - 33);
				float num4 = Math.Min(item.GetWorldBounds().GetSize().X, Math.Min(item.GetWorldBounds().GetSize().Y, item.GetWorldBounds().GetSize().Z));
				num3 = Math.Max(num2, num3);
				// The warning shows when a model's smallest side spans fewer than 4 voxels; for
				// example, a 10 mm side with a 3 mm voxel gives 3.33.
				if (num4 / num2 < 4f)
				{
					m_setting.SetErrorVisible(true);
				}
			}
			// The label reports the largest voxel size found across the selection, with two
			// decimals.
			m_setting.SetErrorText(ResourceStrings.MinimumThicknessLabel() + " " + num3.ToString("0.00") + "mm");
		}
		else
		{
			m_setting.SetErrorText(string.Empty);
		}
		isUpdating = false;
	}

	public override void Dispose()
	{
		MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachBatch<ClosedMessage>(OnSceneClosed);
		Workspace.ConfigSys().UIShrinkWrap = m_setting.GetTooltip();
	}
}
