/*
 * Shows the properties of the workspace's active models in a payload holder, which also serves as
 * the tool's view. The constructor clears the holder, passes OnActiveObjectsChanged to the
 * MessageBus and fills the holder once. Each notification then reruns RefreshState. Dispose passes
 * the same handler back to the MessageBus.
 */
using System.Linq;
using MiteZa.objects;

internal sealed class SelectionSummary : BaseTool
{
	private readonly IPayloadHolder holder;

	public SelectionSummary(IPayloadHolder payloadHolder)
		: base(ResourceStrings.GetSelectionSummaryTitle())
	{
		holder = payloadHolder;
		payloadHolder.DataContext = null;
		MessageBus.GetInstance().ForEachItem<BatchChangedArgs>(OnActiveObjectsChanged);
		RefreshState();
	}

	protected override IRefreshable GetView()
	{
		return holder;
	}

	private void OnActiveObjectsChanged(BatchChangedArgs args)
	{
		RefreshState();
	}

	private void RefreshState()
	{
		// isUpdating stays true while DataContext is replaced, in the empty, single-model and
		// combined cases alike.
		isUpdating = true;
		if (Workspace.GetActiveObjectCount() == 0)
		{
			holder.DataContext = null;
		}
		else if (Workspace.GetActiveObjectCount() == 1)
		{
			PartProperties single = Workspace.GetActiveObjects().FirstOrDefault().GetFNCCalculations();
			holder.DataContext = single;
		}
		else
		{
			PartProperties total = new PartProperties();
			// The combined box starts from the first model's box and is grown by Contain for every
			// model, including the first.
			BoundingBox2 bounds = Workspace.GetActiveObjects().First().GetBoundsGeometry().Clone();
			foreach (StlModel model in Workspace.GetActiveObjects())
			{
				PartProperties part = model.GetFNCCalculations();
				total.FaceCount += part.FaceCount;
				total.VertexCount += part.VertexCount;
				// Names are joined in the order of the active objects, for example "a.stl |
				// b.stl".
				if (total.DisplayName == null)
				{
					total.DisplayName = model.GetFileName();
				}
				else
				{
					total.DisplayName = total.DisplayName + " | " + model.GetFileName();
				}
				total.VolumeMm3 += part.VolumeMm3;
				total.VolumeSupportMm3 += part.VolumeSupportMm3;
				total.SurfaceAreaMm2 += part.SurfaceAreaMm2;
				total.VolumeMl += part.VolumeMl;
				total.SurfaceAreaCm2 += part.SurfaceAreaCm2;
				// Floor height and original sizes are not combined; each pass writes the fixed
				// values 0 and -1 instead.
				total.FloorZ = 0f;
				total.OriginalSizeX = -1f;
				total.OriginalSizeY = -1f;
				total.OriginalSizeZ = -1f;
				bounds.Contain(model.GetBoundsGeometry());
			}
			total.SizeX = bounds.GetSize().X;
			total.SizeY = bounds.GetSize().Y;
			total.SizeZ = bounds.GetSize().Z;
			total.ResinPricePerLiter = Workspace.GetCurrentMaterial().Cost.ToString("#.00") + " " + Workspace.GetCurrentMaterial().CostCurrency + "/L";
			// Cost is per litre, and 1 L is 1,000,000 mm³, so 50,000 mm³ at a cost of 30 gives
			// 1.5.
			total.Price = (Workspace.GetCurrentMaterial().Cost * total.VolumeMm3 / 1000000f).ToString("##.0") + " " + Workspace.GetCurrentMaterial().CostCurrency + "/cm3";
			total.ResinDensity = Workspace.GetCurrentMaterial().Density.ToString() + " g/cm3";
			// Dividing by 1000 turns mm³ into cm³ before multiplying by the density in g/cm³, so
			// 50,000 mm³ at 1.1 gives "55.0 g".
			total.Weight = (total.VolumeMm3 * Workspace.GetCurrentMaterial().Density / 1000f).ToString("#,##0.0") + " g";
			// Float division: a zero total volume gives NaN or infinity, not an exception. The
			// quoted % leaves the ratio unscaled, so it is multiplied by 100 first.
			total.SupportRatio = (total.VolumeSupportMm3 / total.VolumeMm3 * 100f).ToString("#.0'%'");
			holder.DataContext = total;
		}
		isUpdating = false;
	}

	public override void Dispose()
	{
		MessageBus.GetInstance().ForEachBatch<BatchChangedArgs>(OnActiveObjectsChanged);
	}
}
