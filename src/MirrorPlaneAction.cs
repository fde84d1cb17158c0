using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Presenter of the mirror-supports tool (MirrorSupportsCommand). The view's mode picks the plane
/// through the selected parts' centre (Mode1: X, Mode2: Y, Mode3 and Custom: Z is never mirrored, so
/// they fall back to X); its action button mirrors each selected part's supports over that plane as
/// one undo step per support.
/// </summary>
internal sealed class MirrorPlaneAction : BaseTool
{
	private readonly IGcodeService view;

	public MirrorPlaneAction(IGcodeService view)
		: base(ResourceStrings.GetMirrorTitle())
	{
		this.view = view;
		view.HeaderText = ResourceStrings.GetMirrorTitle();
		view.ActionButtonClick += OnAction;
		MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);
		RefreshState();
	}

	protected override IRefreshable GetView()
	{
		return view;
	}

	private void OnBatchChanged(BatchChangedArgs args)
	{
		RefreshState();
	}

	protected override void RefreshState()
	{
		view.SetActionButtonEnabled(Workspace.GetSelectedModels().Any(stl => stl.GetAttachments().Count > 0));
	}

	private void OnAction(object sender, EventArgs e)
	{
		bool flipY = view.GetMode() == DisplayMode.Mode2;
		ItemCommands.EnterEditMode();
		foreach (StlModel stl in Workspace.GetSelectedModels())
		{
			Vector33 pivot = stl.GetBoundingBox().GetCenter();
			// The list is copied first: each command adds a support to the same list.
			foreach (AttachableBase support in new List<AttachableBase>(stl.GetAttachments()))
			{
				AttachableBase mirrored = support.Clone();
				// A support's nodes are mirrored with its meshes, and its winding turned (TransformNodes).
				if (mirrored is BaseSpruce spruce)
					spruce.TransformNodes(Mate.Displacement(flipY ? 1f : -1f, flipY ? -1f : 1f, 1f, pivot));
				else
					mirrored.Scale(flipY ? 1f : -1f, flipY ? -1f : 1f, 1f, pivot);
				Workspace.UndoManager.Execute(new AddSupportCommand(stl, mirrored), false);
			}
		}
		ItemCommands.ExitEditMode();
		RefreshState();
	}

	public override void Dispose()
	{
		view.ActionButtonClick -= OnAction;
		MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
	}
}
