using System;
using System.Collections.Generic;
using System.Linq;

namespace GarleRio;

internal sealed class StrokeGrouper
{
    public static float MergeTolerance = 0.001f;

    /// <summary>
    /// Rotates each boundary loop by a matrix built from its fitted plane normal. Loops on one
    /// plane (normals turned onto Z by the same matrix, first rotated vertex Z within
    /// MergeTolerance) form one group, and each group is triangulated once.
    /// </summary>
    public static ChangeState GroupStrokes(SurfaceMesh mesh)
	{
		ChangeState state = new ChangeState();
		state.PrimaryItem = mesh;
		Vector33[] array = mesh.GetWorldVertices();
		mesh.FindBoundaryLoops();
		// An empty planarHoles returns a labelled state with no items.
		if (mesh.planarHoles.Count == 0)
		{
			state.SetLabel(ResourceStrings.GroupingStrokes());
			return state;
		}
		Dictionary<float, List<List<Vector33>>> dictionary = new Dictionary<float, List<List<Vector33>>>();
		Dictionary<float, Matrix4> dictionary2 = new Dictionary<float, Matrix4>();
		Dictionary<float, List<List<EdgeKey>>> dictionary3 = new Dictionary<float, List<List<EdgeKey>>>();
		foreach (List<EdgeKey> item in mesh.planarHoles)
		{
			List<Vector33> list = new List<Vector33>();
			foreach (EdgeKey edge in item)
			{
				list.Add(array[edge.First]);
			}
			SlicePlane? plane = GeometryQueries.FitPlane(list);
			// A loop that no plane fits is skipped.
			if (!plane.HasValue)
			{
				continue;
			}
			Matrix4 matrix = Mate.AxisRotation(plane.Value.GetNormal(), Vector33.UnitZ, Vector33.Empty2);
			List<Vector33> list2 = new List<Vector33>();
			foreach (Vector33 item2 in list)
			{
				Vector33 item3 = Vector33.Transform(item2, matrix);
				list2.Add(item3);
			}
			float num = list2.First().Z;
			bool flag = false;
			// A nearby key whose matrix also turns this loop's normal onto Z (the same plane) replaces
			// num, so the loop joins that group. Only the first loop's matrix is kept, and it rotates
			// the whole group back.
			foreach (float item4 in dictionary.Keys)
			{
				if (Math.Abs(item4 - num) < MergeTolerance && Vector33.Transform(plane.Value.GetNormal(), dictionary2[item4]).Z > 1f - MergeTolerance)
				{
					flag = true;
					num = item4;
				}
			}
			if (!flag)
			{
				// A loop on another plane whose Z is exactly a group's key cannot have a group of its
				// own, so it is skipped like a loop that no plane fits.
				if (dictionary.ContainsKey(num))
				{
					continue;
				}
				dictionary.Add(num, new List<List<Vector33>>());
				dictionary2.Add(num, matrix);
				dictionary3.Add(num, new List<List<EdgeKey>>());
			}
			dictionary[num].Add(list2);
			dictionary3[num].Add(item);
		}
		foreach (KeyValuePair<float, List<List<Vector33>>> item5 in dictionary)
		{
			List<List<Vector33>> value = item5.Value;
			float key = item5.Key;
			Matrix4 matrix2 = dictionary2[key];
			List<List<EdgeKey>> list3 = dictionary3[key];
			List<List<Vector2>> list4 = new List<List<Vector2>>();
			foreach (List<Vector33> item6 in value)
			{
				List<Vector2> list5 = new List<Vector2>();
				foreach (Vector33 item7 in item6)
				{
					list5.Add(item7.Xy());
				}
				list4.Add(list5);
			}
			Geometry2.FixPolygonOrientations(list4);
			List<Triangle2> list6 = null;
			// A triangulation failure or an empty result skips the group.
			try
			{
				list6 = MeshBuilder.TriangulateContours(list4, key, true, true);
			}
			catch (Exception)
			{
			}
			if (list6 == null || list6.Count == 0)
			{
				continue;
			}
			foreach (Triangle2 item8 in list6)
			{
				item8.SetVertex0(Vector33.Transform(item8.GetVertex0(), matrix2.Inverted()));
				item8.SetVertex1(Vector33.Transform(item8.GetVertex1(), matrix2.Inverted()));
				item8.SetVertex2(Vector33.Transform(item8.GetVertex2(), matrix2.Inverted()));
			}
			// Direction is checked only against the first edge of the first loop in this group. If any
			// triangle runs First then Second, FlipWinding is called on every triangle of the group.
			Vector33 firstPoint = array[list3.First().First().First];
			Vector33 secondPoint = array[list3.First().First().Second];
			bool flag2 = false;
			foreach (Triangle2 item9 in list6)
			{
				if (!PointConverter.AlmostEqual(item9.GetVertex0(), firstPoint) && !PointConverter.AlmostEqual(item9.GetVertex1(), firstPoint) && !PointConverter.AlmostEqual(item9.GetVertex2(), firstPoint))
				{
					continue;
				}
				if (!PointConverter.AlmostEqual(item9.GetVertex0(), secondPoint) && !PointConverter.AlmostEqual(item9.GetVertex1(), secondPoint) && !PointConverter.AlmostEqual(item9.GetVertex2(), secondPoint))
				{
					continue;
				}
				if (PointConverter.AlmostEqual(item9.GetVertex0(), firstPoint))
				{
					if (PointConverter.AlmostEqual(item9.GetVertex1(), secondPoint))
					{
						flag2 = true;
					}
				}
				else if (PointConverter.AlmostEqual(item9.GetVertex1(), firstPoint))
				{
					if (PointConverter.AlmostEqual(item9.GetVertex2(), secondPoint))
					{
						flag2 = true;
					}
				}
				else if (PointConverter.AlmostEqual(item9.GetVertex2(), firstPoint) && PointConverter.AlmostEqual(item9.GetVertex0(), secondPoint))
				{
					flag2 = true;
				}
			}
			if (flag2)
			{
				foreach (Triangle2 item10 in list6)
				{
					item10.FlipWinding();
				}
			}
			// Corners flagged by Vertex0OnBoundary, Vertex1OnBoundary or Vertex2OnBoundary move to this group's nearest loop vertex by Length,
			// so they reuse exact positions from array.
			foreach (Triangle2 item11 in list6)
			{
				if (!item11.Vertex0OnBoundary && !item11.Vertex1OnBoundary && !item11.Vertex2OnBoundary)
				{
					continue;
				}
				Vector33[] array2 = item11.GetVertices();
				for (int i = 0; i < 3; i++)
				{
					float num2 = float.MaxValue;
					int num3 = 0;
					foreach (List<EdgeKey> item12 in list3)
					{
						foreach (EdgeKey item13 in item12)
						{
							Vector33 offset = array2[i] - array[item13.First];
							float num4 = offset.Length();
							if (num4 < num2)
							{
								num2 = num4;
								num3 = item13.First;
							}
							offset = array2[i] - array[item13.Second];
							num4 = offset.Length();
							if (num4 < num2)
							{
								num2 = num4;
								num3 = item13.Second;
							}
						}
					}
					array2[i] = array[num3];
				}
				if (item11.Vertex0OnBoundary)
				{
					item11.SetVertex0(array2[0]);
				}
				if (item11.Vertex1OnBoundary)
				{
					item11.SetVertex1(array2[1]);
				}
				if (item11.Vertex2OnBoundary)
				{
					item11.SetVertex2(array2[2]);
				}
			}
			state.Items.AddRange(list6);
		}
		if (state.Items.Count == 0)
		{
			state.SetLabel(ResourceStrings.StrokeLabel() + StringTable.GetString(-1394850854));
			return state;
		}
		// The mesh's own triangles follow the fill, with their corners reset from array.
		for (int j = 0; j < mesh.GetTriangleCount(); j++)
		{
			Triangle2 triangle = mesh.GetWorldTriangle(j);
			triangle.SetVertex0(array[mesh.GetFaces()[j].Vertices[0]]);
			triangle.SetVertex1(array[mesh.GetFaces()[j].Vertices[1]]);
			triangle.SetVertex2(array[mesh.GetFaces()[j].Vertices[2]]);
			state.Items.Add(triangle);
		}
		state.SecondaryItem = new SurfaceMesh(state.PrimaryItem.GetColor(), state.Items);
		return state;
	}
}
