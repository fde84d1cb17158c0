/// <summary>
/// Undo step: marks a picked face (adds the triangle to the 3D view's marked triangles); the
/// reverse of SupportActionHandler.
/// </summary>
internal sealed class ItemReference : ActionBase2, Component
{
	private readonly Triangle2 triangle;

	public ItemReference(Triangle2 triangle)
	{
		this.triangle = triangle;
	}

	/// <summary>
	/// A face already marked is not added twice.
	/// </summary>
	public void Redo()
	{
		AppHost.GetStorage().Canvas.SelectedTriangles.AddIfAbsent(triangle);
	}

	public void Undo()
	{
		AppHost.GetStorage().Canvas.SelectedTriangles.Remove(triangle);
	}

	public void Apply()
	{
		Redo();
	}

	public string GetDescription()
	{
		return "Marked a face";
	}
}
