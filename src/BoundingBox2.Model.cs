using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The boxes around parts and sliced layers; apart from BoundingBox2.cs so that the box itself does
/// not depend on the document model.
/// </summary>
public sealed partial class BoundingBox2
{
	/// <summary>The box around the parts, with their supports and other attached objects when withSupports is set.</summary>
	public BoundingBox2(List<StlModel> models, bool withSupports)
		: this(Vector33.Zero, Vector33.Zero)
	{
		if (models.Count > 0)
		{
			List<BoundingBox2> boxes = models.Select(m => withSupports ? m.GetWorldBoundingBoxInclSupports() : m.GetBounds()).ToList();
			min = boxes.Select(b => b.GetMin()).Aggregate(Vector33.Min);
			max = boxes.Select(b => b.GetMax()).Aggregate(Vector33.Max);
		}
	}

	/// <summary>The box around the contour points of the sliced layers, from the lowest layer's bottom to the highest layer's top.</summary>
	public BoundingBox2(List<LayerItem> layers)
		: this(new Vector33(float.MaxValue), new Vector33(float.MinValue))
	{
		foreach (LayerItem layer in layers)
		{
			foreach (Point2D point in layer.GetLayers().SelectMany(c => c.Points))
			{
				min = Vector33.Min(min, new Vector33((float)point.X, (float)point.Y, layer.GetLowerBound()));
				max = Vector33.Max(max, new Vector33((float)point.X, (float)point.Y, layer.GetUpperBound()));
			}
		}
	}
}
