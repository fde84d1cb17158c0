public sealed class NodeInput
{
	public uint Id;

	public Vector33 Start = Vector33.Empty2;

	public Vector33 End = Vector33.Empty2;

	public Mesh2 Profile;

	public StlModel Model;

	public NodeInput(StlModel fp, Vector33 a, Vector33 b, bool edge = true, System.Nullable<SkiaSharp.SKColor> edgecolor = null, float edgewidth = 12f, string description = null, Mesh2 connectionSetting = null)
	{
		Model = fp;
		Start = a;
		End = b;
		// Each NodeInput built here takes a new Id from NextId(1); the parameterless constructor
		// leaves Id at 0.
		Id = Workspace.NextId(1);
		// Profile stays null when no connectionSetting is passed.
		if (connectionSetting != null)
		{
			Profile = connectionSetting;
		}
	}

	public NodeInput()
	{
	}
}
