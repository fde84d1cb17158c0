using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.objects;

/// <summary>
/// A lattice support: under each picked point a tip beam and a pole to a foot on the plate, the
/// pole jointed every GridSizeZ, and poles that stand within GridSizeX/GridSizeY of each other
/// braced by diagonals from each joint to the neighbour's next joint up.
/// </summary>
[ModelType(MiteZa.io.FTypes.FSupportLattice)]
[FlagAttribute2((byte)0)]
[FlagAttribute((byte)1)]
internal sealed class LatticeObject : BaseSpruce, IPropertyHost
{
	public short PropertyCount => 0;

	public LatticeObject(string name, List<Vector33> points, List<Vector33> normals, StlModel model, FSupportLatticeSettings settings)
		: base(name, false)
	{
		SetModel(model);
		SetSettings(settings ?? (FSupportLatticeSettings)Workspace.GetSupportProfile().SupportLatticeSetting.CreateInstance());
		BuildLattice(points, normals);
	}

	/// <summary>
	/// For the project reader, which fills the lattice in Detach.
	/// </summary>
	public LatticeObject()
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
		LatticeObject clone = (LatticeObject)base.CloneCore();
		clone.SetSettings(Settings().CreateInstance());
		return clone;
	}

	public void BuildLattice(List<Vector33> points, List<Vector33> normals)
	{
		ClearAll();
		FSupportLatticeSettings settings = (FSupportLatticeSettings)Settings();
		SupportLink link = ToSupportType(settings.Type);
		float footZ = settings.FootHeight / 2f + Model().GetStandingLevel();
		var poles = new List<List<DiagramNode>>();
		for (int i = 0; i < points.Count; i++)
		{
			DiagramNode tip = new DiagramNode(Model(), NodeKind.Tip, points[i] - normals[i] * settings.TipContactDepth, settings.DiameterTop, 0f, CrossSectionKind.Circle, 1f);
			// The pole's joints stand every GridSizeZ above the foot, up to one grid step below the
			// point.
			var pole = new List<DiagramNode> { new DiagramNode(Model(), NodeKind.Foot, new Vector33(points[i].X, points[i].Y, footZ), settings.DiameterFootTop, settings.DiameterFootBottom, CrossSectionKind.Circle, settings.Diameter) };
			for (float z = footZ + settings.GridSizeZ; z <= points[i].Z - settings.GridSizeZ; z += settings.GridSizeZ)
			{
				pole.Add(new DiagramNode(Model(), NodeKind.Joint, new Vector33(points[i].X, points[i].Y, z), settings.Diameter, 0f, CrossSectionKind.Circle, 1f));
			}
			for (int j = 1; j < pole.Count; j++)
			{
				AddElement(new Beam(BeamKind.Trunk, pole[j], pole[j - 1], settings.Diameter, link));
			}
			AddElement(new Beam(BeamKind.Tip, tip, pole[pole.Count - 1], settings.TipBeamDiameter, link));
			poles.Add(pole);
		}
		for (int a = 0; a < poles.Count; a++)
		{
			for (int b = a + 1; b < poles.Count; b++)
			{
				Vector33 offset = poles[b][0].GetPosition() - poles[a][0].GetPosition();
				if (Math.Abs(offset.X) > settings.GridSizeX || Math.Abs(offset.Y) > settings.GridSizeY || offset.ToXY().Length() == 0f)
				{
					continue;
				}
				for (int j = 0; j + 1 < Math.Min(poles[a].Count, poles[b].Count); j++)
				{
					// The diagonals alternate sides, so the bracing zigzags up between the poles.
					DiagramNode from = j % 2 == 0 ? poles[a][j] : poles[b][j];
					DiagramNode to = j % 2 == 0 ? poles[b][j + 1] : poles[a][j + 1];
					AddElement(new Beam(BeamKind.Connection, from, to, settings.Diameter, link));
				}
			}
		}
	}

	/// <summary>
	/// The preview outline: the picked points in order, then the feet under them back to the
	/// first.
	/// </summary>
	public static List<Vector33> GetPreviewOutline(StlModel model, List<Vector33> points)
	{
		float footZ = Workspace.GetSupportProfile().SupportLatticeSetting.FootHeight / 2f + model.GetStandingLevel();
		var outline = points.ToList();
		outline.AddRange(points.AsEnumerable().Reverse().Select(p => new Vector33(p.X, p.Y, footZ)));
		return outline;
	}

	public override void ApplySettings(FAttachedObjectSettings settings)
	{
		SetSettings(settings);
		List<DiagramNode> tips = GetNodes().Where(n => n.GetKind() == NodeKind.Tip).ToList();
		BuildLattice(tips.Select(n => n.GetPosition()).ToList(), tips.Select(n => Vector33.Empty2).ToList());
	}
}
