using System;

/// <summary>
/// One face of a mesh as the octree and the ray casts see it: the mesh (Mesh), the face index
/// (FaceIndex), the face's local box corners (MinPoint, MaxPoint), and after a ray cast the distance (GetDistance), the
/// local hit point (GetLocalPoint) and the hit point in world coordinates (GetHitPoint).
/// </summary>
public struct HitTestContext
{
    /// <summary>
    /// The distance a face that the ray misses reports; callers drop hits at or beyond 100000.
    /// </summary>
    public const float NoHit = float.MaxValue;

    public Mesh2 Mesh;
    public int FaceIndex;
    public Vector33 MinPoint;
    public Vector33 MaxPoint;
    private float distance;
    private Vector33 localPoint;
    private Vector33 worldPoint;

    public HitTestContext(Mesh2 mesh, int face)
    {
        Mesh = mesh;
        FaceIndex = face;
        MinPoint = mesh.GetMinPoint(face);
        MaxPoint = mesh.GetMaxPoint(face);
        distance = NoHit;
        localPoint = default(Vector33);
        worldPoint = default(Vector33);
    }

    /// <summary>
    /// True for a face without area, which no ray can hit.
    /// </summary>
    public bool IsDegenerate()
    {
        FaceIndices v = Mesh.GetFaces()[FaceIndex].Vertices;
        Vector33[] p = Mesh.GetVertices();
        return Vector33.Cross(p[v[1]] - p[v[0]], p[v[2]] - p[v[0]]).Length() == 0f;
    }

    /// <summary>
    /// The distance along the ray (in the mesh's local coordinates) to the face, by the
    /// Moller-Trumbore test; NoHit when the ray misses it or points away.
    /// </summary>
    public float IntersectRay(Frame ray)
    {
        FaceIndices v = Mesh.GetFaces()[FaceIndex].Vertices;
        Vector33[] p = Mesh.GetVertices();
        Vector33 edge1 = p[v[1]] - p[v[0]];
        Vector33 edge2 = p[v[2]] - p[v[0]];
        Vector33 h = Vector33.Cross(ray.GetSize(), edge2);
        float a = Vector33.Dot(edge1, h);
        if (Math.Abs(a) < 1e-9f)
        {
            return NoHit;
        }
        float f = 1f / a;
        Vector33 s = ray.GetStart() - p[v[0]];
        float u = f * Vector33.Dot(s, h);
        if (u < 0f || u > 1f)
        {
            return NoHit;
        }
        Vector33 q = Vector33.Cross(s, edge1);
        float w = f * Vector33.Dot(ray.GetSize(), q);
        if (w < 0f || u + w > 1f)
        {
            return NoHit;
        }
        float t = f * Vector33.Dot(edge2, q);
        return t < 0f ? NoHit : t;
    }

    public void SetDistance(float value) => distance = value;
    public float GetDistance() => distance;
    public void SetLocalPoint(Vector33 value) => localPoint = value;
    public Vector33 GetLocalPoint() => localPoint;
    public void SetHitPoint(Vector33 value) => worldPoint = value;
    public Vector33 GetHitPoint() => worldPoint;
    public Vector33 GetSurfacePoint() => worldPoint;

    /// <summary>
    /// The first vertex of the face that was hit.
    /// </summary>
    public int GetHitIndex() => Mesh.GetFaces()[FaceIndex].Vertices[0];
}
