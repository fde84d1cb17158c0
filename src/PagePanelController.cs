/*
 * Runs the hollowing tool panel. The constructor sets panel defaults, loads the tooltip from the
 * UIHollow setting and hooks value, apply, batch-changed and closed events. RefreshState then
 * checks every selected model against the panel values. Apply starts a HollowJob, which is stored
 * as the workspace slice cache, or cancels the running job. Completion is handled through RunOnUi
 * and records the job's undo batch. Dispose writes the tooltip back to the setting.
 */
using MiteZa.code;
using MiteZa.objects;
using System;
using System.Linq;

internal sealed class PagePanelController : BaseTool
{
	public readonly IImageProperties Panel;
	public PagePanelController(IImageProperties a) : base(a, ResourceStrings.GetHollowTitle())
	{
		Panel = a;
		a.SetZoomValue(100);
		a.SetOpacityValue(20);
		a.SetSupportsDrag(false);
		a.AddApplyClickHandler(OnApplyClick);
		a.AddValueChangedHandler(OnValueChanged);
		a.SetTooltip(Workspace.GetSettings().UIHollow);
		MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachItem<ClosedMessage>(OnClosed);
		a.SetImage(BitmapCache.GetCachedBitmap004());
		RefreshState();
	}
	private void OnValueChanged(object sender, EventArgs e)
	{
		// RefreshState raises this flag while it writes control values, so value-changed events
		// fired by those writes do not start a nested refresh.
		if (isUpdating)
			return;
		RefreshState();
	}
	private void OnApplyClick(object sender, EventArgs e)
	{
		// When the title reads as the cancel text, the click cancels the job instead of starting
		// one.
		if (Panel.GetTitle() != ResourceStrings.GetCancelText())
		{
			// If linked copies cannot be combined, the click does nothing and no job is created.
			if (!ItemCommands.TryCombineLinked(Workspace.GetSelectedStls()))
			{
				return;
			}
			// While the slice cache holds this job, RefreshState returns at once, so the panel is
			// not revalidated during the run.
			Workspace.SetSliceCache(new HollowJob(new LogMessageHandler(OnLogMessage), new CompletionCallback(OnJobCompleted), Workspace.GetSelectedStls().ToList<StlModel>(), Panel.GetZoomValue(), Panel.GetScaleValue(), Panel.GetAutoFitChecked(), Panel.GetOpacityValue()));
			StartRunning();
			return;
		}
		CancelJob();
	}
	private void OnClosed(ClosedMessage a)
	{
		CancelJob();
	}
	/// <summary>
	/// Runs on the UI thread. The job is always finished. The undo batch is recorded, and the
	/// view optionally switched to transparent, only when there are no errors and no error text.
	/// </summary>
	private void OnJobCompleted(bool hasErrors, object obj, string error)
	{
		object item = obj;
		RunOnUi((IUiDispatcher)Panel, delegate
		{
			Workspace.GetSliceCache().SetMessage(error);
			if (!hasErrors && string.IsNullOrEmpty(error))
			{
				// The result object is cast to an undo batch only on success; on failure it is
				// never read.
				ActionBatch batch = (ActionBatch)item;
				Workspace.UndoHistory.Add(batch, false);
				if (Panel.GetPrimaryChecked())
				{
					ToolBarRegistry.TransparentViewCommand.Activate();
				}
			}
			SetStatus(ResourceStrings.GetHollowTitle());
			Panel.SetEnabled(true);
		});
	}
	private void OnBatchChanged(BatchChangedArgs a)
	{
		RefreshState();
	}
	protected override void RefreshState()
	{
		if (Workspace.GetSliceCache() != null)
			return;
		isUpdating = true;
		Panel.SetEnabled(Workspace.GetSelectedCount() > 0);
		Panel.SetZoomText(Panel.GetZoomValue().ToString() + StringTable.Get(-1394825146));
		Panel.SetOpacityText(Panel.GetOpacityValue().ToString() + StringTable.Get(-1394825146));
		// The opacity controls are enabled only while auto-fit is checked.
		Panel.SetOpacityControlsEnabled(Panel.GetAutoFitChecked());
		Panel.SetErrorVisible(false);
		if (Workspace.GetSelectedCount() > 0)
		{
			float maxScale = float.MinValue;
			float scale, minSize;
			foreach (StlModel stl in Workspace.GetSelectedStls())
			{
				// The argument is zoom / 3 - 33, so the default zoom of 100 gives a value close to
				// zero.
				scale = MarchingCubesMesher.ComputeVoxelScale(stl.GetMesh().GetSize(), Panel.GetZoomValue() / 3 - 33);
				minSize = Math.Min(stl.GetMesh().GetSize().X, Math.Min(stl.GetMesh().GetSize().Y, stl.GetMesh().GetSize().Z));
				// The info text shows the largest voxel scale across the whole selection. Once any
				// model fails, the error stays visible, and the last failing model sets the error
				// text.
				maxScale = Math.Max(scale, maxScale);
				// This flags a resolution error when the smallest side spans fewer than four
				// voxels. For example, a 10 mm side at scale 3 gives 3.33.
				if (minSize / scale < 4f)
				{
					Panel.SetErrorVisible(true);
					Panel.SetErrorText(ResourceStrings.GetResolutionError());
				}
				else if (Panel.GetScaleValue() > minSize / 3f)
				{
					Panel.SetErrorText(ResourceStrings.GetScaleError());
					Panel.SetErrorVisible(true);
				}
			}
			Panel.SetInfoText(ResourceStrings.GetScaleInfoLabel() + StringTable.Get(-1394820649) + maxScale.ToString(StringTable.Get(-1394850442)) + StringTable.Get(-1394791376));
		}
		else
		{
			Panel.SetInfoText(string.Empty);
		}
		isUpdating = false;
	}
	public override void Dispose()
	{
		MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachBatch<ClosedMessage>(OnClosed);
		FSettings fSettings = Workspace.GetSettings();
		// This pairs with the constructor so the tooltip is kept across sessions.
		fSettings.UIHollow = Panel.GetTooltip();
	}
}
