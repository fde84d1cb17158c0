/*
 * Builds a single support from a contact point, with a tip node pushed into the part, a joint
 * offset along a direction shaped by ComputeDirection, and a foot below the joint at the standing
 * level. A tip beam joins tip to joint and a trunk beam joins joint to foot. BuildBeamPoints
 * previews the same three points from the profile settings. Cloning, serialization and
 * ApplySettings keep settings and geometry in step.
 */
using System;
using System.Collections.Generic;
using MiteZa.objects;

[ModelType(MiteZa.io.FTypes.FSupportSingle)]
[FlagAttribute2((byte)0)]
[FlagAttribute((byte)1)]
internal sealed class SingleSupport : BaseSpruce, IPropertyHost
{
	public short PropertyCount => 0;

	/// <summary>
	/// A support from the contact point on the part along the surface direction: tip, joint and
	/// foot. Without settings it takes a copy of the support profile's single-support settings.
	/// </summary>
	public SingleSupport(StlModel model, Vector33 contact, Vector33 direction, bool addNode, FSupportSingleSettings settings)
		: base(string.Empty, addNode)
	{
		// Model and settings must be set before BuildSupport, which reads both through Model() and
		// Settings().
		SetModel(model);
		SetSettings(settings ?? (FSupportSingleSettings)Workspace.GetSupportProfile().SupportSingleSetting.CreateInstance());
		BuildSupport(contact, direction);
	}

	/// <summary>
	/// For the project reader, which fills the support in Detach.
	/// </summary>
	public SingleSupport()
	{
	}

	public new void Attach(ISettingSetter bqe)
	{
		if (!SerializationHelper.SkipBaseState)
		{
			base.Attach(bqe);
		}
		// The property depth is written even when the base state is skipped, which keeps it in
		// step with ReadDepth in Detach.
		SerializationHelper.WriteDepth(bqe, PropertyCount);
	}

	public new void Detach(ISettingsReader bsx)
	{
		if (!SerializationHelper.SkipBaseState)
		{
			base.Detach(bsx);
		}
		SerializationHelper.ReadDepth(bsx);
	}

	public SingleSupport Duplicate()
	{
		SingleSupport a = this;
		SingleSupport a2 = (SingleSupport)(object)a.CloneCore();
		return a2;
	}

	protected override ClonedObject CloneCore()
	{
		SingleSupport obj = (SingleSupport)(object)base.CloneCore();
		SingleSupport val = obj;
		// The clone gets settings from CreateInstance on this support's settings, not this
		// support's settings object itself.
		val.SetSettings(Settings().CreateInstance());
		return obj;
	}

	public void BuildSupport(Vector33 pound, Vector33 end)
	{
		ClearAll();
		FSupportSingleSettings val = (FSupportSingleSettings)(object)Settings();
		Vector33 a = ComputeDirection(end, val);
		Vector33 pound2 = pound + a * val.TopBeamLength;
		// The foot is placed before the joint height check, so raising the joint never moves the
		// foot.
		Vector33 foot = new Vector33(pound2.X, pound2.Y, val.FootHeight / 2f + Model().GetStandingLevel());
		// With FootHeight 1 and DiameterMiddle 2, a joint below 2 is raised to 2.2.
		if (pound2.Z < val.FootHeight + 0.5f * val.DiameterMiddle)
		{
			pound2.Z = val.FootHeight + 0.6f * val.DiameterMiddle;
		}
		// The tip moves back by TipContactDepth along the original direction, not the adjusted
		// one.
		pound -= val.TipContactDepth * end;
		DiagramNode val3 = new DiagramNode(Model(), NodeKind.Tip, pound, val.DiameterTop, 0f, CrossSectionKind.Circle, 1f);
		DiagramNode p = new DiagramNode(Model(), NodeKind.Joint, pound2, val.DiameterMiddle, 0f, CrossSectionKind.Circle, 1f);
		DiagramNode nh4 = new DiagramNode(Model(), NodeKind.Foot, foot, val.DiameterFootTop, val.DiameterFootBottom, CrossSectionKind.Circle, val.DiameterBottom);
		Beam val4 = new Beam(BeamKind.Tip, val3, p, val.TipBeamDiameter, BaseSpruce.ToSupportType(val.Type));
		Beam val5 = new Beam(BeamKind.Trunk, p, nh4, val.DiameterBottom, BaseSpruce.ToSupportType(val.Type));
		AddElement(val4);
		AddElement(val5);
	}

	private static Vector33 ComputeDirection(Vector33 dir, FSupportSingleSettings m)
	{
		Vector2 horizontal = default(Vector2);
		if (m.UseCustomAngle)
		{
			if (m.CustomAngle == 0f)
			{
				return -Vector33.UnitZ;
			}
			if (Math.Abs(dir.X) < 0.01f && Math.Abs(dir.Y) < 0.01f)
			{
				dir.X = 0.5f;
			}
			horizontal = dir.Xy();
			// CustomAngle is in degrees from vertical, so at 45 a horizontal length of 1 gives Z =
			// -1. The 0.5 nudge above gives a near-vertical direction a horizontal part to tilt.
			float height = -horizontal.Length() / (float)Math.Tan(m.CustomAngle * 0.017453292519943295);
			dir.Z = height;
			return dir.Normalized();
		}
		horizontal = dir.Xy();
		double num2 = horizontal.Length();
		// A direction less than 60 degrees below horizontal gets Z = -0.88, so (1, 0, 0) ends
		// about 41 degrees downward. Straight up has infinite slope here and ends straight down.
		if (Math.Atan(dir.Z / num2) * 57.29577951308232 > -60.0)
		{
			dir.Z = -0.88f;
		}
		return dir.Normalized();
	}

	public static List<Vector33> BuildBeamPoints(StlModel v, Vector33 po, Vector33 pe)
	{
		List<Vector33> list = new List<Vector33>();
		FSupportSingleSettings supportSingleSetting = Workspace.GetSupportProfile().SupportSingleSetting;
		Vector33 dir = ComputeDirection(pe, supportSingleSetting);
		// Unlike BuildSupport, this joint offset is also scaled by twice DiameterTop, and there is
		// no joint height check or tip depth.
		Vector33 offset = dir * supportSingleSetting.DiameterTop * 2f;
		Vector33 pound = po + offset * supportSingleSetting.TopBeamLength;
		Vector33 foot = new Vector33(pound.X, pound.Y, supportSingleSetting.FootHeight / 2f + v.GetStandingLevel());
		list.Add(po);
		list.Add(pound);
		list.Add(foot);
		return list;
	}

	public override void ApplySettings(FAttachedObjectSettings apu)
	{
		FSupportSingleSettings val = (FSupportSingleSettings)(object)apu;
		SetSettings(val);
		ApplyGeometryOffsets(val.DiameterTop, val.TipBeamDiameter, val.DiameterFootBottom, val.DiameterFootTop, val.FootHeight, val.DiameterBottom, val.DiameterMiddle, -1f, -1f, -1f);
	}
}
