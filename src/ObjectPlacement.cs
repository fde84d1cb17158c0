/// <summary>
/// Undoable action that sets a model's standing level: Apply and Redo use offsetY, and Undo
/// restores offsetX. Redo and Undo each set the level, then queue an update, a refresh and a
/// rebuild for the model in Workspace.Scene, and then recompute the workspace totals and slices.
/// The description joins two table strings with the model name and offsetY.
/// </summary>
internal sealed class ObjectPlacement : ActionBase2, Component
{
	private StlModel model;

	private float offsetX;

	private float offsetY;

	public ObjectPlacement(StlModel model, float offsetX, float offsetY)
	{
		SetObject(model);
		SetOffsetX(offsetX);
		SetOffsetY(offsetY);
	}

	public StlModel GetObject()
	{
		return model;
	}

	public void SetObject(StlModel value)
	{
		model = value;
	}

	private float GetOffsetX()
	{
		return offsetX;
	}

	private void SetOffsetX(float value)
	{
		offsetX = value;
	}

	private float GetOffsetY()
	{
		return offsetY;
	}

	private void SetOffsetY(float value)
	{
		offsetY = value;
	}

	public void Redo()
	{
		GetObject().SetStandingLevel(GetOffsetY());
		Workspace.Scene.AddPendingUpdate(GetObject());
		Workspace.Scene.AddPendingRefresh(GetObject());
		Workspace.Scene.AddPendingRebuild(GetObject());
		Workspace.ComputeTotals();
		Workspace.RecomputeSlices();
	}

	public void Undo()
	{
		GetObject().SetStandingLevel(GetOffsetX());
		Workspace.Scene.AddPendingUpdate(GetObject());
		Workspace.Scene.AddPendingRefresh(GetObject());
		Workspace.Scene.AddPendingRebuild(GetObject());
		Workspace.ComputeTotals();
		Workspace.RecomputeSlices();
	}

	public void Apply()
	{
		Redo();
	}

	public string GetDescription()
	{
		return StringTable.GetString(-1394803359) + GetObject().GetObjectName() + StringTable.GetString(-1394803372) + GetOffsetY();
	}
}
