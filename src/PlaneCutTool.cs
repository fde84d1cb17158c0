/*
 * Runs the plane-cut tool. It keeps one GumballTarget on the canvas as the cut plane, and that
 * plane is rebuilt whenever a PointsChangedEvent arrives. Control changes re-anchor the plane,
 * with isUpdating blocking echoes from UpdateState. Apply splits the target's first SurfaceMesh at
 * the plane and adds the pieces as new models in one ActionBatch. After a cut, or on Dispose, the
 * plane is cleared and the tool's tooltip is stored back into the config.
 */
using System;
using System.Linq;
using MiteZa.objects;

[FlagAttribute2(0)]
[Flag(1)]
internal sealed class PlaneCutTool : BaseTool
{
	private readonly ILiftSettings m_parent;

	public PlaneCutTool(ILiftSettings parent)
		: base(ResourceStrings.CutToolTitle())
	{
		m_parent = parent;
		// These starting values make the Custom anchor direction (1, 0, 0) until the user changes
		// them.
		parent.SetEnabled(true);
		parent.SetSpeed(1f);
		parent.SetHeight(0f);
		parent.SetDepth(0f);
		parent.SetTooltip(Workspace.ConfigSys().UIPlaneCut);
		parent.AddRetracted(ButtonPressed_Apply);
		parent.AddStarted(PositionChanged);
		// The same handler is passed to ForEachBatch in Dispose.
		MessageBus.GetInstance().ForEachItem<PointsChangedEvent>(OnSTLListChange);
		// A plane is made only when exactly one STL or one item is selected; otherwise UpdateState
		// shows the select-object hint.
		if (Workspace.GetSelectedStlCount() == 1)
		{
			CreateCutPlane(Workspace.GetSelectedStls().First(), null);
		}
		else if (Workspace.GetSelectionCount() == 1)
		{
			CreateCutPlane(Workspace.GetSelection().First(), null);
		}
		UpdateState();
	}

	protected override IRefreshable GetView() => m_parent;

	private void PositionChanged(object? sender, EventArgs? e)
	{
		// UpdateState sets isUpdating while it writes the controls, so the events it raises do
		// not feed back here.
		if (!isUpdating)
		{
			OnTransformChanged();
			UpdateState();
		}
	}

	private void ButtonPressed_Apply(object? sender, EventArgs? e)
	{
		GumballTarget stackPanelCutPlane = AppHost.GetStorage().Canvas.ActiveGumballTarget;
		// The cut needs a plane on an object, a SurfaceMesh as the object's first mesh, and a true
		// result from FindItemGroup; if any of these fails, nothing changes.
		if (stackPanelCutPlane == null || stackPanelCutPlane.Target == null)
		{
			return;
		}
		StlModel fStl = stackPanelCutPlane.Target;
		if (!(fStl.GetMeshes().FirstOrDefault() is SurfaceMesh))
		{
			return;
		}
		if (!ItemCommands.FindItemGroup(fStl))
		{
			return;
		}
		SurfaceMesh mesh = (SurfaceMesh)fStl.GetMeshes().First();
		ItemCommands.EnterEditMode();
		// The plane point and normal come from the gumball's position and direction. IsEnabled is
		// passed to the splitter and also decides below whether each piece goes through
		// GroupStrokes.
		SplitResult result = TriangleSplitter.SplitTriangles(fStl, stackPanelCutPlane.GetPlanePoint(stackPanelCutPlane.Position), stackPanelCutPlane.GetPlaneNormal(stackPanelCutPlane.Direction), mesh, m_parent.IsEnabled());
		// When isVisible is set, only result.label is passed to Delete and no pieces are added,
		// but the cleanup below still runs.
		if (result.isVisible)
		{
			AppHost.GetTheme().Delete(result.label);
		}
		else
		{
			ActionBatch batch = new ActionBatch();
			batch.Add(new GroupOperation(fStl));
			// Pieces are named from 1 upward, so a model "Bracket" yields "Bracket 1", "Bracket 2"
			// and so on.
			int index = 1;
			foreach (SurfaceMesh part in result.runs)
			{
				if (m_parent.IsEnabled())
				{
					ChangeState repair = GarleRio.StrokeGrouper.GroupStrokes(part);
					// When HasChanges is set, the repair label is passed to Delete and the raw
					// part is kept; otherwise repair.SecondaryItem becomes the piece.
					if (repair.HasChanges)
					{
						AppHost.GetTheme().Delete(repair.Label);
						StlModel unrepaired = new StlModel(fStl.GetName() + " " + index.ToString(), part);
						batch.Add(new CopyItem(unrepaired));
					}
					else
					{
						StlModel repaired = new StlModel(fStl.GetName() + " " + index.ToString(), repair.SecondaryItem);
						batch.Add(new CopyItem(repaired));
					}
				}
				else
				{
					StlModel piece = new StlModel(fStl.GetName() + " " + index.ToString(), part);
					batch.Add(new CopyItem(piece));
				}
				index++;
			}
			if (batch.HasChildren())
			{
				Workspace.Scene.ExecuteCommand(batch, false);
			}
		}
		NullCutPlane();
		Workspace.Viewport.Refresh();
		ItemCommands.ExitEditMode();
		AppHost.GetStorage().Canvas.Redraw(true);
	}

	private void UpdateState()
	{
		// isUpdating stays set while the controls are written, so PositionChanged ignores the
		// events these setters raise.
		RunOnUi((IUiDispatcher)m_parent, delegate
		{
			isUpdating = true;
			if (AppHost.GetStorage().Canvas.ActiveGumballTarget != null)
			{
				m_parent.SetInverted(true);
				m_parent.SetLabelText(string.Empty);
			}
			else
			{
				m_parent.SetInverted(false);
				m_parent.SetLabelText(ResourceStrings.SelectObjectHint());
			}
			isUpdating = false;
		});
	}

	private void OnSTLListChange(PointsChangedEvent a)
	{
		ToolBarRegistry.RaiseChanged();
		CreateCutPlane(a.stlModel, a.minCorner);
		UpdateState();
	}

	/// <summary>
	/// The anchor defaults to BottomCenter. Custom uses the three values as a normalized direction;
	/// for example, (3, 0, 4) becomes (0.6, 0, 0.8).
	/// </summary>
	private Vector33 GetAnchor()
	{
		Vector33 value = Vector33.BottomCenter;
		if (m_parent.GetCurve() == CacheMode.Center)
		{
			value = Vector33.Center;
		}
		if (m_parent.GetCurve() == CacheMode.BottomLeft)
		{
			value = Vector33.BottomLeft;
		}
		if (m_parent.GetCurve() == CacheMode.Custom)
		{
			value = new Vector33(m_parent.GetSpeed(), m_parent.GetHeight(), m_parent.GetDepth()).Normalized();
		}
		return value;
	}

	public void CreateCutPlane(StlModel obj_stl, Vector33? alter_anchor_pos)
	{
		// The plane starts at the lower corner of the model's world bounds unless the caller
		// passes a position, which PointsChangedEvent does with minCorner.
		Vector33 value = obj_stl.GetWorldBounds().GetLowerBound();
		if (alter_anchor_pos.HasValue)
		{
			value = alter_anchor_pos.Value;
		}
		float rotateDg = obj_stl.GetWorldBounds().GetRotation();
		// The old gumball is removed first, so only one plane exists on the canvas at a time.
		if (AppHost.GetStorage().Canvas.ActiveGumballTarget != null)
		{
			AppHost.GetStorage().Canvas.ActiveGumballTarget.Remove();
		}
		AppHost.GetStorage().Canvas.ActiveGumballTarget = new GumballTarget(obj_stl, GetAnchor(), value, rotateDg);
		Workspace.Viewport.Refresh();
		AppHost.GetStorage().Canvas.Redraw(false);
	}

	public void OnTransformChanged()
	{
		GumballTarget stackPanelCutPlane = AppHost.GetStorage().Canvas.ActiveGumballTarget;
		if (stackPanelCutPlane == null)
		{
			return;
		}
		// Keeps the current position and applies only the anchor that the controls now select.
		stackPanelCutPlane.Update(stackPanelCutPlane.Position, GetAnchor());
		AppHost.GetStorage().Canvas.Redraw(false);
	}

	private void NullCutPlane()
	{
		AppHost.GetStorage().Canvas.ClearPreview(true);
		AppHost.GetStorage().Canvas.ActiveGumballTarget = null;
		ToolBarRegistry.RaiseChanged();
	}

	public override void Dispose()
	{
		NullCutPlane();
		// The plane's tool kind ends with it, or the gumball would go on moving a plane that is gone.
		if (Workspace.ActiveTool == Workspace.ToolKind.AddSupports)
		{
			Workspace.ChangePrintStage(Workspace.ToolKind.None, false);
		}
		MessageBus.GetInstance().ForEachBatch<PointsChangedEvent>(OnSTLListChange);
		// Writes the tool's tooltip back to the UIPlaneCut config field that the constructor read
		// it from.
		Workspace.ConfigSys().UIPlaneCut = m_parent.GetTooltip();
		AppHost.GetStorage().Canvas.Redraw(false);
		if (AppHost.GetStorage().Canvas.ActiveGumballTarget != null)
		{
			AppHost.GetStorage().Canvas.ActiveGumballTarget.Remove();
		}
	}
}
