/*
 * Describes one mesh triangle as three vertex indices, three neighbor indices and a stored normal;
 * it holds no positions, so every geometric method takes the shared vertex array or the positions
 * as arguments. Index methods answer edge questions by side number or by vertex pair, and several
 * tell the winding directions apart. Geometry methods give the normal, signed or unsigned area, a
 * point-in-triangle test and the closest point on the triangle. The angle checks test a normal
 * passed in, not the stored one, against the Workspace limits.
 */
using System;
using SkiaSharp;

public struct Triangle3 : IEquatable<Triangle3>
{
    /// <summary>
    /// Default sets every index to 0, unlike the constructor, which uses -1 for any index not
    /// supplied.
    /// </summary>
    public static readonly Triangle3 Default = new Triangle3
    {
        Normal = Vector33.Empty2,
        Vertices = new FaceIndices(0, 0, 0),
        Neighbors = new FaceIndices(0, 0, 0)
    };

    public Vector33 Normal;
    /// <summary>
    /// Indices into the vertex array passed to GetNormal, ComputeArea and GetDoubleArea, in winding
    /// order.
    /// </summary>
    public FaceIndices Vertices;
    /// <summary>
    /// The constructor defaults each of these to -1 when no value is passed.
    /// </summary>
    public FaceIndices Neighbors;

    /// <summary>
    /// Three aliases that all return Vertices.
    /// </summary>
    public FaceIndices Comps => Vertices;
    public FaceIndices Indices => Vertices;
    public FaceIndices VertexIndices => Vertices;

    public Triangle3(int v0, int v1, int v2, Vector33 normal, int n0 = -1, int n1 = -1, int n2 = -1)
    {
        // A struct constructor must assign its fields before their indexers can be used, so both
        // sets are created first and then overwritten.
        Vertices = new FaceIndices(-1);
        Neighbors = new FaceIndices(-1);
        Normal = normal;
        Vertices[0] = v0;
        Vertices[1] = v1;
        Vertices[2] = v2;
        Neighbors[0] = n0;
        Neighbors[1] = n1;
        Neighbors[2] = n2;
    }

    /// <summary>
    /// Looks for v among the Neighbors entries and returns the other two as a pair; when v is
    /// absent it returns entries 0 and 1.
    /// </summary>
    public PageMetrics GetOppositeEdge(int v)
    {
        if (Neighbors[0] == v)
        {
            int z = Neighbors[1];
            int num = Neighbors[2];
            return new PageMetrics(z, num);
        }

        if (Neighbors[1] == v)
        {
            return new PageMetrics(Neighbors[0], Neighbors[2]);
        }

        return new PageMetrics(Neighbors[0], Neighbors[1]);
    }

    /// <summary>
    /// True when both ids occur among the vertices, in any order; any two distinct vertices of a
    /// triangle share a side, and if vid equals self_id one match is enough.
    /// </summary>
    public bool ContainsEdge(int vid, int self_id)
    {
        if ((Vertices[0] == vid || Vertices[1] == vid || Vertices[2] == vid) && (Vertices[0] == self_id ||
                Vertices[1] == self_id || Vertices[2] == self_id))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Compares element by element, so the same vertices in rotated order are unequal here;
    /// IsSameTriangle ignores order.
    /// </summary>
    public bool Equals(Triangle3 o)
    {
        if (!o.Normal.Equals(Normal))
        {
            return false;
        }

        if (!o.Vertices.Equals(Vertices))
        {
            return false;
        }

        if (!o.Neighbors.Equals(Neighbors))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Treats n as a unit normal; acos(-n.Z) in degrees is its angle from straight down, e.g.
    /// (0,0,-1) gives 0° and a horizontal normal gives 90°.
    /// </summary>
    public bool IsAngleBelowLimit(Vector33 n)
    {
        if (MathHelper.SafeAcos(-n.Z) * 180f / (float)Math.PI <= Workspace.GetLowerAngleLimit())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The range is half-open (lower, upper]; an angle exactly at the lower limit is caught by
    /// IsAngleBelowLimit instead.
    /// </summary>
    public bool IsAngleInRange(Vector33 n)
    {
        float num = MathHelper.SafeAcos(-n.Z) * 180f / (float)Math.PI;
        if (num <= Workspace.GetUpperAngleLimit() && num > Workspace.GetLowerAngleLimit())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unlike the two checks above, this one uses +n.Z, the angle from straight up, and compares it
    /// with epsilon in degrees; (0,0,1) gives 0°.
    /// </summary>
    public bool IsAngleAtMost(Vector33 n, float epsilon)
    {
        if (MathHelper.SafeAcos(n.Z) * 180f / (float)Math.PI <= epsilon)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Detects degeneracy by repeated index only; distinct indices at the same position pass.
    /// </summary>
    public bool IsSideDuplicated()
    {
        if (Vertices[0] == Vertices[1])
        {
            return true;
        }

        if (Vertices[1] == Vertices[2])
        {
            return true;
        }

        if (Vertices[2] == Vertices[0])
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks all six orderings, so both windings match: (1,2,3) equals (3,1,2) and (3,2,1).
    /// </summary>
    public bool IsSameTriangle(Triangle3 t)
    {
        if (t.Vertices[0] == Vertices[0] && t.Vertices[1] == Vertices[1] && t.Vertices[2] == Vertices[2])
        {
            return true;
        }

        if (t.Vertices[0] == Vertices[0] && t.Vertices[1] == Vertices[2] && t.Vertices[2] == Vertices[1])
        {
            return true;
        }

        if (t.Vertices[0] == Vertices[1] && t.Vertices[1] == Vertices[0] && t.Vertices[2] == Vertices[2])
        {
            return true;
        }

        if (t.Vertices[0] == Vertices[1] && t.Vertices[1] == Vertices[2] && t.Vertices[2] == Vertices[0])
        {
            return true;
        }

        if (t.Vertices[0] == Vertices[2] && t.Vertices[1] == Vertices[1] && t.Vertices[2] == Vertices[0])
        {
            return true;
        }

        if (t.Vertices[0] == Vertices[2] && t.Vertices[1] == Vertices[0] && t.Vertices[2] == Vertices[1])
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The cross of the two edges from vertex 0 follows the right-hand rule, so reversing the
    /// winding flips the result.
    /// </summary>
    public Vector33 GetNormal(Vector33[] v)
    {
        Vector33 edge1 = v[Vertices[1]] - v[Vertices[0]];
        Vector33 edge2 = v[Vertices[2]] - v[Vertices[0]];
        Vector33 cross = Vector33.Cross(edge1, edge2);
        return cross.GetNormalized();
    }

    /// <summary>
    /// Side 0 is v0→v1 and side 1 is v1→v2; any other value, negatives included, gives side 2,
    /// v2→v0.
    /// </summary>
    public GridKey GetSideEdge(int v)
    {
        GridKey result = v switch
        {
            0 => new GridKey(Vertices[0], Vertices[1]),
            1 => new GridKey(Vertices[1], Vertices[2]),
            _ => new GridKey(Vertices[2], Vertices[0]),
        };

        return result;
    }

    /// <summary>
    /// Returns the side number used by GetSideEdge for the pair in either order; any pair that is
    /// not side 0 or 1, even one not in the triangle, yields 2.
    /// </summary>
    public int FindEdgeIndex(int vid, int self_id)
    {
        if (Vertices[0] == vid && Vertices[1] == self_id)
        {
            return 0;
        }

        if (Vertices[0] == self_id && Vertices[1] == vid)
        {
            return 0;
        }

        if (Vertices[2] == self_id && Vertices[1] == vid)
        {
            return 1;
        }

        if (Vertices[1] == self_id && Vertices[2] == vid)
        {
            return 1;
        }

        return 2;
    }

    /// <summary>
    /// Searches Neighbors for vid; returns 2 when it is absent.
    /// </summary>
    public int FindVertexIndex(int vid)
    {
        if (Neighbors[0] == vid)
        {
            return 0;
        }

        if (Neighbors[1] == vid)
        {
            return 1;
        }

        return 2;
    }

    /// <summary>
    /// Sides in winding direction; GetSideB gives the same sides reversed.
    /// </summary>
    public EdgeKey GetSideA(int v)
    {
        EdgeKey result = v switch
        {
            0 => new EdgeKey(Vertices[0], Vertices[1]),
            1 => new EdgeKey(Vertices[1], Vertices[2]),
            _ => new EdgeKey(Vertices[2], Vertices[0]),
        };

        return result;
    }

    public EdgeKey GetSideB(int v)
    {
        EdgeKey result = v switch
        {
            0 => new EdgeKey(Vertices[1], Vertices[0]),
            1 => new EdgeKey(Vertices[2], Vertices[1]),
            _ => new EdgeKey(Vertices[0], Vertices[2]),
        };

        return result;
    }

    /// <summary>
    /// Returns the first vertex that is neither argument, e.g. (5,7,9) with 9 and 5 gives 7; if
    /// none qualifies, Vertices[2] is returned.
    /// </summary>
    public int GetOtherVertex(int v1, int v2)
    {
        if (Vertices[0] != v1 && Vertices[0] != v2)
        {
            return Vertices[0];
        }

        if (Vertices[1] != v1 && Vertices[1] != v2)
        {
            return Vertices[1];
        }

        return Vertices[2];
    }

    public float ComputeArea(Vector33[] v, Vector33 normal)
    {
        return ComputeArea(v[Vertices[0]], v[Vertices[1]], v[Vertices[2]], normal);
    }

    /// <summary>
    /// Signed area: positive when the vertices turn counterclockwise seen from the side normal
    /// points to.
    /// </summary>
    public float ComputeArea(Vector33 v0, Vector33 v1, Vector33 v2, Vector33 normal)
    {
        // These sums are v0×v1 + v1×v2 + v2×v0, which equals (v1-v0)×(v2-v0); e.g.
        // (0,0,0),(1,0,0),(0,1,0) gives sumZ 1, so normal (0,0,1) yields 0.5 and (0,0,-1) yields
        // -0.5.
        float sumX = (v0.Y * v1.Z - v0.Z * v1.Y) + (v1.Y * v2.Z - v1.Z * v2.Y) + (v2.Y * v0.Z - v2.Z * v0.Y);
        float sumY = (v0.Z * v1.X - v0.X * v1.Z) + (v1.Z * v2.X - v1.X * v2.Z) + (v2.Z * v0.X - v2.X * v0.Z);
        float sumZ = (v0.X * v1.Y - v0.Y * v1.X) + (v1.X * v2.Y - v1.Y * v2.X) + (v2.X * v0.Y - v2.Y * v0.X);
        normal.Normalize();
        return 0.5f * (normal.X * sumX + normal.Y * sumY + normal.Z * sumZ);
    }

    /// <summary>
    /// The cross length is twice the area and never negative; the example triangle above gives 1.
    /// </summary>
    public float GetDoubleArea(Vector33[] v)
    {
        Vector33 edge1 = v[Vertices[1]] - v[Vertices[0]];
        Vector33 edge2 = v[Vertices[2]] - v[Vertices[0]];
        Vector33 cross = Vector33.Cross(edge1, edge2);
        return cross.GetLength();
    }

    /// <summary>
    /// Each cross product is twice the signed area of p with one edge; p is inside when all three
    /// point the same way, checked as non-negative dot products against cross.
    /// </summary>
    public bool IsPointInside(Vector33 v0, Vector33 v1, Vector33 v2, Vector33 p)
    {
        Vector33 vtx = v0 - p;
        Vector33 vtx2 = v1 - p;
        Vector33 vtx3 = v2 - p;
        Vector33 cross = Vector33.Cross(vtx2, vtx3);
        Vector33 cross2 = Vector33.Cross(vtx3, vtx);
        Vector33 cross3 = Vector33.Cross(vtx, vtx2);
        // A near-zero cross means p lies on the line through that edge, and then whether p is on
        // the segment decides alone; the 1E-06 threshold is absolute, so it depends on the scale
        // of the coordinates.
        if (cross3.GetLengthSquared() < 1E-06f)
        {
            var lineSeg = new LineSegment2(v0, v1, SKColors.Red, null, 1f, false, false);
            if (lineSeg.Online(p))
            {
                return true;
            }

            return false;
        }

        if (cross.GetLengthSquared() < 1E-06f)
        {
            var lineSeg2 = new LineSegment2(v1, v2, SKColors.Red, null, 1f, false, false);
            if (lineSeg2.Online(p))
            {
                return true;
            }

            return false;
        }

        if (cross2.GetLengthSquared() < 1E-06f)
        {
            var lineSeg3 = new LineSegment2(v0, v2, SKColors.Red, null, 1f, false, false);
            if (lineSeg3.Online(p))
            {
                return true;
            }

            return false;
        }

        // A negative dot means p is outside one edge.
        if (Vector33.Dot(cross, cross2) < 0f)
        {
            return false;
        }

        if (Vector33.Dot(cross, cross3) < 0f)
        {
            return false;
        }

        return true;
    }

    public Vector33 GetClosestPoint(Vector33 v0, Vector33 v1, Vector33 v2, Vector33 p0, Vector33 p)
    {
        // p0 is projected onto the plane SlicePlane builds from p and v0; a projection inside the
        // triangle is returned as is.
        SlicePlane plane = new SlicePlane(p, v0);
        Vector33 result = plane.ProjectPoint(p0);
        if (IsPointInside(v0, v1, v2, result))
        {
            return result;
        }

        LineSegment2 lineSeg = new LineSegment2(v0, v1, SKColors.Purple, null, 1f, false, false);
        LineSegment2 lineSeg2 = new LineSegment2(v1, v2, SKColors.Purple, null, 1f, false, false);
        LineSegment2 lineSeg3 = new LineSegment2(v2, v0, SKColors.Purple, null, 1f, false, false);
        Vector33 vtx = lineSeg.ComputeClosestPoint(result);
        Vector33 vtx2 = lineSeg2.ComputeClosestPoint(result);
        Vector33 vtx3 = lineSeg3.ComputeClosestPoint(result);
        // Otherwise the nearest of the three edge-closest points is chosen by distance from the
        // projection.
        float num = (result - vtx).GetLength();
        float num2 = (result - vtx2).GetLength();
        float num3 = (result - vtx3).GetLength();
        // On ties the earlier edge wins, so a shared vertex is returned from either of its edges.
        if (num <= num2 && num <= num3)
        {
            return vtx;
        }

        if (num2 <= num && num2 <= num3)
        {
            return vtx2;
        }

        return vtx3;
    }

    /// <summary>
    /// Tests the pair as a directed side in winding order; for (5,7,9), (7,9) is true and (9,7)
    /// false.
    /// </summary>
    public bool ContainsVertexPair(int v1, int v2)
    {
        if (Vertices[0] == v1 && Vertices[1] == v2)
        {
            return true;
        }

        if (Vertices[1] == v1 && Vertices[2] == v2)
        {
            return true;
        }

        if (Vertices[2] == v1 && Vertices[0] == v2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The reverse directions (0→2, 2→1, 1→0), i.e. the pair as a neighbor wound the same way would
    /// hold it; for (5,7,9), (9,7) is true.
    /// </summary>
    public bool HasEdgeFrom(int v1, int v2)
    {
        if (Vertices[0] == v1 && Vertices[2] == v2)
        {
            return true;
        }

        if (Vertices[2] == v1 && Vertices[1] == v2)
        {
            return true;
        }

        if (Vertices[1] == v1 && Vertices[0] == v2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes the index, vertex ids, the three positions, the vertex nearest the optional point,
    /// then the neighbor ids.
    /// </summary>
    public void LogDebugInfo(int index, Vector33 v0, Vector33 v1, Vector33 v2, Vector33? point)
    {
        string separator = StringTable.Get(-1394822389);
        DrawHub.WriteDebug(StringTable.Get(-1394804381) + index.ToString());
        DrawHub.WriteDebug(StringTable.Get(-1394804395) + Vertices.A.ToString() + separator + Vertices.B.ToString() + separator + Vertices.C.ToString());
        DrawHub.WriteDebug(StringTable.Get(-1394804415) + PointConverter.Format(v0, StringTable.Get(-1394804428)));
        DrawHub.WriteDebug(StringTable.Get(-1394804415) + PointConverter.Format(v1, StringTable.Get(-1394804428)));
        DrawHub.WriteDebug(StringTable.Get(-1394804415) + PointConverter.Format(v2, StringTable.Get(-1394804428)));
        if (point.HasValue)
        {
            float dist0 = (point.Value - v0).GetLengthSquared();
            float dist1 = (point.Value - v1).GetLengthSquared();
            float dist2 = (point.Value - v2).GetLengthSquared();
            // Ties go to the later vertex: with dist0 equal to dist1 and both below dist2, B is
            // reported.
            if (dist0 < dist1 && dist0 < dist2)
            {
                DrawHub.WriteDebug(StringTable.Get(-1394804421) + Vertices.A.ToString());
            }
            else if (dist1 < dist2)
            {
                DrawHub.WriteDebug(StringTable.Get(-1394804477) + Vertices.B.ToString());
            }
            else
            {
                DrawHub.WriteDebug(StringTable.Get(-1394809109) + Vertices.C.ToString());
            }
        }

        DrawHub.WriteDebug(StringTable.Get(-1394809166) + Neighbors.A.ToString() + separator + Neighbors.B.ToString() + separator + Neighbors.C.ToString());
    }

    // Other names the mesh code calls these by.

    public int OppositeVertex(int v1, int v2) => GetOtherVertex(v1, v2);
}
