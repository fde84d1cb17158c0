using MiteZa.objects;

/// <summary>
/// Calls Mesh.ApplyZBleedCorrection with -distance on import and +distance on export. A distance of zero or less
/// leaves the mesh unchanged both ways.
/// </summary>
internal sealed class ShapeModifier : StlExporterBase
{
	private float distance;

	private bool option;

	public ShapeModifier(float distance, bool option)
	{
		this.distance = distance;
		this.option = option;
	}

	public override void ImportStl(StlModel Mesh)
	{
		if (!(distance <= 0f))
		{
			Mesh.ApplyZBleedCorrection(0f - distance, option);
		}
	}

	public override void ExportStl(StlModel Mesh)
	{
		if (!(distance <= 0f))
		{
			Mesh.ApplyZBleedCorrection(distance, option);
		}
	}
}
