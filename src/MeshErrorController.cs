/*
 * Totals the mesh errors of every loaded model for the view, toggles the display of each issue
 * kind, and starts or cancels a repair job. The view's started event toggles a Workspace display
 * flag and redraws. Its finished event starts a MeshRepairJob when no slice cache is set, and
 * cancels otherwise. While a job sits in the slice cache, RefreshState returns at once, so counts
 * are not recomputed during a repair. Dispose clears every display flag and passes both message
 * handlers back to the bus.
 */
using MiteZa.objects;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class MeshErrorController : BaseTool
{
	public readonly ILayerSettings View;

	public MeshErrorController(ILayerSettings wnd) : base(wnd, ResourceStrings.MeshErrors())
	{
		View = wnd;
		wnd.AddFinished(new EventHandler(OnRepairClicked));
		wnd.AddStarted(new EventHandler(OnIssueToggled));
		MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachItem<ClosedMessage>(OnClosed);
		RefreshState();
	}

	private void OnIssueToggled(object sender, EventArgs e)
	{
		// The sender is the issue kind itself, not a control, and a sender of another type throws
		// InvalidCastException. A kind that matches no branch changes no flag but still triggers
		// the redraw.
		MeshIssueKind kind = (MeshIssueKind) sender;
		if (kind == MeshIssueKind.NakedEdge)
		{
			Workspace.ShowNakedEdges = !Workspace.ShowNakedEdges;
		}
		else if (kind == MeshIssueKind.PlanarHole)
		{
			Workspace.ShowPlanarHoles = !Workspace.ShowPlanarHoles;
		}
		else if (kind == MeshIssueKind.NonPlanarHole)
		{
			Workspace.ShowNonPlanarHoles = !Workspace.ShowNonPlanarHoles;
		}
		else if (kind == MeshIssueKind.NonManifoldEdge)
		{
			Workspace.ShowNonManifoldEdges = !Workspace.ShowNonManifoldEdges;
		}
		else if (kind == MeshIssueKind.IntersectingFace)
		{
			Workspace.ShowIntersectingFaces = !Workspace.ShowIntersectingFaces;
		}
		else if (kind == MeshIssueKind.InvertedNormal)
		{
			Workspace.ShowInvertedNormals = !Workspace.ShowInvertedNormals;
		}
		else if (kind == MeshIssueKind.DegenerateFace)
		{
			Workspace.ShowDegenerateFaces = !Workspace.ShowDegenerateFaces;
		}
		else if (kind == MeshIssueKind.DuplicateFace)
		{
			Workspace.ShowDuplicateFaces = !Workspace.ShowDuplicateFaces;
		}
		else if (kind == MeshIssueKind.DisjointParts)
		{
			Workspace.ShowDisjointParts = !Workspace.ShowDisjointParts;
		}

		AppHost.GetStorage().Canvas.Redraw(false);
	}

	private void OnRepairClicked(object sender, EventArgs e)
	{
		// A null slice cache means no job is running, so this click starts one; otherwise the same
		// click cancels the job, making the button a start/stop toggle.
		if (Workspace.GetSliceCache() == null)
		{
			// The job is stored before StartRunning, so from here on RefreshState and
			// OnBatchChanged skip their work.
			Workspace.SetSliceCache(new MeshRepairJob(new LogMessageHandler(OnLogMessage), new StatusCallback(OnRepairStatus), Workspace.GetStlModels()));
			StartRunning();
			return;
		}
		CancelJob();
	}

	private void OnClosed(ClosedMessage message)
	{
		// Closing cancels the repair in the same way a second click does.
		CancelJob();
	}

	private void OnRepairStatus(bool success, string message)
	{
		// The view update runs through RunOnUi. The session read inside it is the cache stored
		// when the repair started.
		RunOnUi(View, new Action(() =>
		{
			ISessionScope session = Workspace.GetSliceCache();
			session.SetMessage(message);
			SetStatus(ResourceStrings.RepairComplete());
			RefreshState();
		}));
	}

	private void OnBatchChanged(BatchChangedArgs args)
	{
		// Batch changes are ignored during a repair; RefreshState would return early anyway.
		if (Workspace.GetSliceCache() != null)
		{
			return;
		}
		RefreshState();
	}

	protected override void RefreshState()
	{
		if (Workspace.GetSliceCache() != null)
		{
			return;
		}
		// isUpdating stays true while the view is written, and is cleared even when the handle
		// check skips counting.
		isUpdating = true;
		// The view is enabled only when at least one model is loaded, and this runs even when the
		// handle check below fails.
		View.SetEnabled(Workspace.GetModelCount() > 0);
		if (View.IsHandleCreated())
		{
			// All meshes of all STL models are flattened into one list, so each total is a sum
			// over every mesh.
			List<Mesh2> meshes = Workspace.GetStlModels().SelectMany((StlModel model) => model.GetMeshes()).ToList();
			// num through num9 hold the totals for planar holes, non-manifold edges, intersecting
			// faces, naked edges, inverted normals, non-planar holes, duplicate faces, degenerate
			// faces and disjoint parts, in that order.
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			int num6 = 0;
			int num7 = 0;
			int num8 = 0;
			int num9 = 0;
			foreach (Mesh2 mesh in meshes)
			{
				// A mesh not checked yet is checked now: its holes, inverted normals, intersecting
				// faces and disjoint parts; loading it found the other errors (LoadFaces).
				if (mesh is SurfaceMesh surface && surface.PlanarHoles == null)
				{
					surface.FindBoundaryLoops();
					surface.MarkSharpEdges();
					surface.FindIntersectingPairs();
					surface.DisjointPartCount = surface.LabelComponents(null).Item2;
				}
				// A null list or a missing part count adds nothing. For example, meshes with 3
				// planar holes and with a null list give a total of 3.
				if (mesh.PlanarHoles != null)
				{
					num += mesh.PlanarHoles.Count;
				}
				if (mesh.NonManifoldEdges != null)
				{
					num2 += mesh.NonManifoldEdges.Count;
				}
				if (mesh.IntersectingFaces != null)
				{
					num3 += mesh.IntersectingFaces.Count;
				}
				if (mesh.NakedEdges != null)
				{
					num4 += mesh.NakedEdges.Count;
				}
				if (mesh.InvertedNormals != null)
				{
					num5 += mesh.InvertedNormals.Count;
				}
				if (mesh.NonPlanarHoles != null)
				{
					num6 += mesh.NonPlanarHoles.Count;
				}
				if (mesh.DuplicateFaces != null)
				{
					num7 += mesh.DuplicateFaces.Count;
				}
				if (mesh.DegenerateFaces != null)
				{
					num8 += mesh.DegenerateFaces.Count;
				}
				if (mesh.DisjointPartCount.HasValue)
				{
					num9 += mesh.DisjointPartCount.Value;
				}
			}
			// Each total goes to its own setter in counting order, so changing what a count means
			// requires changing both its sum and the setter that receives it.
			View.SetLayerCount2(num);
			View.SetBottomLayerCount(num2);
			View.SetExposureMs(num3);
			View.SetBottomExposureMs(num4);
			View.SetWaitBeforeMs(num5);
			View.SetWaitAfterMs(num6);
			View.SetLiftHeight(num7);
			View.SetLiftSpeed(num8);
			View.SetRetractSpeed(num9);
		}
		isUpdating = false;
	}

	public override void Dispose()
	{
		// Every display flag is cleared so no issue overlay stays visible after the tool is
		// disposed.
		Workspace.ShowNakedEdges = false;
		Workspace.ShowPlanarHoles = false;
		Workspace.ShowNonManifoldEdges = false;
		Workspace.ShowIntersectingFaces = false;
		Workspace.ShowInvertedNormals = false;
		Workspace.ShowDegenerateFaces = false;
		Workspace.ShowDuplicateFaces = false;
		Workspace.ShowDisjointParts = false;
		Workspace.ShowNonPlanarHoles = false;
		// ForEachBatch gets the same two handlers that the constructor passed to ForEachItem.
		MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
		MessageBus.GetInstance().ForEachBatch<ClosedMessage>(OnClosed);
	}
}
