/*
 * Holds one support point: its local root and tip, placement kind, label, identity and a reserved
 * 1280-address layer block, plus working state for laying out a support lattice. Attach and Detach
 * persist nine values in one fixed order, and the other fields are runtime only. The drawing,
 * bounds and profile methods work from the world positions, which UpdateWorldPositions derives
 * through a mesh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.fsettings;
using MiteZa.objects;
using SkiaSharp;

[ModelType(MiteZa.io.FTypes.FSPoint)]
public sealed class SupportNode2 : IPropertyHost
{
	public Vector33 LocalRoot;

	public Vector33 LocalTip;

	private string name;

	public PlacementKind Kind;

	public bool IsLabelDefault;

	public Guid Id;

	/// <summary>
	/// Start of the 1280-address block reserved by InitLayer or CloneWithGeometry; it is persisted
	/// by Attach and restored by Detach.
	/// </summary>
	private uint FStlMemoryChunkAddress;

	public int Number;

	public int Stage;

	public StlModel Geometry;

	public bool IsLocked;

	public Vector33 WorldRoot;

	public Vector33 WorldTip;

	public bool IsCollapsed;

	public bool IsMerged;

	public bool IsTopSupport;

	public bool IsSplit;

	public int Depth;

	public SupportNode2 Parent;

	public SupportNode2 Child;

	public List<LinkItem> Links;

	public List<AttachmentItem> Attachments;

	public HashSet<Vector33> Points;

	public List<Vector33> SortedPoints;

	public float MaxZ;

	public float MinZ;

	public bool IsCalculated;

	public bool IsHidden;

	public Vector33 TopPoint;

	public Vector33 TopPointCopy;

	public Vector33 BasePoint;

	public Vector33 SnapPoint;

	public Vector33 ReferencePoint;

	public List<MarkerItem> Markers = new List<MarkerItem>();

	/// <summary>
	/// Must equal the number of values Attach writes, because it goes into the header ahead of
	/// them.
	/// </summary>
	public short PropertyCount => 9;

	public SupportNode2(StlModel latticeStl, Vector33 p1, Vector33 prev, PlacementKind state, Guid stlId, int ver)
	{
		Geometry = latticeStl;
		LocalRoot = p1;
		LocalTip = prev;
		WorldRoot = Vector33.Empty2;
		WorldTip = Vector33.Empty2;
		Kind = state;
		IsCollapsed = false;
		IsMerged = false;
		TopPointCopy = default(Vector33);
		IsLabelDefault = true;
		Id = stlId;
		InitLayer();
		IsLocked = false;
		Number = ver;
		Points = new HashSet<Vector33>();
		SortedPoints = new List<Vector33>();
	}

	public SupportNode2()
	{
	}

	public string GetText()
	{
		return name;
	}

	public void SetText(string value)
	{
		name = value;
	}

	public void Attach(ISettingSetter buffer)
	{
		SerializationHelper.WriteHeader(buffer, PropertyCount);
		buffer.Write(LocalRoot);
		buffer.Write(LocalTip);
		buffer.Write(GetText());
		buffer.Write((int)Kind);
		buffer.Write(IsLabelDefault);
		buffer.Write(Id);
		buffer.Write(FStlMemoryChunkAddress);
		buffer.Write(Number);
		buffer.Write(Stage);
	}

	/// <summary>
	/// Fields are read in exactly the order Attach writes them. Reordering either side misaligns
	/// every later value.
	/// </summary>
	public void Detach(ISettingsReader buffer)
	{
		SerializationHelper.ReadHeader(buffer);
		LocalRoot = buffer.ReadVector3();
		LocalTip = buffer.ReadVector3();
		SetText(buffer.ReadString());
		Kind = (PlacementKind)buffer.ReadInt();
		IsLabelDefault = buffer.ReadFlag();
		Id = buffer.ReadGuid();
		FStlMemoryChunkAddress = buffer.ReadUInt();
		Number = buffer.ReadInt();
		Stage = buffer.ReadInt();
	}

	public void ResetState()
	{
		IsCollapsed = false;
		IsMerged = false;
		IsSplit = false;
		IsTopSupport = false;
		Depth = 0;
		Parent = null;
		Child = null;
		Links = null;
		Attachments = null;
		Points = new HashSet<Vector33>();
		SortedPoints = new List<Vector33>();
		MaxZ = 0f;
		MinZ = 0f;
		IsCalculated = false;
	}

	/// <summary>
	/// Covers the half-open range starting at the block, e.g. a block at 5000 accepts 5000 through
	/// 6279.
	/// </summary>
	public bool IsInLayer(uint ca)
	{
		if (ca < FStlMemoryChunkAddress)
		{
			return false;
		}
		return ca < FStlMemoryChunkAddress + 1280;
	}

	public void InitLayer()
	{
		FStlMemoryChunkAddress = Workspace.ReserveMemory(1280);
	}

	public SupportNode2 CloneWithGeometry(StlModel stl)
	{
		// MemberwiseClone copies references, so the clone shares Points, Links and the rest until
		// ResetState replaces or clears them. Markers is not reset and stays shared. The clone
		// also gets a newly reserved block in place of the source's address.
		SupportNode2 fSupport = (SupportNode2)MemberwiseClone();
		fSupport.Geometry = stl;
		fSupport.FStlMemoryChunkAddress = Workspace.ReserveMemory(1280);
		fSupport.ResetState();
		return fSupport;
	}

	public void ValidateBounds(Machine activeMachine)
	{
		// Any world coordinate beyond ten times the machine size on its axis, e.g. |X| over 2000
		// on a 200-wide machine, turns the default label off and logs the position.
		if (Math.Abs(WorldRoot.X) > 10f * activeMachine.SizeX || Math.Abs(WorldRoot.Y) > 10f * activeMachine.SizeY || Math.Abs(WorldRoot.Z) > 10f * activeMachine.SizeZ)
		{
			IsLabelDefault = false;
			DrawHub.WriteDebug(StringTable.Get(-1394771269) + WorldRoot.ToString());
		}
	}

	public void ResetLabel()
	{
		IsLabelDefault = true;
	}

	public void SetCustomText(string reason)
	{
		IsLabelDefault = false;
		SetText(reason);
	}

	public bool IsCriticalKind()
	{
		if (Kind == PlacementKind.Auto)
		{
			return true;
		}
		return Kind == PlacementKind.Manual;
	}

	public void UpdateWorldPositions(Mesh2 mesh)
	{
		WorldRoot = mesh.TransformPoint(LocalRoot);
		WorldTip = mesh.TransformTip(LocalTip);
	}

	/// <summary>
	/// Creates the shared handle mesh only once and sets the frame count to 0; ResetTool later
	/// disables capability 0 and sets the count back to 1.
	/// </summary>
	public static void InitRender()
	{
		if (AppHost.GetStorage().Primitives.HandleMesh == null)
		{
			AppHost.GetStorage().Primitives.HandleMesh = new RectangleShape(1f, Vector33.Empty2, SKColors.LightGray, false, false, true);
		}
		ServiceRegistry.SetFrameCount(0);
	}

	public void DrawHandle()
	{
		if (Workspace.IsClipped(WorldRoot))
		{
			return;
		}
		Mesh2 mesh = AppHost.GetStorage().Primitives.HandleMesh;
		mesh.SetLayer(FStlMemoryChunkAddress);
		// Scales the handle mesh by half the tip diameter and moves it to the world root.
		// DrawHandle uses HandleMesh unchecked, so it relies on InitRender having created it.
		Matrix4 transform = Matrix4.CreateScale(Workspace.GetSupportProfile().TipDiameter * 0.5f) * Matrix4.CreateTranslation(WorldRoot);
		if (Workspace.IsSimpleMode)
		{
			ServiceRegistry.GetFonts().Render(transform, mesh.GetVertices(), false);
		}
		else
		{
			ServiceRegistry.GetScene().DrawMesh(transform, transform.GetNormalMatrix(), DrawingHelpers.ToNormalizedVector4(SKColors.LightGray), 1f, false, mesh.GetHandle());
		}
		AppHost.GetStorage().Primitives.HandleMesh.Release();
		mesh.SetColor(SKColors.LightGray);
	}

	public static void ResetTool()
	{
		AppHost.GetClock().DisableCapability(0);
		ServiceRegistry.SetFrameCount(1);
	}

	public void DrawLabel()
	{
		SKColor color = SKColors.AliceBlue;
		if (Kind == PlacementKind.Keep)
		{
			color = SKColors.Orange;
		}
		else if (Kind == PlacementKind.Auto)
		{
			color = SKColors.DarkRed;
		}
		else if (Kind == PlacementKind.Manual)
		{
			color = SKColors.Green;
		}
		else if (Kind == PlacementKind.Added)
		{
			color = SKColors.Blue;
		}
		else if (Kind == PlacementKind.ManualAdding)
		{
			color = SKColors.DarkBlue;
		}
		else if (Kind == PlacementKind.ForceOff)
		{
			color = SKColors.Pink;
		}
		else if (Kind == PlacementKind.AutoCombined)
		{
			color = SKColors.Yellow;
		}
		else if (Kind == PlacementKind.Combined)
		{
			color = SKColors.Purple;
		}
		else
		{
			color = SKColors.Black;
		}
		// Default labels draw only the coloured point; custom labels also carry the text from
		// GetText.
		if (IsLabelDefault)
		{
			DrawHub.AddPoint(WorldRoot, false, color, 8f, null);
			return;
		}
		DrawHub.AddPoint(WorldRoot, true, color, 8f, GetText());
	}

	public List<PoleSegment> GetSegments(FSupportLatticeSplitSettings settings)
	{
		List<PoleSegment> all = new List<PoleSegment>();
		// Points are sorted from highest to lowest Z. Each adjacent pair whose drop exceeds
		// MainPoleDistance becomes a segment, and a pair that starts where the last segment ended
		// is merged into it. With Z values 10, 6, 2 and a distance of 3, (10,6) is added and then
		// replaced by (10,2).
		List<Vector33> list = Points.OrderByDescending((Vector33 e) => e.Z).ToList();
		int num = 0;
		Vector33 v0;
		Vector33 v;
		PoleSegment segment;
		while (num < list.Count - 1)
		{
			v0 = list[num];
			v = list[num + 1];
			if (v0.Z - v.Z > settings.MainPoleDistance)
			{
				if (all.Count > 0)
				{
					segment = all.Last();
					if (segment.End.Equals(v0))
					{
						v0 = all.Last().Start;
						all.RemoveAt(all.Count - 1);
					}
				}
				all.Add(new PoleSegment(v0, v));
			}
			num++;
		}
		// For supports that are not top supports, a final run from the lowest point down to
		// BasePoint is added and merged the same way. This path calls Last, so Points must not be
		// empty.
		if (!IsTopSupport)
		{
			Vector33 v2 = list.Last();
			if (v2.Z - BasePoint.Z > settings.MainPoleDistance)
			{
				if (all.Count > 0)
				{
					segment = all.Last();
					if (segment.End.Equals(v2))
					{
						v2 = all.Last().Start;
						all.RemoveAt(all.Count - 1);
					}
				}
				all.Add(new PoleSegment(v2, BasePoint));
			}
		}
		return all;
	}

	public Vector33 GetLowestPoint(FSupportLatticeSplitSettings settings)
	{
		// Lifts the base by half the scaled diameter, e.g. Diameter 2 and factor 0.5 give +0.5.
		// Top supports use the point with the lowest Z instead.
		Vector33 result = new Vector33(BasePoint.X, BasePoint.Y, BasePoint.Z + 0.5f * settings.Diameter * settings.DiameterScaleFactor);
		if (IsTopSupport)
		{
			result = Points.OrderByDescending((Vector33 e) => e.Z).Last();
		}
		return result;
	}

	public void ApplyProfile(SupportProfile settings)
	{
		IsCollapsed = false;
		IsMerged = false;
		IsSplit = false;
		IsTopSupport = false;
		Depth = 0;
		Parent = null;
		Child = null;
		Links = null;
		Attachments = null;
		Points = new HashSet<Vector33>();
		SortedPoints = new List<Vector33>();
		MaxZ = 0f;
		MinZ = 0f;
		IsCalculated = false;
		// Measures the tip direction's angle to the horizontal in degrees. A direction shallower
		// than 60 degrees downward, e.g. (1,0,-1) at -45, has Z forced to -0.88 before
		// normalising. Steeper directions keep their Z.
		Vector33 vector3d = WorldTip;
		double num = Math.Sqrt(vector3d.X * vector3d.X + vector3d.Y * vector3d.Y);
		if (Math.Atan(vector3d.Z / num) * 57.29577951308232 > -60.0)
		{
			vector3d.Z = -0.88f;
		}
		if (settings != null)
		{
			TopPoint = WorldRoot + vector3d.Normalized() * settings.TopBeamLength;
			TopPointCopy = TopPoint;
		}
	}

	public void UpdateZRange()
	{
		// MaxZ and MinZ are widened from their current values rather than from the first point;
		// ResetState and ApplyProfile set both to zero.
		foreach (Vector33 item in Points.ToList())
		{
			if (item.Z > MaxZ)
			{
				MaxZ = item.Z;
			}
			if (item.Z < MinZ)
			{
				MinZ = item.Z;
			}
		}
	}
}
