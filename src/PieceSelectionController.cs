using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Presenter of the shell copy tool (CopySupportsCommand): the view's action button copies the
/// supports of each selected part from the shell they stand on onto every other disjoint shell of
/// that part, moved by the offset between the two shells' centres, one undo step per copy.
/// </summary>
internal sealed class PieceSelectionController : BaseTool
{
	private readonly IPrinterSettings view;

	public PieceSelectionController(IPrinterSettings view)
		: base(view, StringTable.GetString(-1394792454))
	{
		this.view = view;
		view.SetSupportsDrag(false);
		view.AddActionClickHandler(OnAction);
		MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnBatchChanged);
		RefreshState();
	}

	private void OnBatchChanged(BatchChangedArgs args)
	{
		RefreshState();
	}

	protected override void RefreshState()
	{
		isUpdating = true;
		view.SetActionEnabled(Workspace.GetSelectedModels().Any(stl => stl.GetAttachments().Count > 0));
		isUpdating = false;
	}

	private void OnAction(object sender, EventArgs e)
	{
		ItemCommands.EnterEditMode();
		foreach (StlModel stl in Workspace.GetSelectedModels())
		{
			Mesh2 mesh = stl.GetMesh();
			List<AttachableBase> supports = new List<AttachableBase>(stl.GetAttachments());
			if (mesh == null || supports.Count == 0)
			{
				continue;
			}
			int count = mesh.GetShells().DefaultIfEmpty(-1).Max() + 1;
			List<Vector33> centres = Enumerable.Range(0, count).Select(shell => CentreOf(stl.TrianglesOfShell(shell))).ToList();
			// The supports are taken to stand on the shell nearest their mean centre.
			Vector33 mean = new Vector33(supports.Average(s => s.GetCenterPosition().X), supports.Average(s => s.GetCenterPosition().Y), supports.Average(s => s.GetCenterPosition().Z));
			int source = Enumerable.Range(0, count).OrderBy(shell => (centres[shell] - mean).Length()).FirstOrDefault();
			for (int shell = 0; shell < count; shell++)
			{
				if (shell == source)
				{
					continue;
				}
				Vector33 offset = centres[shell] - centres[source];
				foreach (AttachableBase support in supports)
				{
					AttachableBase copy = support.Clone();
					copy.Stretch(offset.X, offset.Y, offset.Z);
					Workspace.UndoManager.Execute(new AddSupportCommand(stl, copy), false);
				}
			}
		}
		ItemCommands.ExitEditMode();
		RefreshState();
	}

	private static Vector33 CentreOf(List<Triangle2> faces)
	{
		List<Vector33> points = faces.SelectMany(f => new[] { f.GetVertex0(), f.GetVertex1(), f.GetVertex2() }).ToList();
		if (points.Count == 0)
		{
			return Vector33.Zero;
		}
		return new Vector33(points.Average(p => p.X), points.Average(p => p.Y), points.Average(p => p.Z));
	}

	public override void Dispose()
	{
		view.RemoveActionClickHandler(OnAction);
		MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnBatchChanged);
	}
}
