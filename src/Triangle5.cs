using SkiaSharp;

/// <summary>
/// A mesh face used when placing supports: three vertices, a face normal and reference points that
/// move together under Translate.
/// </summary>
public struct Triangle5 //struct per a gestionar una cara: els 3 punts i la normal
{
    public Vector33 Origin;
    public Vector33 Centroid;
    public Vector33[] Vertices;
    public Vector33 Pivot;
    public uint Tag;
    public int Layer;
    public Vector33 Normal;
    private float depth;

    public Triangle5(Vector33 origin, Vector33 centroid, int layer, Vector33 pivot, uint tag, Vector33 normal, Vector33 vertex1, Vector33 vertex2, Vector33 vertex3) //constructor
    {
        this.Origin = origin;
        this.Centroid = centroid;
        this.Layer = layer;
        this.Pivot = pivot;
        this.Tag = tag;
        this.Normal = normal;
        this.Vertices = new Vector33[3];
        this.Vertices[0] = vertex1;
        this.Vertices[1] = vertex2;
        this.Vertices[2] = vertex3;
        // Depth starts at -1 to mean not yet measured.
        this.SetDepth(-1f);
    }

    public readonly float GetDepth()
    {
        return depth;
    }
    public void SetDepth(float value)
    {
        depth = value;
    }

    public void Translate(Vector33 s) //suma un vector als punts de la cara
    {
        Centroid += s;
        Origin += s;
        Pivot += s;
        for (int u = 0; u < Vertices.Length; u++)
        {
            Vertices[u] += s;
        }
    }

    /// <summary>
    /// Projects the point onto the face plane; if the projection falls outside the triangle, the
    /// nearest point on the nearest edge is returned instead.
    /// </summary>
    public Vector33 ClosestPoint(Vector33 supp)
    {
        SlicePlane plane = new SlicePlane(Normal, Vertices[0]);
        Vector33 projected = plane.ProjectPoint(supp);
        if (Contains(projected))
        {
            return projected;
        }

        LineSegment2 linea1 = new LineSegment2(Vertices[0], Vertices[1], SKColors.Purple, null, 1f, false, false);
        LineSegment2 linea2 = new LineSegment2(Vertices[1], Vertices[2], SKColors.Purple, null, 1f, false, false);
        LineSegment2 linea3 = new LineSegment2(Vertices[2], Vertices[0], SKColors.Purple, null, 1f, false, false);

        Vector33 p1 = linea1.ClosestPoint(projected);
        Vector33 p2 = linea2.ClosestPoint(projected);
        Vector33 p3 = linea3.ClosestPoint(projected);

        float d1 = (projected - p1).Length();
        float d2 = (projected - p2).Length();
        float d3 = (projected - p3).Length();

        // Ties resolve to the earlier edge, so with d1 == d2 < d3 the result is p1.
        if (d1 <= d2 && d1 <= d3)
        {
            return p1;
        }
        if (d2 <= d1 && d2 <= d3)
        {
            return p2;
        }
        return p3;
    }

    /// <summary>
    /// Inside test: the three cross products of the vertex offsets all point the same way only when
    /// the point lies inside or on the triangle.
    /// </summary>
    public bool Contains(Vector33 supp)
    {
        Vector33 mx = Vertices[0] - supp;
        Vector33 my = Vertices[1] - supp;
        Vector33 mz = Vertices[2] - supp;

        Vector33 no1 = Vector33.Cross(my, mz); //fem 3 normals de cada parell de punts
        Vector33 no2 = Vector33.Cross(mz, mx);
        Vector33 no3 = Vector33.Cross(mx, my);

        // A zero cross product means the point is collinear with that edge, so the test falls back
        // to whether it lies on the segment.
        if (no3 == Vector33.Empty2)
        {
            LineSegment2 linea1 = new LineSegment2(Vertices[0], Vertices[1], SKColors.Red, null, 1f, false, false);
            return linea1.IsInSegment(supp);
        }
        if (no1 == Vector33.Empty2)
        {
            LineSegment2 linea2 = new LineSegment2(Vertices[1], Vertices[2], SKColors.Red, null, 1f, false, false);
            return linea2.IsInSegment(supp);
        }
        if (no2 == Vector33.Empty2)
        {
            LineSegment2 linea3 = new LineSegment2(Vertices[0], Vertices[2], SKColors.Red, null, 1f, false, false);
            return linea3.IsInSegment(supp);
        }

        // Comparing no1 with no2 and no3 covers all three, since any opposite sign shows up
        // against no1.
        if (Vector33.DotPosAccurate(no1, no2) < 0f)
        {
            return false;
        }
        if (Vector33.DotPosAccurate(no1, no3) < 0f)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the ray parameter where the ray meets the face, or -1 when it misses the plane or
    /// hits outside the triangle.
    /// </summary>
    public float HitDistance(Frame s)
    {
        SlicePlane q = new SlicePlane(Normal, Pivot);
        float m = q.IntersectRay(s);
        if (m < 0f) //t minus 0 means it DON'T intercepts
        {
            return -1f;
        }
        Vector33 r = s.PointAt(m);
        if (Contains(r))
        {
            return m;
        }
        return -1f;
    }

}
