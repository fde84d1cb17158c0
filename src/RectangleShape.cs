/*
 * Builds a sphere mesh from an icosahedron. The unit-sphere geometry is built once in static
 * arrays. Each instance copies those arrays, then appends a scale by its radius and a translation
 * to its centre. Surface area and volume are worked out from the world-space distance between a
 * vertex and the centroid, and are stored until areaValid or volumeValid is reset. Attach and
 * Detach are skipped while SerializationHelper.IsScanning is set.
 */
using System.Collections.Generic;
using SkiaSharp;

[ModelType(MiteZa.io.FTypes.FSphere)]
public sealed partial class RectangleShape : Mesh2, IPropertyHost
{
	/// <summary>
	/// The shared geometry depends on MeshDetail, which is only read at build time. Setting this
	/// flag makes the next EnsureGeometry call rebuild the geometry; EnsureGeometry then clears the
	/// flag.
	/// </summary>
	public static bool ForceRebuild;

	private static Vector33[] sharedVertices;

	private static Triangle3[] sharedTriangles;

	private static Vector33[] baseVertices;

	private static int[,] baseFaces;

	/// <summary>
	/// Static field, so every constructor overwrites it with its own rotateToNormal, and all
	/// instances see the value from the last one built.
	/// </summary>
	public static bool flatShading;

	public RectangleShape(float size, Vector33 position, SKColor color, bool checkColl = false, bool holdOnEachOther = false, bool rotateToNormal = false)
		: base(Workspace.CreateMeshData(GetTriangleCount()), color)
	{
		flatShading = rotateToNormal;
		// The radius is 5% larger than half the size; for example, a size of 2 gives a radius of
		// 1.05.
		float radius = 1.05f * size / 2f;
		Vector33 center = position;
		EnsureGeometry();
		// The instance arrays are sized from the shared ones and then filled by the CopyTo calls
		// below.
		SetVertices(new Vector33[sharedVertices.Length]);
		SetFaces(new Triangle3[sharedTriangles.Length]);
		OnRefresh();
		sharedTriangles.CopyTo(GetTriangles(), 0);
		sharedVertices.CopyTo(GetVertices(), 0);
		UpdateLocalBounds();
		// The scale is appended before the translation, and the local bounds below cover only the
		// scaled unit sphere, with no translation.
		Mate scale = Mate.CreateFixed(radius, radius, radius, default(Vector33), null);
		Mate translation = Mate.CreateSlider(center.X, center.Y, center.Z, null);
		AppendTransform(scale.GetTransform());
		AppendTransform(translation.GetTransform());
		SetLocalBounds(new BoundingBox2(-radius * Vector33.One, radius * Vector33.One));
	}

	public short PropertyCount => 0;

	public void Attach(ISettingSetter setter)
	{
		if (!SerializationHelper.IsScanning)
		{
			base.Attach(setter);
		}
	}

	public void Detach(ISettingsReader reader)
	{
		if (!SerializationHelper.IsScanning)
		{
			base.Detach(reader);
		}
	}

	public RectangleShape Clone()
	{
		return (RectangleShape)CloneCore();
	}

	protected Mesh2 CloneCore()
	{
		return (RectangleShape)base.CloneCore();
	}

	private static int GetTriangleCount()
	{
		// An icosahedron has 20 faces, and each subdivision pass multiplies the count by 4.
		// MeshDetail 0 gives 80 faces and MeshDetail 1 gives 320. EnsureGeometry runs the same
		// MeshDetail + 1 passes, so the counts match.
		int count = 20;
		int level = 0;
		while (level < Workspace.GetSettings().MeshDetail + 1)
		{
			count *= 4;
			level++;
		}
		return count;
	}

	public Vector33 ComputeCentroid()
	{
		// Gives every vertex the same weight. The vertices are deduplicated during subdivision, so
		// each distinct point counts once.
		float weight = 1f / GetVertices().Length;
		Vector33 centroid = Vector33.Empty2;
		for (int i = 0; i < GetVertices().Length; i++)
		{
			centroid += weight * ToWorld(GetVertices()[i]);
		}
		return centroid;
	}

	public float ComputeRadius()
	{
		// Every generated vertex is normalized onto the unit sphere, so the distance from any one
		// vertex to the centroid gives the radius.
		return (ToWorld(GetVertices()[0]) - ComputeCentroid()).GetLength();
	}

	public override float GetSurfaceArea()
	{
		if (!areaValid)
		{
			float radius = ComputeRadius();
			// 12.566371 is 4π, so the surface area is 4πr².
			StoreSurfaceArea(12.566371f * radius * radius);
		}
		return base.GetSurfaceArea();
	}

	public override float GetVolume()
	{
		if (!volumeValid)
		{
			float radius = ComputeRadius();
			// 4.1887903 is 4π/3, so the volume is 4πr³/3.
			StoreVolume(4.1887903f * radius * radius * radius);
		}
		return base.GetVolume();
	}

	/// <summary>
	/// Builds the shared unit sphere once, and again after ForceRebuild: an icosahedron subdivided
	/// MeshDetail + 1 times, so its face count matches GetTriangleCount.
	/// </summary>
	private static void EnsureGeometry()
	{
		if (sharedVertices != null && !ForceRebuild)
		{
			return;
		}
		ForceRebuild = false;
		// t is the golden ratio. The twelve points (±1, ±t, 0), taken in all three cyclic orders,
		// are the corners of an icosahedron; they are normalized onto the unit sphere below.
		float t = (1f + (float)System.Math.Sqrt(5.0)) / 2f;
		baseVertices = new Vector33[12]
		{
			new Vector33(-1f, t, 0f), new Vector33(1f, t, 0f), new Vector33(-1f, -t, 0f), new Vector33(1f, -t, 0f),
			new Vector33(0f, -1f, t), new Vector33(0f, 1f, t), new Vector33(0f, -1f, -t), new Vector33(0f, 1f, -t),
			new Vector33(t, 0f, -1f), new Vector33(t, 0f, 1f), new Vector33(-t, 0f, -1f), new Vector33(-t, 0f, 1f)
		};
		for (int i = 0; i < baseVertices.Length; i++)
		{
			baseVertices[i] = baseVertices[i].Normalized();
		}
		baseFaces = new int[20, 3]
		{
			{ 0, 11, 5 }, { 0, 5, 1 }, { 0, 1, 7 }, { 0, 7, 10 }, { 0, 10, 11 },
			{ 1, 5, 9 }, { 5, 11, 4 }, { 11, 10, 2 }, { 10, 7, 6 }, { 7, 1, 8 },
			{ 3, 9, 4 }, { 3, 4, 2 }, { 3, 2, 6 }, { 3, 6, 8 }, { 3, 8, 9 },
			{ 4, 9, 5 }, { 2, 4, 11 }, { 6, 2, 10 }, { 8, 6, 7 }, { 9, 8, 1 }
		};
		for (int level = 0; level < Workspace.GetSettings().MeshDetail + 1; level++)
		{
			Subdivide();
		}
		sharedVertices = baseVertices;
		sharedTriangles = new Triangle3[baseFaces.GetLength(0)];
		for (int i = 0; i < sharedTriangles.Length; i++)
		{
			Vector33 a = baseVertices[baseFaces[i, 0]];
			// The normal is the cross product of edges a→b and a→c, so its direction follows the
			// winding of the face.
			Vector33 normal = Vector33.Cross(baseVertices[baseFaces[i, 1]] - a, baseVertices[baseFaces[i, 2]] - a).Normalized();
			sharedTriangles[i] = new Triangle3(baseFaces[i, 0], baseFaces[i, 1], baseFaces[i, 2], normal);
		}
	}

	/// <summary>
	/// A point not yet seen gets the current count as its index, so indices stay dense and follow
	/// first-seen order. Edge midpoints are shared between neighbouring faces only when their
	/// computed keys compare equal.
	/// </summary>
	private static int[] GetOrAddIndices(Dictionary<Vector33, int> lookup, Vector33[] points)
	{
		int[] array = new int[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			if (!lookup.TryGetValue(points[i], out var value))
			{
				lookup.Add(points[i], lookup.Count);
				array[i] = lookup.Count - 1;
			}
			else
			{
				array[i] = value;
			}
		}
		return array;
	}

	private static void Subdivide()
	{
		// Each face becomes four: three corner triangles and one centre triangle made of the three
		// normalized edge midpoints.
		int[,] array = new int[baseFaces.GetLength(0) * 4, 3];
		Dictionary<Vector33, int> dictionary = new Dictionary<Vector33, int>();
		for (int i = 0; i < baseFaces.GetLength(0); i++)
		{
			Vector33 a = baseVertices[baseFaces[i, 0]];
			Vector33 b = baseVertices[baseFaces[i, 1]];
			Vector33 c = baseVertices[baseFaces[i, 2]];
			Vector33 mid = Vector33.Midpoint(a, b);
			Vector33 ab = mid.Normalized();
			mid = Vector33.Midpoint(b, c);
			Vector33 bc = mid.Normalized();
			mid = Vector33.Midpoint(c, a);
			Vector33 ca = mid.Normalized();
			int[] array2 = GetOrAddIndices(dictionary, new Vector33[3] { a, ab, ca });
			array[i * 4, 0] = array2[0];
			array[i * 4, 1] = array2[1];
			array[i * 4, 2] = array2[2];
			int[] array3 = GetOrAddIndices(dictionary, new Vector33[3] { ab, b, bc });
			array[i * 4 + 1, 0] = array3[0];
			array[i * 4 + 1, 1] = array3[1];
			array[i * 4 + 1, 2] = array3[2];
			int[] array4 = GetOrAddIndices(dictionary, new Vector33[3] { bc, c, ca });
			array[i * 4 + 2, 0] = array4[0];
			array[i * 4 + 2, 1] = array4[1];
			array[i * 4 + 2, 2] = array4[2];
			int[] array5 = GetOrAddIndices(dictionary, new Vector33[3] { ca, ab, bc });
			array[i * 4 + 3, 0] = array5[0];
			array[i * 4 + 3, 1] = array5[1];
			array[i * 4 + 3, 2] = array5[2];
		}
		baseFaces = array;
		// The vertex array is rebuilt from the dictionary by index, so the new baseFaces indices
		// point into it.
		Vector33[] array6 = new Vector33[dictionary.Count];
		foreach (KeyValuePair<Vector33, int> item in dictionary)
		{
			array6[item.Value] = item.Key;
		}
		baseVertices = array6;
	}
}
