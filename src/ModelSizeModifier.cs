using MiteZa.objects;

/// <summary>
/// Pre-step of slicing for the print profile's shrinkage correction: each model is scaled by the
/// given factors before it is sliced (ExportStl) and scaled back afterwards (ImportStl). With
/// onPlatform the scaling keeps the model's bottom where it is, else its centre.
/// </summary>
internal sealed class ModelSizeModifier : StlExporterBase
{
	private readonly float scaleX;

	private readonly float scaleY;

	private readonly float scaleZ;

	private readonly bool onPlatform;

	public ModelSizeModifier(float scaleX, float scaleY, float scaleZ, bool onPlatform)
	{
		this.scaleX = scaleX;
		this.scaleY = scaleY;
		this.scaleZ = scaleZ;
		this.onPlatform = onPlatform;
	}

	public override void ExportStl(StlModel model)
	{
		model.Scale(scaleX, scaleY, scaleZ, GetPivot(model));
	}

	public override void ImportStl(StlModel model)
	{
		model.Scale(1f / scaleX, 1f / scaleY, 1f / scaleZ, GetPivot(model));
	}

	private Vector33 GetPivot(StlModel model)
	{
		BoundingBox2 bounds = model.GetBounds();
		Vector33 pivot = bounds.GetCenter();
		if (onPlatform)
		{
			pivot.Z = bounds.GetMin().Z;
		}
		return pivot;
	}
}
