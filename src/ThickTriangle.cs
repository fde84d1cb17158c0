/*
 * Builds a closed triangular prism mesh by copying the triangle s, e, u half the thickness to each
 * side along its plane normal. The result has six vertices and eight faces.
 */
using SkiaSharp;

[ModelType(MiteZa.io.FTypes.FThickTriangle)]
internal sealed class ThickTriangle : Mesh2, IPropertyHost
{
	public ThickTriangle(SKColor color, Vector33 start, Vector33 end, Vector33 up, float t, bool alpha = false, bool hidden = false) : base(Workspace.Allocate(8), color)
	{
		this.InitializeGeometry(start, end, up, t);
	}

	public short PropertyCount
	{
		get
		{
			return 0;
		}
	}

	/// <summary>
	/// During a scan, only the property depth is written, and it is always 0 here; base data is
	/// attached only outside scans. Detach mirrors this, so reads match writes.
	/// </summary>
	public void Attach(ISettingSetter setter)
	{
		if (!SerializationHelper.IsScanning)
		{
			base.Attach(setter);
		}
		SerializationHelper.WriteDepth(setter, this.PropertyCount);
	}

	public void Detach(ISettingsReader reader)
	{
		if (!SerializationHelper.IsScanning)
		{
			base.Detach(reader);
		}
		SerializationHelper.ReadDepth(reader);
	}

	public ShapeBox CloneThickTriangle()
	{
		return (ShapeBox)(object)this.CloneShape();
	}

	/// <summary>
	/// The cast throws InvalidCastException if the base clone is not a ThickTriangle.
	/// </summary>
	protected override Mesh2 CloneShape()
	{
		return (ThickTriangle)base.CloneShape();
	}

	public void InitializeGeometry(Vector33 s, Vector33 e, Vector33 u, float t)
	{
		Vector33[] array = new Vector33[6];
		base.SetVertices(array);
		Triangle3[] array2 = new Triangle3[8];
		base.SetFaces(array2);
		base.ResetCaches();
		// Example: s = (0,0,0), e = (1,0,0), u = (0,1,0) and t = 2 give normal (0,0,1) and offset
		// (0,0,1), so vertices 0 to 2 lie at z = 1 and vertices 3 to 5 lie at z = -1.
		Vector33 first = Vector33.Cross(e - s, u - s);
		Vector33 second = first.Normalized() * t / 2f;
		base.GetVertices()[0] = s + second;
		base.GetVertices()[1] = e + second;
		base.GetVertices()[2] = u + second;
		base.GetVertices()[3] = s - second;
		base.GetVertices()[4] = e - second;
		base.GetVertices()[5] = u - second;
		// Faces 0 and 1 are the caps, listed in reversed order so they face opposite ways. Faces 2
		// to 7 split each side quad into two triangles; for example, edge e-u uses (1,4,2) and
		// (2,4,5).
		base.GetFaces()[0].Vertices = new FaceIndices(0, 1, 2);
		base.GetFaces()[1].Vertices = new FaceIndices(3, 5, 4);
		base.GetFaces()[2].Vertices = new FaceIndices(1, 4, 2);
		base.GetFaces()[3].Vertices = new FaceIndices(2, 4, 5);
		base.GetFaces()[4].Vertices = new FaceIndices(2, 5, 3);
		base.GetFaces()[5].Vertices = new FaceIndices(0, 2, 3);
		base.GetFaces()[6].Vertices = new FaceIndices(3, 4, 1);
		base.GetFaces()[7].Vertices = new FaceIndices(3, 1, 0);
		base.SetTexture(null);
	}
}
