using System.Collections.Generic;

/// <summary>
/// Undo step for a model's parts list: Old holds the parts given to the step (the result of a
/// repair, a hollowing or an import into the model), New the parts the model had when the step was
/// built. Apply and Redo put the given parts on the model, Undo the earlier ones.
/// </summary>
class TrackController : ActionBase2, Component {
	StlModel FStl;
	List<Mesh2> Old;
	List<Mesh2> New;
	public TrackController(StlModel _FStl, List<Mesh2> _oldParts) {
		SetTarget(_FStl);
		SetSelectedItems(_oldParts);
		// Captures the model's current parts list, which Undo gives back, so build this step
		// before the change is applied.
		SetOwnedItems(_FStl.GetParts());
	}
	public TrackController(StlModel _FStl, Mesh2 _oldPart) {
		SetTarget(_FStl);
		SetSelectedItems(new List<Mesh2> { _oldPart });
		SetOwnedItems(_FStl.GetParts());
	}
	public StlModel GetTarget() {
		return this.FStl;
	}

	public void SetTarget(StlModel _FStl) {
		this.FStl = _FStl;
	}

	public List<Mesh2> GetSelectedItems() {
		return this.Old;
	}

	public void SetSelectedItems(List<Mesh2> _oldParts) {
		this.Old = _oldParts;
	}
	public List<Mesh2> GetOwnedItems() {
		return this.New;
	}

	public void SetOwnedItems(List<Mesh2> _parts) {
		this.New = _parts;
	}

	/// <summary>
	/// Puts the New (earlier) parts back on the model and rebuilds its view, tower ground stats and
	/// the display.
	/// </summary>
	public void Undo() {
		GetTarget().SetParts(GetOwnedItems());

		GetTarget().SetViewStyle(false);
		Workspace.Scene.AddPendingUpdate(GetTarget());
		Workspace.Scene.AddPendingRebuild(GetTarget());
		Workspace.UpdateTowersGroundStats();
		Workspace.RefreshView();
	}

	public void Redo() {
		GetTarget().SetParts(GetSelectedItems());
		GetTarget().SetViewStyle(false);
		Workspace.Scene.AddPendingUpdate(GetTarget());
		Workspace.Scene.AddPendingRebuild(GetTarget());
		Workspace.UpdateTowersGroundStats();
		Workspace.RefreshView();
	}

	/// <summary>
	/// Shows the Old (given) parts, not the New ones.
	/// </summary>
	public void Apply() {
		Redo();
	}

	public string GetDescription() {
		return "FTask from model to FStl " + GetTarget().GetName();
	}
}
