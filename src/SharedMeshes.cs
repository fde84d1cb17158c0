using System;

/// <summary>
/// The unit meshes the 3D view draws its helpers with (lines, circles, boxes, rectangles,
/// cylinders, points and the textured quad); each draw call scales and moves one into place.
/// Build uploads them once the view's GL context is current; until then every draw that checks
/// HasPrimaryHandle draws nothing.
/// </summary>
internal sealed class SharedMeshes
{
	public LineBatch LineMesh = new LineBatch();

	public LineBatch DiscMesh = new LineBatch();

	public LineBatch RingMesh = new LineBatch();

	public LineBatch BoxMesh = new LineBatch();

	public LineBatch SquareMesh = new LineBatch();

	public FillBatch CylinderBatch = new FillBatch();

	public TexturedQuad UnitQuad = new TexturedQuad();

	public MeshRenderer PointMesh = new MeshRenderer();

	/// <summary>
	/// The handle every support node draws at its root; the first node to draw creates it.
	/// </summary>
	public Mesh2 HandleMesh;

	public void Build()
	{
		// One unit along x: DrawLine scales x by the line's length.
		LineMesh.UploadVertices(new Vector33[] { Vector33.Empty2, Vector33.UnitX });
		DiscMesh.BuildCircle(2.0 * Math.PI, 64);
		RingMesh.BuildCircle(2.0 * Math.PI, 64);
		BoxMesh.BuildCubeEdges();
		SquareMesh.BuildSquareEdges();
		CylinderBatch.BuildRing(32);
		// Centred on the origin: callers pass the quad's centre as its position.
		UnitQuad.SetGeometry(new Vector33[] { new Vector33(-0.5f, -0.5f, 0f), new Vector33(0.5f, -0.5f, 0f), new Vector33(0.5f, 0.5f, 0f), new Vector33(-0.5f, 0.5f, 0f) });
		PointMesh.UploadVertices(new Vector33[] { Vector33.Empty2 });
	}
}
