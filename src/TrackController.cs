using System.Collections.Generic;

/// <summary>
/// Undo step for a model's parts list: Old holds the earlier parts, New the parts the model had
/// when this step was built.
/// </summary>
class TrackController : ActionBase2, Component {
	MiteZa.objects.StlModel FStl;
	List<Mesh2> Old;
	List<Mesh2> New;
	public TrackController(MiteZa.objects.StlModel _FStl, List<Mesh2> _oldParts) {
		SetTarget(_FStl);
		SetSelectedItems(_oldParts);
		// Captures the model's current parts list, so build this step after the change has been
		// applied.
		SetOwnedItems(_FStl.GetParts());
	}
	public TrackController(MiteZa.objects.StlModel _FStl, Mesh2 _oldPart) {
		SetTarget(_FStl);
		SetSelectedItems(new List<Mesh2> { _oldPart });
		SetOwnedItems(_FStl.GetParts());
	}
	public MiteZa.objects.StlModel GetTarget() {
		return this.FStl;
	}

	public void SetTarget(MiteZa.objects.StlModel _FStl) {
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
	/// Puts the New parts back on the model and rebuilds its view, tower ground stats and the
	/// display.
	/// </summary>
	public void Redo() {
		GetTarget().SetParts(GetOwnedItems());

		GetTarget().SetViewStyle(false);
		Workspace.Scene.AddPendingUpdate(GetTarget());
		Workspace.Scene.AddPendingRebuild(GetTarget());
		Workspace.UpdateTowersGroundStats();
		Workspace.RefreshView();
	}

	public void Undo() {
		GetTarget().SetParts(GetSelectedItems());
		GetTarget().SetViewStyle(false);
		Workspace.Scene.AddPendingUpdate(GetTarget());
		Workspace.Scene.AddPendingRebuild(GetTarget());
		Workspace.UpdateTowersGroundStats();
		Workspace.RefreshView();
	}

	/// <summary>
	/// Refresh shows the Old parts, not the New ones.
	/// </summary>
	public void Apply() {
		Undo();
	}

	public string GetDescription() {
		return "FTask from model to FStl " + GetTarget().GetName();
	}
}
