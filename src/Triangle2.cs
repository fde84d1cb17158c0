using System;
using System.Threading;
using SkiaSharp;

/// <summary>
/// One triangle of a mesh in world coordinates: its three corners (GetVertex0/GetVertex1/GetVertex2, set by
/// SetVertex0/SetVertex1/SetVertex2), the neighbouring triangles across its edges (Neighbor01/Neighbor12/Neighbor20), which corners lie on a
/// boundary (Vertex0OnBoundary/Vertex1OnBoundary/Vertex2OnBoundary), its normal, colour, owner, shell and a unique id.
/// </summary>
public sealed class Triangle2
{
	private static int lastId;

	private Vector33 vertex0;

	private Vector33 vertex1;

	private Vector33 vertex2;

	private Vector33 normal;

	private SKColor color = SKColors.Gray;

	private Guid parentId;

	private uint id = (uint)Interlocked.Increment(ref lastId);

	private int shell = -1;

	public int Neighbor01;

	public int Neighbor12;

	public int Neighbor20;

	public bool Vertex0OnBoundary;

	public bool Vertex1OnBoundary;

	public bool Vertex2OnBoundary;

	public bool Highlighted;

	public bool IsPickable = true;

	public Triangle2()
	{
	}

	public Triangle2(Vector33 v0, Vector33 v1, Vector33 v2)
	{
		vertex0 = v0;
		vertex1 = v1;
		vertex2 = v2;
		UpdateNormal();
	}

	public Triangle2(Vector2 v0, Vector2 v1, Vector2 v2, float z)
		: this(new Vector33(v0, z), new Vector33(v1, z), new Vector33(v2, z))
	{
	}

	public Triangle2(Vector33 v0, Vector33 v1, Vector33 v2, SKColor color, Guid parentId, bool highlighted, int shell)
		: this(v0, v1, v2)
	{
		this.color = color;
		this.parentId = parentId;
		Highlighted = highlighted;
		this.shell = shell;
	}

	public Vector33 GetVertex0() => vertex0;

	public Vector33 GetVertex1() => vertex1;

	public Vector33 GetVertex2() => vertex2;

	public void SetVertex0(Vector33 value) => vertex0 = value;

	public void SetVertex1(Vector33 value) => vertex1 = value;

	public void SetVertex2(Vector33 value) => vertex2 = value;

	public Vector33[] GetVertices() => new Vector33[] { vertex0, vertex1, vertex2 };

	/// <summary>The centre of the triangle, the mean of its corners.</summary>
	public Vector33 GetCenter() => (vertex0 + vertex1 + vertex2) / 3f;

	/// <summary>Computes the unit normal from the corners, counter-clockwise winding facing out.</summary>
	public void UpdateNormal() => normal = Vector33.Cross(vertex1 - vertex0, vertex2 - vertex0).Normalized();

	public Vector33 GetStoredNormal() => normal;

	public Vector33 Normal() => GetNormal();

	public Vector33 GetNormal()
	{
		UpdateNormal();
		return normal;
	}

	/// <summary>Reverses the winding (swaps the second and third corners), which turns the normal over.</summary>
	public void FlipWinding()
	{
		(vertex1, vertex2) = (vertex2, vertex1);
		(Vertex1OnBoundary, Vertex2OnBoundary) = (Vertex2OnBoundary, Vertex1OnBoundary);
		UpdateNormal();
	}

	public void SetColor(SKColor value) => color = value;

	public SKColor GetColor() => color;

	public uint GetId() => id;

	public Guid GetParentId() => parentId;

	public void SetParentId(Guid value) => parentId = value;

	/// <summary>The number of the shell (faces joined by shared edges) the triangle belongs to, -1 when not known.</summary>
	public int ShellIndex() => shell;

	public bool BelongsToShell() => shell >= 0;

	public Triangle2 Clone() => (Triangle2)MemberwiseClone();

	public void Translate(Vector33 offset)
	{
		vertex0 += offset;
		vertex1 += offset;
		vertex2 += offset;
	}

	/// <summary>Scales the corners about the origin in the XY plane, as the outline paths are scaled.</summary>
	public void Scale(float size)
	{
		vertex0 = new Vector33(vertex0.X * size, vertex0.Y * size, vertex0.Z);
		vertex1 = new Vector33(vertex1.X * size, vertex1.Y * size, vertex1.Z);
		vertex2 = new Vector33(vertex2.X * size, vertex2.Y * size, vertex2.Z);
	}

	/// <summary>Turns the corners about the Z axis by angle degrees, as the outline paths are turned.</summary>
	public void Rotate(float angle)
	{
		vertex0 = new Vector33(PointConverter.Rotate(vertex0.Xy(), angle), vertex0.Z);
		vertex1 = new Vector33(PointConverter.Rotate(vertex1.Xy(), angle), vertex1.Z);
		vertex2 = new Vector33(PointConverter.Rotate(vertex2.Xy(), angle), vertex2.Z);
		UpdateNormal();
	}
}
