using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.objects;

/// <summary>
/// A tree support standing on the plate: each picked point gets a tip beam down to a joint, the
/// joints branch into one hub, and a trunk runs from the hub to a foot on the plate. Sizes and
/// lengths come from the support profile's tree settings.
/// </summary>
[ModelType(MiteZa.io.FTypes.FSupportTree)]
[FlagAttribute2((byte)0)]
[FlagAttribute((byte)1)]
internal sealed class ConnectedLines : BaseSpruce, IPropertyHost
{
	public short PropertyCount => 0;

	public ConnectedLines(string name, StlModel model, List<Vector33> points, List<Vector33> normals)
		: base(name, false)
	{
		SetModel(model);
		SetSettings((FSupportTreeSettings)Workspace.GetSupportProfile().SupportTreeSetting.CreateInstance());
		BuildTree(points, normals);
	}

	/// <summary>
	/// For the project reader, which fills the support in Detach.
	/// </summary>
	public ConnectedLines()
	{
	}

	public new void Attach(ISettingSetter setter)
	{
		if (!SerializationHelper.IsScanning)
		{
			base.Attach(setter);
		}
		SerializationHelper.WriteDepth(setter, PropertyCount);
	}

	public new void Detach(ISettingsReader reader)
	{
		if (!SerializationHelper.IsScanning)
		{
			base.Detach(reader);
		}
		SerializationHelper.ReadDepth(reader);
	}

	protected override ClonedObject CloneCore()
	{
		ConnectedLines clone = (ConnectedLines)base.CloneCore();
		clone.SetSettings(Settings().CreateInstance());
		return clone;
	}

	public void BuildTree(List<Vector33> points, List<Vector33> normals)
	{
		ClearAll();
		FSupportTreeSettings settings = (FSupportTreeSettings)Settings();
		Tuple<Vector33, Vector33, List<Vector33>, List<Vector33>> layout = Layout(points, Model(), settings);
		SupportLink link = ToSupportType(settings.Type);
		DiagramNode foot = new DiagramNode(Model(), NodeKind.Foot, layout.Item1, settings.DiameterFootTop, settings.DiameterFootBottom, CrossSectionKind.Circle, settings.DiameterBottom);
		DiagramNode hub = new DiagramNode(Model(), NodeKind.Junction, layout.Item2, settings.DiameterJunction2, 0f, CrossSectionKind.Circle, 1f);
		AddElement(new Beam(BeamKind.Trunk, hub, foot, settings.DiameterBottom, link));
		for (int i = 0; i < points.Count; i++)
		{
			// The tip is sunk into the surface against its normal.
			DiagramNode tip = new DiagramNode(Model(), NodeKind.Tip, points[i] - normals[i] * settings.TipContactDepth, settings.DiameterObject, 0f, CrossSectionKind.Circle, 1f);
			DiagramNode joint = new DiagramNode(Model(), NodeKind.Joint, layout.Item3[i], settings.DiameterJunction, 0f, CrossSectionKind.Circle, 1f);
			AddElement(new Beam(BeamKind.Tip, tip, joint, settings.TipBeamDiameter, link));
			AddElement(new Beam(BeamKind.Branch, joint, hub, settings.DiameterJunction, link));
		}
	}

	/// <summary>
	/// The preview of a tree on the picked points, with the profile's tree settings: foot, hub,
	/// joints and contacts.
	/// </summary>
	public static Tuple<Vector33, Vector33, List<Vector33>, List<Vector33>> kfl(List<Vector33> points, StlModel model)
	{
		return Layout(points, model, Workspace.GetSupportProfile().SupportTreeSetting);
	}

	/// <summary>
	/// Joints lie DistanceObject below their contacts; the hub lies DistanceJunction below the
	/// joints' centre, but at least one foot height above the foot, which stands on the part's
	/// lowest level under the hub.
	/// </summary>
	private static Tuple<Vector33, Vector33, List<Vector33>, List<Vector33>> Layout(List<Vector33> points, StlModel model, FSupportTreeSettings settings)
	{
		List<Vector33> joints = points.Select(p => p - Vector33.UnitZ * settings.DistanceObject).ToList();
		Vector33 centre = new Vector33(joints.Average(p => p.X), joints.Average(p => p.Y), joints.Min(p => p.Z));
		Vector33 foot = new Vector33(centre.X, centre.Y, settings.FootHeight / 2f + model.GetStandingLevel());
		Vector33 hub = new Vector33(centre.X, centre.Y, Math.Max(centre.Z - settings.DistanceJunction, foot.Z + settings.FootHeight));
		return Tuple.Create(foot, hub, joints, points.ToList());
	}

	public override void ApplySettings(FAttachedObjectSettings settings)
	{
		SetSettings(settings);
		List<DiagramNode> tips = GetNodes().Where(n => n.GetKind() == NodeKind.Tip).ToList();
		BuildTree(tips.Select(n => n.GetPosition()).ToList(), tips.Select(n => Vector33.Empty2).ToList());
	}
}
