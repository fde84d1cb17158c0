/*
 * Builds a multi-branch sprue support. Each model contact point links to its own junction point,
 * all junction points link to one shared load node, and a single stem runs from that node to an
 * end node. The constructor sets the model and settings before building, because `BuildSupports`
 * reads both. `ApplySettings` later resizes the nodes and stem that `BuildSupports` created,
 * looking them up by their kind. Serialization writes a depth marker with no properties of its
 * own.
 */
using System.Collections.Generic;
using System.Linq;
using MiteZa.io;
using MiteZa.objects;

[ModelType(FTypes.FSprueMulti2)]
internal sealed class MultiSprueSupport : BaseSpruce, IPropertyHost
{
	public void Attach(ISettingSetter bytes)
	{
		// While `SerializationHelper.IsScanning` is set, the base state is skipped and only the
		// depth marker is written.
		if (!SerializationHelper.IsScanning)
			base.Attach(bytes);
		// `PropertyCount` is 0, so no values of this class follow the depth marker.
		SerializationHelper.WriteDepth(bytes, PropertyCount);
	}

	public void Detach(ISettingsReader bytes)
	{
		if (!SerializationHelper.IsScanning)
			base.Detach(bytes);
		SerializationHelper.ReadDepth(bytes);
	}

	public short PropertyCount
	{
		get
		{
			return 0;
		}
	}

	public MultiSprueSupport(StlModel model, List<Vector33> forward, List<Vector33> backward)
		: base(string.Empty, false)
	{
		SetModel(model);
		// A new settings instance is created from the workspace template, so later changes to the
		// template do not reach this support.
		SetSettings((FSprueMulti2Settings)Workspace.GetSettings().SprueMulti2Settings.CreateInstance());
		BuildSupports(forward, backward);
	}

	/// <summary>
	/// For the project reader, which fills the support in Detach.
	/// </summary>
	public MultiSprueSupport()
	{
	}

	public MultiSprueSupport CloneAs()
	{
		return CloneCore() as MultiSprueSupport;
	}

	protected override ClonedObject CloneCore()
	{
		var clone = base.CloneCore() as MultiSprueSupport;
		// The clone gets its own settings instance, so applying settings to one copy does not
		// resize the other.
		clone.SetSettings(Settings().CreateInstance());
		return clone;
	}

	#region Parameter
	/// <summary>
	/// The two lists are paired by index, and the backward list must be at least as long as the
	/// forward list. With empty lists, the LINQ `Average` calls throw because there is nothing to
	/// average.
	/// </summary>
	public void BuildSupports(List<Vector33> modelClosestPointsForward, List<Vector33> modelClosestPointsBackward)
	{
		ClearAll();
		var settings = (FSprueMulti2Settings)Settings();
		modelClosestPointsBackward.ForEach(x => x.Normalize());
		var juntionPoints = new List<Vector33>();
		// Junction i lies `DistanceJunction` along backward[i] from forward[i]. For example,
		// forward (0,0,0), backward (0,0,-1) and distance 2 give (0,0,-2).
		for (int i = 0; i < modelClosestPointsForward.Count; i++)
			juntionPoints.Add(new Vector33(modelClosestPointsForward[i] + settings.DistanceJunction * modelClosestPointsBackward[i]));
		Vector33 avgJunction = new Vector33(juntionPoints.Average(a => a.X), juntionPoints.Average(x => x.Y), juntionPoints.Average(x => x.Z));
		// The mean of the backward vectors serves as the shared direction for the load node and
		// the stem.
		Vector33 avgJunctionTop = new Vector33(modelClosestPointsBackward.Average(a => a.X), modelClosestPointsBackward.Average(x => x.Y), modelClosestPointsBackward.Average(x => x.Z));
		// Load node is the mean junction point moved `DistanceJunction2` along the shared
		// direction, and the end node lies a further `Length` beyond it.
		Vector33 avgJunctionTop2 = avgJunction + avgJunctionTop * settings.DistanceJunction2;
		Vector33 avgJunctionEnd = avgJunctionTop2 + avgJunctionTop * settings.Length;
		DiagramNode junction = new DiagramNode(Model(), NodeKind.ConnectionLoad, avgJunctionTop2, settings.DiameterJunction2, 0f, CrossSectionKind.Round, 1f);
		for (int i = 0; i < modelClosestPointsForward.Count; i++)
		{
			DiagramNode modelContactPoint = new DiagramNode(Model(), NodeKind.ModelContactPoint, modelClosestPointsForward[i], settings.DiameterObject, 0f, CrossSectionKind.Round, 1f);
			DiagramNode junctionPoint = new DiagramNode(Model(), NodeKind.ConnectionPoint, juntionPoints[i], settings.DiameterJunction, 0f, CrossSectionKind.Round, 1f);
			// The branch beams pass -1 as their width. Only the stem gets an explicit width,
			// `DiameterMiddle`, and `ApplySettings` resizes only the stem.
			Beam connection1 = new Beam(BeamKind.Connection1, modelContactPoint, junctionPoint, -1f, SupportLink.None);
			AddElement(connection1);
			Beam connection2 = new Beam(BeamKind.Connection2, junctionPoint, junction, -1f, SupportLink.None);
			AddElement(connection2);
		}
		DiagramNode support0 = new DiagramNode(Model(), NodeKind.SupportEnd, avgJunctionEnd, settings.DiameterEnd, 0f, CrossSectionKind.Round, 1f);
		Beam xconnection2 = new Beam(BeamKind.Connection3, junction, support0, settings.DiameterMiddle, SupportLink.Linked);
		AddElement(xconnection2);
	}

	public override void ApplySettings(FAttachedObjectSettings settings)
	{
		var settingsCast = (FSprueMulti2Settings)settings;
		SetSettings(settingsCast);
		var itemsModel = GetNodes();
		foreach (var item in itemsModel.Where(a => a.GetKind() == NodeKind.ModelContactPoint))
			item.ScaleTo(settingsCast.DiameterObject);
		foreach (var item in GetNodes().Where(a => a.GetKind() == NodeKind.ConnectionPoint))
			item.ScaleTo(settingsCast.DiameterJunction);
		// Each of these three lookups expects exactly the one load node, stem and end node made by
		// `BuildSupports`.
		GetNodes().Where(a => a.GetKind() == NodeKind.ConnectionLoad).FirstOrDefault().ScaleTo(settingsCast.DiameterJunction2);
		GetElements().Where(a => a.GetDocument() == BeamKind.Connection3).FirstOrDefault().SetWidth(settingsCast.DiameterMiddle);
		GetNodes().Where(a => a.GetKind() == NodeKind.SupportEnd).FirstOrDefault().ScaleTo(settingsCast.DiameterEnd);
	}
	#endregion
}
