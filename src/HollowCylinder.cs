/*
 * Builds a ring mesh by revolving a closed, bevelled cross-section around the local Z axis over
 * unit height, then places it with two appended transforms. ScaleBottom and ScaleTop later widen
 * or narrow the rings near either end by editing vertices in place and re-uploading faces. Attach
 * writes the base data (unless SerializationHelper.SkipBase is set) and a property count of zero,
 * and Detach reads them back in the same order.
 */
using System;
using System.Collections.Generic;
using MiteZa.io;
using SkiaSharp;

[ModelType(FTypes.FCylinderHollow)]
sealed class HollowCylinder : SurfaceMesh, IPropertyHost
{
	public short PropertyCount
	{
		get
		{
			return 0;
		}
	}

	public void Attach(ISettingSetter setter)
	{
		if (!SerializationHelper.SkipBase)
			base.Attach(setter);
		SerializationHelper.WritePropertyCount(setter, PropertyCount);
	}

	public void Detach(ISettingsReader reader)
	{
		if (!SerializationHelper.SkipBase)
			base.Detach(reader);
		SerializationHelper.ReadPropertyCount(reader);
	}

	/// <summary>
	/// Capacity is 20 times the revolve point count used in BuildRing; with MeshDetail 0 that is 48
	/// × 20 = 960.
	/// </summary>
	public HollowCylinder(SKColor color, Vector33 vec, float bottom, float mid, float top, bool checkColl = false, bool holdOnEachOther = false) : base(Workspace.GetMeshCapacity((Workspace.GetSettings().MeshDetail + 1) * 8 * 3 * 2 * 20), color)
	{
		BuildRing(bottom, mid, top);
		Mate meshBuilderTop = Mate.CreateFixed(1, 1, top, default(Vector33), null);
		Mate meshBuilderbottom = Mate.CreateSlider(vec.X, vec.Y, vec.Z - top / 2, null);
		AppendTransform(meshBuilderTop.GetTransform());
		AppendTransform(meshBuilderbottom.GetTransform());
		SetLocalBounds(new BoundingBox2(new Vector33(-0.5f, -0.5f, 0), new Vector33(0.5f, 0.5f, 1)));
	}

	public HollowCylinder Clone()
	{
		return (HollowCylinder)CloneCore();
	}

	protected override Mesh2 CloneCore()
	{
		return (HollowCylinder)base.CloneCore();
	}

	public void BuildRing(float bottom, float mid, float top)
	{
		int iPointInCircle = (Workspace.GetSettings().MeshDetail + 1) * 8 * 3 * 2;

		List<Vector33> list = new List<Vector33>();
		// bottom and mid act as diameters: the profile runs between radii bottom / 2 and mid / 2,
		// with Z from 0 to 1 and bevels of 0.1. For bottom 2 and mid 4, steps is 0.2 and the first
		// point is (1.2, 0, 0); the last point repeats it to close the loop.
		float steps = (mid - bottom) / 10;
		float factor = 0.1f;

		list.Add(new Vector33(bottom / 2f + steps, 0, 0));
		list.Add(new Vector33(mid / 2f - steps / 2f, 0, 0));
		list.Add(new Vector33(mid / 2f, 0, factor));
		list.Add(new Vector33(mid / 2f, 0, 1 - factor));
		list.Add(new Vector33(mid / 2f - steps / 2f, 0, 1));
		list.Add(new Vector33(bottom / 2f + steps / 2f, 0, 1));
		list.Add(new Vector33(bottom / 2f, 0, 1 - factor));
		list.Add(new Vector33(bottom / 2f, 0, factor));
		list.Add(new Vector33(bottom / 2f + steps, 0, 0));
		List<Triangle2> faces = BeamFactory.CreateRevolved(iPointInCircle, Vector33.Empty2, Vector33.UnitZ, list, null);
		LoadFaces(faces);
	}

	public void ScaleBottom(float scale)
	{
		// GetVertices returns an array, so assigning through its indexer changes the stored
		// vertex. In the BuildRing profile, Z is 0, 0.1, 0.9 or 1, so this test picks the two
		// lower rings.
		for (int i = 0; i < GetVertices().Length; i++)
		{
			if (GetVertices()[i].Z < 0.25f)
			{
				GetVertices()[i].Y *= scale;
				GetVertices()[i].X *= scale;
			}
		}
		UploadFaces(null);
	}

	public void ScaleTop(float scale)
	{
		for (int i = 0; i < GetVertices().Length; i++)
		{
			if (GetVertices()[i].Z > 0.75f)
			{
				GetVertices()[i].Y *= scale;
				GetVertices()[i].X *= scale;
			}
		}
		UploadFaces(null);
	}

	/// <summary>
	/// Distance between the placed bottom and top centres of the unit cylinder (local origin and
	/// UnitZ), so a tilted cylinder gives its length, not a pure Z difference.
	/// </summary>
	public float GetHeight()
	{
		Vector33 bbMin = LocalToWorld(Vector33.Empty2);
		Vector33 bbMax = LocalToWorld(Vector33.UnitZ);
		return (bbMax - bbMin).Length();
	}
}
