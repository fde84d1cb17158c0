/*
 * Builds and stores a tree-shaped support made of one foot beam and one branch per contact point.
 * The constructor attaches the model, takes settings from the support profile and builds the
 * geometry. BuildTreeSupport places a base node behind the blocker, a shared middle node, and a
 * tip node for each point. ComputeTipLayout splits picked points into the lowest one and the rest,
 * and works out a middle position in the same way. Attach and Detach write and read the base state
 * plus a zero-property depth marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[ModelType(MiteZa.io.FTypes.FSupportInternalTree)]
internal sealed class TreeSupport2 : BaseSpruce, IPropertyHost
{
	public short PropertyCount => 0;
	public void Attach(ISettingSetter writer)
	{
		// While scanning, only the depth marker is written. Detach skips the base state under the
		// same flag, so writer and reader stay in step.
		if (!SerializationHelper.IsScanning)
		{
			base.Attach(writer);
		}
		SerializationHelper.WriteDepth(writer, PropertyCount);
	}

	public void Detach(ISettingsReader reader)
	{
		if (!SerializationHelper.IsScanning)
		{
			base.Detach(reader);
		}
		SerializationHelper.ReadDepth(reader);
	}

	public TreeSupport2(string name, StlModel model, Vector33 blocker, Vector33 normal, List<Vector33> points, List<Vector33> normals)
		: base(name, false)
	{
		SetModel(model);
		// Settings come from CreateInstance on the current profile's tree setting, and they must
		// be set before BuildTreeSupport reads them.
		SetSettings((MiteZa.objects.FSupportInternalTreeSettings)Workspace.GetSupportProfile().SupportInternalTreeSetting.CreateInstance());
		BuildTreeSupport(blocker, normal, points, normals);
	}

	/// <summary>
	/// For the project reader, which fills the support in Detach.
	/// </summary>
	public TreeSupport2()
	{
	}

	public TreeSupport2 CloneSupport()
	{
		return (TreeSupport2)CloneCore();
	}

	protected override ClonedObject CloneCore()
	{
		TreeSupport2 obj = (TreeSupport2)base.CloneCore();
		// The clone gets settings from CreateInstance on this support's settings rather than the
		// same reference.
		obj.SetSettings(Settings().CreateInstance());
		return obj;
	}

	public void BuildTreeSupport(Vector33 blocker, Vector33 normal, List<Vector33> points, List<Vector33> normals)
	{
		// Removes earlier elements so a rebuild replaces the tree instead of adding to it.
		ClearAll();
		MiteZa.objects.FSupportInternalTreeSettings tree = (MiteZa.objects.FSupportInternalTreeSettings)Settings();
		// Moves back along the normal by the contact depth: blocker (0,0,5), normal (0,0,1) and
		// depth 0.5 give (0,0,4.5).
		Vector33 bottom = blocker - normal * tree.TipContactDepth;
		// Average throws on an empty points list, so at least one point is required.
		Vector33 tree_add = new(points.Average((Vector33 ui) => ui.X),
			points.Average(v => v.Y),
			points.Average(v => v.Z));
		// Lowers the average halfway toward blocker on Z; an average of 20 with
		// blocker at 4 gives 12.
		Vector33 middlePosition = tree_add + new Vector33(0.0f, 0.0f, -(tree_add.Z - blocker.Z) / 2.0f);

		DiagramNode bot = new DiagramNode(Model(), NodeKind.Base, bottom, tree.DiameterBottom, 0f, CrossSectionKind.Round, 1f);
		DiagramNode mid = new DiagramNode(Model(), NodeKind.Middle, middlePosition, tree.DiameterMiddle, 0f, CrossSectionKind.Round, 1f);

		Beam beambottom = new Beam(BeamKind.Straight, bot, mid, tree.TipFootBeamDiameter, BaseSpruce.ToSupportType(tree.Type));
		AddElement(beambottom);

		for (int i = 0; i < points.Count; i++)
		{
			// Reads normals by the same index, so normals needs at least as many entries as
			// points. Each tip sits the contact depth behind its point.
			Vector33 tip = points[i] - tree.TipContactDepth * normals[i];
			DiagramNode side = new DiagramNode(Model(), NodeKind.Tip, tip, tree.DiameterTop, 0f, CrossSectionKind.Round, 1f);
			// Every branch starts at the shared middle node, so all branches meet there.
			Beam beamside = new Beam(BeamKind.Straight, mid, side, tree.TipBeamDiameter, BaseSpruce.ToSupportType(tree.Type));
			AddElement(beamside);
		}
	}

	public static Tuple<Vector33, Vector33, List<Vector33>> ComputeTipLayout(List<Vector33> points)
	{
		// The lowest point on Z becomes main. Fewer than two points leave
		// afterBottom empty, and Average then throws.
		Vector33 main = points.OrderBy(v => v.Z).FirstOrDefault();
		List<Vector33> afterBottom = points.OrderBy(v => v.Z).Skip(1).ToList();
		MiteZa.objects.FSupportInternalTreeSettings settings = Workspace.GetSupportProfile().SupportInternalTreeSetting;

		Vector33 asisted = new Vector33(afterBottom.Average(v => v.X),
			afterBottom.Average(v => v.Y),
			afterBottom.Average(v => v.Z));
		// Halves the Z gap to main: an average Z of 10 with main at 2 gives 6.
		Vector33 asisted_ = asisted + new Vector33(0.0f, 0.0f, -(asisted.Z - main.Z) / 2.0f);
		return new Tuple<Vector33, Vector33, List<Vector33>>(main, asisted_, afterBottom);
	}

	public override void ApplySettings(MiteZa.objects.FAttachedObjectSettings settings)
	{
		MiteZa.objects.FSupportInternalTreeSettings treeSettings = (MiteZa.objects.FSupportInternalTreeSettings)settings;
		SetSettings(treeSettings);
		// DiameterBottom is passed in both the sixth and ninth slots.
		ApplyGeometryOffsets(treeSettings.DiameterTop, treeSettings.TipBeamDiameter, -1, -1, -1, (float)treeSettings.DiameterBottom, (float)treeSettings.DiameterMiddle, -1, (float)treeSettings.DiameterBottom, (float)treeSettings.TipFootBeamDiameter);
	}

}
