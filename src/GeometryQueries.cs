/*
 * Answers geometric questions about triangles, planes, segments and a finite axis with a radius
 * and length, all in Vector33 space; every member is static and no state is shared. The
 * triangle-pair queries find where each triangle crosses the other's plane, turn those crossings
 * into positions on the line both planes share, and overlap the two intervals into a LineSegment2.
 * ContainsProjectedPoint is the common inside test behind the coplanar branch of those queries,
 * the closest-point and ray queries and the axis test. BoxIntersectsBoundingBox moves a box's
 * corners into the axis frame and hands its twelve face triangles to CheckTriangleAgainstBox,
 * which relies on ClipSegment to trim edges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

internal sealed class GeometryQueries
{
    /// <summary>
    /// Tests P against triangle ABC by the directions of the three cross products of the vectors
    /// from P to the vertices; a degenerate product means P lies on the line of one edge, and the
    /// answer then comes from that edge's segment test.
    /// </summary>
    public static bool IsPointInTriangle(Vector33 P, Vector33 A, Vector33 B, Vector33 C)
    {
        var PA = A - P;
        var PB = B - P;
        var PC = C - P;

        // Each cross product is normal to the sub-triangle P forms with one edge; when P is
        // inside, all three point the same way, and when it is outside, the one for the edge P
        // lies beyond flips.
        var v0 = Vector33.Cross(PB, PC);
        var v1 = Vector33.Cross(PC, PA);
        var v2 = Vector33.Cross(PA, PB);

        // Compared exactly with Vector33.Empty2, so only an exact match takes this branch; P is
        // then checked against segment AB alone and the result of l1.Contains decides, without
        // looking at the other edges. Edges are tried in the order AB, BC, AC.
        if (v2 == Vector33.Empty2)
        {
            var l1 = new LineSegment2(A, B, SkiaSharp.SKColors.Red, null, 1f, false, false);
            if (l1.Contains(P)) return true;
            return false;
        }

        if (v0 == Vector33.Empty2)
        {
            var l1 = new LineSegment2(B, C, SkiaSharp.SKColors.Red, null, 1f, false, false);
            if (l1.Contains(P)) return true;
            return false;
        }

        if (v1 == Vector33.Empty2)
        {
            var l1 = new LineSegment2(A, C, SkiaSharp.SKColors.Red, null, 1f, false, false);
            if (l1.Contains(P)) return true;
            return false;
        }

        // With no degenerate product, P counts as inside only if v1 and v2 both point the same way
        // as v0; a dot product of exactly zero still counts as inside.
        if (Vector33.Dot(v0, v1) < 0) { return false; }

        if (Vector33.Dot(v0, v2) < 0) { return false; }

        return true;
    }

    /// <summary>
    /// Same sign test as IsPointInTriangle on points[0..2], but a cross product counts as
    /// degenerate when its length is below 1e-6 rather than on exact equality. Every caller in this
    /// class passes a point already on the triangle's plane, and only the first three entries of
    /// points are read.
    /// </summary>
    public static bool ContainsProjectedPoint(Vector33[] points, Vector33 P)
    {
        var e0 = points[0] - P;
        var e1 = points[1] - P;
        var e2 = points[2] - P;
        var n0 = Vector33.Cross(e1, e2);
        var n1 = Vector33.Cross(e2, e0);
        var n2 = Vector33.Cross(e0, e1);
        // Example: with points (0,0,0), (2,0,0), (0,2,0) and P = (1,0,0), e0 = (-1,0,0) and e1 =
        // (1,0,0) are parallel, so n2 is zero and the answer is whether P lies on the segment from
        // points[0] to points[1].
        if (n2.Length() < 1e-6f)
        {
            var l1 = new LineSegment2(points[0], points[1], SkiaSharp.SKColors.Red, null, 1f, false, false);
            if (l1.Contains(P)) return true;
            return false;
        }

        if (n0.Length() < 1e-6f)
        {
            var l1 = new LineSegment2(points[1], points[2], SkiaSharp.SKColors.Red, null, 1f, false, false);
            if (l1.Contains(P)) return true;
            return false;
        }

        if (n1.Length() < 1e-6f)
        {
            var l1 = new LineSegment2(points[0], points[2], SkiaSharp.SKColors.Red, null, 1f, false, false);
            if (l1.Contains(P)) return true;
            return false;
        }

        // A negative n0·n1 or n0·n2 means P is beyond one edge; zero dot products count as inside.
        if (Vector33.Dot(n0, n1) < 0) { return false; }

        if (Vector33.Dot(n0, n2) < 0) { return false; }

        return true;
    }

    /// <summary>
    /// Wraps the three corners in a new array so they get the array overload's tolerance and edge
    /// handling.
    /// </summary>
    public static bool ContainsProjectedPoint(Vector33 a, Vector33 b, Vector33 c, Vector33 P)
    {
        var points = new Vector33[3];
        points[0] = a;
        points[1] = b;
        points[2] = c;
        return ContainsProjectedPoint(points, P);
    }

    /// <summary>
    /// Returns the projection of P onto the triangle's plane when it lands inside the triangle,
    /// otherwise the nearest of the three edge points to that projection. The plane is built from
    /// normal through Vertices[0], so normal must be the triangle's own for the inside test to mean
    /// anything.
    /// </summary>
    public static Vector33 ClosestPointOnTriangleEdges(Vector33[] Vertices, Vector33 normal, Vector33 P)
    {
        var plane = new SlicePlane(normal, Vertices[0]);
        var projected = plane.ProjectPoint(P);
        if (ContainsProjectedPoint(Vertices, projected))
            return projected;

        var l01 = new LineSegment2(Vertices[0], Vertices[1], SkiaSharp.SKColors.Purple, null, 1f, false, false);
        var l12 = new LineSegment2(Vertices[1], Vertices[2], SkiaSharp.SKColors.Purple, null, 1f, false, false);
        var l20 = new LineSegment2(Vertices[2], Vertices[0], SkiaSharp.SKColors.Purple, null, 1f, false, false);
        var c01 = l01.ClosestPoint(projected);
        var c12 = l12.ClosestPoint(projected);
        var c20 = l20.ClosestPoint(projected);
        // Squared lengths keep the same ordering as real distances without square roots.
        var d01 = (projected - c01).LengthSquared();
        var d12 = (projected - c12).LengthSquared();
        var d20 = (projected - c20).LengthSquared();
        // Ties: if d01 equals d12 and both are below d20, c12 wins; if all three are equal, c20
        // wins.
        if (d01 < d12 && d01 < d20)
            return c01;
        if (d12 <= d01 && d12 < d20)
            return c12;
        return c20;
    }

    /// <summary>
    /// Stores plane.SignedDistance of the three vertices in X, Y and Z and sets HasFlag true when
    /// the plane touches or cuts the triangle: all three zero, or the signs not all strictly alike.
    /// Example: (0, 2, 3) is neither all negative nor all positive, so a vertex on the plane gives
    /// true; (1, 2, 3) gives false.
    /// </summary>
    public static Vector35 ClassifyTriangleAgainstPlane(Triangle2 triangle, SlicePlane plane)
    {
        var result = default(Vector35);
        result.X = plane.SignedDistance(triangle.GetVertex0());
        result.Y = plane.SignedDistance(triangle.GetVertex1());
        result.Z = plane.SignedDistance(triangle.GetVertex2());
        if (result.X == 0f && result.Y == 0f && result.Z == 0f)
            result.HasFlag = true;
        else if (result.X < 0f && result.Y < 0f && result.Z < 0f)
            result.HasFlag = false;
        else if (result.X > 0f && result.Y > 0f && result.Z > 0f)
            result.HasFlag = false;
        else
            result.HasFlag = true;
        return result;
    }

    /// <summary>
    /// Fits a best-fit plane through the centroid of Vertices from the covariance sums, or returns
    /// null when there are fewer than three points or no usable normal comes out.
    /// </summary>
    public static SlicePlane? FitPlane(List<Vector33> Vertices)
    {
        // The guard also keeps Aggregate from running on an empty list, where it would throw.
        if (Vertices.Count < 3) return null;

        var O = Vertices.Aggregate((a, b) => a + b) / Vertices.Count;
        // The sums form the covariance of the points about O; centering first keeps them
        // independent of where the cloud sits in space.
        float xx = 0, xy = 0, xz = 0, yy = 0, yz = 0, zz = 0;
        foreach (var vertex in Vertices)
        {
            var P = vertex - O;
            xx += P.X * P.X;
            xy += P.X * P.Y;
            xz += P.X * P.Z;
            yy += P.Y * P.Y;
            yz += P.Y * P.Z;
            zz += P.Z * P.Z;
        }

        // dd, ee and ff are the determinants of the 2×2 covariance blocks left after dropping X, Y
        // or Z; the largest picks the component the normal is solved around. Collinear or repeated
        // points make all three zero, so no plane is returned.
        var dd = (yy * zz - yz * yz);
        var ee = (xx * zz - xz * xz);
        var ff = (xx * yy - xy * xy);
        var gg = Math.Max(dd, Math.Max(ee, ff));
        if (gg <= 0) return null;

        Vector33 A;
        // Ties go to X, then Y. Example: for (0,0,0), (1,0,0), (0,1,0) the centroid is
        // (1/3,1/3,0), xz, yz and zz are zero, so only ff = 1/3 is positive and the Z branch gives
        // (0,0,1/3), normalized to (0,0,1).
        if (gg == dd) A = new Vector33(dd, xz * yz - xy * zz, xy * yz - xz * yy);
        else if (gg == ee) A = new Vector33(xz * yz - xy * zz, ee, xy * xz - yz * xx);
        else A = new Vector33(xy * yz - xz * yy, xy * xz - yz * xx, ff);
        return new SlicePlane(A.Normalized(), O);
    }

    /// <summary>
    /// Intersects two triangles given as index triples into Vertices; firstIndex and secondIndex
    /// are not read. Every miss returns null, coplanar triangles that overlap give (true, null),
    /// and crossing triangles give (true, segment) for the part of the planes' common line inside
    /// both, so callers must test for null rather than for a false Item1.
    /// </summary>
    public static Tuple<bool, LineSegment2?> GetTriangleIntersection(Vector33[] Vertices, Triangle3 L1, Triangle3 L2,
        int firstIndex, int secondIndex)
    {
        // Any shared vertex index ends the query with null, whatever the rest of the geometry.
        for (var j = 0; j < 3; j++)
            if (L1.Vertices[j] == L2.Vertices[0] || L1.Vertices[j] == L2.Vertices[1] || L1.Vertices[j] == L2.Vertices[2])
                return null;

        Vector33 A1 = Vertices[L1.Vertices[0]],
            A2 = Vertices[L1.Vertices[1]],
            A3 = Vertices[L1.Vertices[2]],
            B1 = Vertices[L2.Vertices[0]],
            B2 = Vertices[L2.Vertices[1]],
            B3 = Vertices[L2.Vertices[2]];

        // The ProjectParameter values against L2's plane are used only through their signs and
        // ratios: positive products of d1 with both others mean all of L1 lies strictly on one
        // side, so L1 cannot reach that plane.
        var PlaneEqu2 = L2.GetNormal(Vertices);
        var L1System = new SlicePlane(PlaneEqu2, B1);
        var d1 = L1System.ProjectParameter(A1);
        var d2 = L1System.ProjectParameter(A2);
        var d3 = L1System.ProjectParameter(A3);
        if (d1 * d2 > 0 && d1 * d3 > 0)
            return null;

        // The same test in reverse rejects when L2 lies strictly on one side of L1's plane. A
        // vertex exactly on a plane gives a zero product and lets the pair go on.
        var PlaneEqu = L1.GetNormal(Vertices);
        var L2System = new SlicePlane(PlaneEqu, A1);
        var e1 = L2System.ProjectParameter(B1);
        var e2 = L2System.ProjectParameter(B2);
        var e3 = L2System.ProjectParameter(B3);
        if (e1 * e2 > 0 && e1 * e3 > 0)
            return null;

        //共面
        if (d1 == 0 && d2 == 0 && d3 == 0)
        {
            if (ContainsProjectedPoint(A1, A2, A3, B1)
                || ContainsProjectedPoint(A1, A2, A3, B2)
                || ContainsProjectedPoint(A1, A2, A3, B3)
                || ContainsProjectedPoint(B1, B2, B3, A1)
                || ContainsProjectedPoint(B1, B2, B3, A2)
                || ContainsProjectedPoint(B1, B2, B3, A3))
                return new Tuple<bool, LineSegment2?>(true, null);
            return null;
        }

        // The planes meet along a line parallel to the cross of their normals; dotting a point
        // with it gives a scalar position along that line, so each triangle's crossing becomes an
        // interval. The direction is not normalized, which scales every position alike and leaves
        // the interval comparisons unchanged.
        var direction = Vector33.Cross(PlaneEqu, PlaneEqu2);
        var pA1 = Vector33.Dot(direction, A1);
        var pA2 = Vector33.Dot(direction, A2);
        var pA3 = Vector33.Dot(direction, A3);
        float t0, t1;
        Vector33 q0, q1;
        // Picks the vertex that sits alone on its side of the plane and interpolates along its two
        // edges to where the values reach zero. Example: d1=2, d2=-1, d3=-3 takes this branch; the
        // zero on A1A2 lies 2/3 of the way, giving q0 = A1 + (A2-A1)*2/3 and t0 the matching
        // position, and the zero on A1A3 lies 2/5 of the way.
        if (d1 >= 0 && d2 <= 0 && d3 <= 0 || d1 <= 0 && d2 >= 0 && d3 >= 0)
        {
            t0 = pA1 + (pA2 - pA1) * d1 / (d1 - d2);
            t1 = pA1 + (pA3 - pA1) * d1 / (d1 - d3);
            q0 = A1 + (A2 - A1) * d1 / (d1 - d2);
            q1 = A1 + (A3 - A1) * d1 / (d1 - d3);
        }
        else if (d1 <= 0 && d2 >= 0 && d3 <= 0 || d1 >= 0 && d2 <= 0 && d3 >= 0)
        {
            t0 = pA2 + (pA1 - pA2) * d2 / (d2 - d1);
            t1 = pA2 + (pA3 - pA2) * d2 / (d2 - d3);
            q0 = A2 + (A1 - A2) * d2 / (d2 - d1);
            q1 = A2 + (A3 - A2) * d2 / (d2 - d3);
        }
        else
        {
            t0 = pA3 + (pA1 - pA3) * d3 / (d3 - d1);
            t1 = pA3 + (pA2 - pA3) * d3 / (d3 - d2);
            q0 = A3 + (A1 - A3) * d3 / (d3 - d1);
            q1 = A3 + (A2 - A3) * d3 / (d3 - d2);
        }

        // Same interval construction for L2 against L1's plane, giving positions r0, r1 and points
        // s0, s1.
        var pB1 = Vector33.Dot(direction, B1);
        var pB2 = Vector33.Dot(direction, B2);
        var pB3 = Vector33.Dot(direction, B3);
        float r0, r1;
        Vector33 s0, s1;
        if (e1 >= 0 && e2 <= 0 && e3 <= 0 || e1 <= 0 && e2 >= 0 && e3 >= 0)
        {
            r0 = pB1 + (pB2 - pB1) * e1 / (e1 - e2);
            r1 = pB1 + (pB3 - pB1) * e1 / (e1 - e3);
            s0 = B1 + (B2 - B1) * e1 / (e1 - e2);
            s1 = B1 + (B3 - B1) * e1 / (e1 - e3);
        }
        else if (e1 <= 0 && e2 >= 0 && e3 <= 0 || e1 >= 0 && e2 <= 0 && e3 >= 0)
        {
            r0 = pB2 + (pB1 - pB2) * e2 / (e2 - e1);
            r1 = pB2 + (pB3 - pB2) * e2 / (e2 - e3);
            s0 = B2 + (B1 - B2) * e2 / (e2 - e1);
            s1 = B2 + (B3 - B2) * e2 / (e2 - e3);
        }
        else
        {
            r0 = pB3 + (pB1 - pB3) * e3 / (e3 - e1);
            r1 = pB3 + (pB2 - pB3) * e3 / (e3 - e2);
            s0 = B3 + (B1 - B3) * e3 / (e3 - e1);
            s1 = B3 + (B2 - B3) * e3 / (e3 - e2);
        }

        // Sorting each interval ascending, and swapping its points with it, keeps every q and s
        // point tied to the position it came from for the overlap tests below.
        if (t0 > t1)
        {
            (t0, t1) = (t1, t0);
            (q0, q1) = (q1, q0);
        }

        if (r0 > r1)
        {
            (r0, r1) = (r1, r0);
            (s0, s1) = (s1, s0);
        }

        // The overlap is built from the innermost endpoints: when r0 is strictly inside A's
        // interval the segment starts at s0 and ends at q1 or s1, whichever comes first.
        if (r0 > t0 && r0 < t1)
        {
            if (r1 > t1)
                return new Tuple<bool, LineSegment2?>(true, new LineSegment2(s0, q1, SkiaSharp.SKColors.Red, null, 4f, false, false));
            return new Tuple<bool, LineSegment2?>(true, new LineSegment2(s0, s1, SkiaSharp.SKColors.Red, null, 4f, false, false));
        }

        // When r1 falls inside A's interval but r0 does not, the overlap runs from q0 up to s1.
        if (r1 > t0 && r1 < t1)
        {
            if (r0 > t0)
                return new Tuple<bool, LineSegment2?>(true, new LineSegment2(s0, s1, SkiaSharp.SKColors.Red, null, 4f, false, false));
            return new Tuple<bool, LineSegment2?>(true, new LineSegment2(q0, s1, SkiaSharp.SKColors.Red, null, 4f, false, false));
        }

        // Last case: B's interval contains A's, so A's crossing q0..q1 is the overlap. All
        // comparisons are strict, so intervals that meet only at an endpoint, or have identical
        // ends, fall through to null.
        if (r1 > t1 && r0 < t0)
            return new Tuple<bool, LineSegment2?>(true, new LineSegment2(q0, q1, SkiaSharp.SKColors.Red, null, 4f, false, false));
        return null;
    }

    /// <summary>
    /// Tests whether triangle P0P1P2 reaches the region around the axis through origin along
    /// direction, bounded by ±length/2 along the axis and by radius across it. The vertices move
    /// into a local frame whose Z runs along the axis, are sorted by Z, and each way the triangle
    /// can span the slab from -halfLength to halfLength checks the radial distance of the edge
    /// parts inside it.
    /// </summary>
    public static bool CheckTriangleAgainstBox(Vector33 origin, Vector33 direction, float radius, float length,
        Vector33 P0, Vector33 P1, Vector33 P2)
    {
        direction = direction.Normalized();
        var helper = Vector33.UnitZ;
        // Crossing the axis with a parallel helper would give a zero vector, so when the axis is
        // +Z or -Z the helper changes to X.
        if (direction == Vector33.UnitZ || direction == Vector33.UnitZ * -1f)
            helper = Vector33.UnitX;
        // m and n are unit vectors perpendicular to the axis and to each other, so X and Y of a
        // local vertex are its offset across the axis and Z its position along it.
        var m = Vector33.Cross(direction, helper).Normalized();
        var n = Vector33.Cross(m, direction).Normalized();
        var v0 = new Vector33(Vector33.Dot(m, P0 - origin), Vector33.Dot(n, P0 - origin), Vector33.Dot(direction, P0 - origin));
        var v1 = new Vector33(Vector33.Dot(m, P1 - origin), Vector33.Dot(n, P1 - origin), Vector33.Dot(direction, P1 - origin));
        var v2 = new Vector33(Vector33.Dot(m, P2 - origin), Vector33.Dot(n, P2 - origin), Vector33.Dot(direction, P2 - origin));
        // Sorting by Z makes v0 the lowest and v2 the highest vertex, so each segment below runs
        // from lower to higher Z, as ClipSegment expects of P1 and P2.
        var sorted = new List<Vector33> { v0, v1, v2 }.OrderBy(v => v.Z).ToList();
        v0 = sorted[0];
        v1 = sorted[1];
        v2 = sorted[2];
        var z0 = v0.Z;
        var z1 = v1.Z;
        var z2 = v2.Z;

        var halfLength = length / 2f;
        var r2 = radius * radius;
        var l1 = new LineSegment2(v0, v1, SkiaSharp.SKColors.Black, null, 1f, false, false); //线段01
        var l2 = new LineSegment2(v0, v2, SkiaSharp.SKColors.Black, null, 1f, false, false); //线段02
        var l3 = new LineSegment2(v1, v2, SkiaSharp.SKColors.Black, null, 1f, false, false); //线段12
        // A triangle wholly below or above the slab cannot reach the region.
        if (z2 < -halfLength) return false;
        if (z0 > halfLength) return false;

        // The whole triangle lies within the axis range, so the radial distance of each edge and
        // whether the axis passes through the triangle decide the result.
        if (z0 >= -halfLength && z2 <= halfLength)
        {
            // Edges are flattened to the XY plane and measured against the axis at the 2D origin;
            // the result of Geometry2.SquareOrIntersectSegment is compared with r2, so it acts as
            // a squared distance.
            if (Geometry2.SquareOrIntersectSegment(v0.ToVector2(), v1.ToVector2(), Vector2.Zero) <= r2)
                return true;
            if (Geometry2.SquareOrIntersectSegment(v1.ToVector2(), v2.ToVector2(), Vector2.Zero) <= r2)
                return true;
            if (Geometry2.SquareOrIntersectSegment(v0.ToVector2(), v2.ToVector2(), Vector2.Zero) <= r2)
                return true;
            // If no edge comes within the radius the triangle can still cover the axis; flattening
            // the vertices to Z = 0 and testing whether the origin lies inside catches that.
            if (ContainsProjectedPoint(new Vector33(v0.X, v0.Y, 0f), new Vector33(v1.X, v1.Y, 0f),
                    new Vector33(v2.X, v2.Y, 0f), new Vector33(0f, 0f, 0f)))
                return true;
            return false;
        }

        // From here the lowest vertex is below the slab; when the highest is above it too, only
        // the parts of the edges between -halfLength and halfLength are tested.
        if (z0 < -halfLength)
        {
            if (z2 > halfLength)
            {
                // With v1 at or above the top, the edges from v0 (l1 and l2) cross the slab; with
                // v1 at or below the bottom, the edges into v2 (l2 and l3) do.
                if (z1 >= halfLength)
                {
                    var s1 = ClipSegment(l1, -halfLength, halfLength);
                    if (Geometry2.SquareOrIntersectSegment(s1.P1.ToVector2(), s1.P2.ToVector2(), Vector2.Zero) <= r2)
                        return true;
                    var s2 = ClipSegment(l2, -halfLength, halfLength);
                    if (Geometry2.SquareOrIntersectSegment(s2.P1.ToVector2(), s2.P2.ToVector2(), Vector2.Zero) <= r2)
                        return true;
                    return false;
                }

                if (z1 <= -halfLength)
                {
                    var s1 = ClipSegment(l2, -halfLength, halfLength);
                    if (Geometry2.SquareOrIntersectSegment(s1.P1.ToVector2(), s1.P2.ToVector2(), Vector2.Zero) <= r2)
                        return true;
                    var s2 = ClipSegment(l3, -halfLength, halfLength);
                    if (Geometry2.SquareOrIntersectSegment(s2.P1.ToVector2(), s2.P2.ToVector2(), Vector2.Zero) <= r2)
                        return true;
                    return false;
                }

                // v1 lies inside the slab: l2 is clipped at both ends, l1 only from below and l3
                // only from above, since each has its other end inside.
                var s3 = ClipSegment(l2, -halfLength, halfLength);
                if (Geometry2.SquareOrIntersectSegment(s3.P1.ToVector2(), s3.P2.ToVector2(), Vector2.Zero) <= r2)
                    return true;
                var s4 = ClipSegment(l1, -halfLength, null);
                if (Geometry2.SquareOrIntersectSegment(s4.P1.ToVector2(), s4.P2.ToVector2(), Vector2.Zero) <= r2)
                    return true;
                var s5 = ClipSegment(l3, null, halfLength);
                if (Geometry2.SquareOrIntersectSegment(s5.P1.ToVector2(), s5.P2.ToVector2(), Vector2.Zero) <= r2)
                    return true;
                return false;
            }

            // The top of the triangle lies inside the slab and the bottom below it, so segments
            // are clipped only at -halfLength.
            if (z2 > -halfLength)
            {
                if (z1 <= -halfLength)
                {
                    var s1 = ClipSegment(l2, -halfLength, null);
                    if (Geometry2.SquareOrIntersectSegment(s1.P1.ToVector2(), s1.P2.ToVector2(), Vector2.Zero) <= r2)
                        return true;
                    var s2 = ClipSegment(l3, -halfLength, null);
                    if (Geometry2.SquareOrIntersectSegment(s2.P1.ToVector2(), s2.P2.ToVector2(), Vector2.Zero) <= r2)
                        return true;
                    return false;
                }

                var s3 = ClipSegment(l1, -halfLength, null);
                if (Geometry2.SquareOrIntersectSegment(s3.P1.ToVector2(), s3.P2.ToVector2(), Vector2.Zero) <= r2)
                    return true;
                var s4 = ClipSegment(l2, -halfLength, null);
                if (Geometry2.SquareOrIntersectSegment(s4.P1.ToVector2(), s4.P2.ToVector2(), Vector2.Zero) <= r2)
                    return true;
                // v1 and v2 are both inside the slab here, so l3 is tested unclipped.
                if (Geometry2.SquareOrIntersectSegment(v1.ToVector2(), v2.ToVector2(), Vector2.Zero) <= r2)
                    return true;
                return false;
            }

            return false;
        }

        // Lowest vertex inside the slab and highest above it, so segments are clipped only at
        // halfLength; with v1 at or above the top l1 and l2 are clipped, otherwise l2 and l3 are
        // clipped and l1 is tested whole.
        if (z0 < halfLength)
        {
            if (z1 >= halfLength)
            {
                var s1 = ClipSegment(l1, null, halfLength);
                if (Geometry2.SquareOrIntersectSegment(s1.P1.ToVector2(), s1.P2.ToVector2(), Vector2.Zero) <= r2)
                    return true;
                var s2 = ClipSegment(l2, null, halfLength);
                if (Geometry2.SquareOrIntersectSegment(s2.P1.ToVector2(), s2.P2.ToVector2(), Vector2.Zero) <= r2)
                    return true;
                return false;
            }

            var s3 = ClipSegment(l2, null, halfLength);
            if (Geometry2.SquareOrIntersectSegment(s3.P1.ToVector2(), s3.P2.ToVector2(), Vector2.Zero) <= r2)
                return true;
            var s4 = ClipSegment(l3, null, halfLength);
            if (Geometry2.SquareOrIntersectSegment(s4.P1.ToVector2(), s4.P2.ToVector2(), Vector2.Zero) <= r2)
                return true;
            if (Geometry2.SquareOrIntersectSegment(v0.ToVector2(), v1.ToVector2(), Vector2.Zero) <= r2)
                return true;
            return false;
        }

        return false;
    }

    /// <summary>
    /// Trims s to the Z range given by min and max, leaving an end alone when its bound is null. It
    /// expects s.P1 to have the lower Z: P1 moves up to min and P2 down to max along the unit
    /// direction v, where dividing by v.Z turns a change in Z into a distance along the segment.
    /// Example: P1=(0,0,-2), P2=(0,2,2), min=-1 gives a step of (0,1,1), so P1 becomes (0,1,-1).
    /// </summary>
    public static LineSegment2 ClipSegment(LineSegment2 s, float? min, float? max)
    {
        var v = (s.P2 - s.P1).Normalized();
        if (min.HasValue && min.Value > s.P1.Z)
        {
            var offlen = min.Value - s.P1.Z;
            s.P1 = s.P1 + v * (offlen / v.Z);
        }

        if (max.HasValue && max.Value < s.P2.Z)
        {
            var offlen = s.P2.Z - max.Value;
            s.P2 = s.P2 - v * (offlen / v.Z);
        }

        return s;
    }

    /// <summary>
    /// Tests an axis-aligned box, built from box.GetMinCorner and GetMaxCorner, against the same
    /// axis region as CheckTriangleAgainstBox. It returns true early when box.CanAcceptSource holds
    /// for the axis midpoint or either end, then moves the box into the axis frame and tests its
    /// surface triangle by triangle.
    /// </summary>
    public static bool BoxIntersectsBoundingBox(Vector33 origin, Vector33 direction, float radius, float length,
        BoxTriangleOverlap box)
    {
        // The ends and the Z coordinates below both use direction as given, so it needs unit
        // length for them to agree with length.
        var start = origin - direction * length / 2f;
        var end = origin + direction * length / 2f;
        if (box.CanAcceptSource(origin)) return true;
        if (box.CanAcceptSource(start)) return true;
        if (box.CanAcceptSource(end)) return true;

        // size holds min minus max, so adding one of its components steps from the max corner to
        // the min corner's value on that axis; corner 6 is the min corner itself.
        var size = box.GetMinCorner() - box.GetMaxCorner();
        var corners = new Vector33[8];
        corners[0] = box.GetMaxCorner();
        corners[1] = box.GetMaxCorner() + new Vector33(size.X, 0f, 0f);
        corners[2] = box.GetMaxCorner() + new Vector33(size.X, size.Y, 0f);
        corners[3] = box.GetMaxCorner() + new Vector33(0f, size.Y, 0f);
        corners[4] = box.GetMaxCorner() + new Vector33(0f, 0f, size.Z);
        corners[5] = box.GetMaxCorner() + new Vector33(size.X, 0f, size.Z);
        corners[6] = box.GetMinCorner();
        corners[7] = box.GetMaxCorner() + new Vector33(0f, size.Y, size.Z);

        // UnitZ is the helper unless it is parallel to direction, in which case UnitX is. The
        // cross order is the reverse of CheckTriangleAgainstBox's, which flips m, but only Z,
        // radial distance and containment of the origin are used afterward, and none of them
        // depend on that sign.
        var m = Vector33.Cross(Vector33.Cross(Vector33.UnitZ, direction).LengthSquared() == 0f ? Vector33.UnitX : Vector33.UnitZ,
            direction).Normalized();
        var n = Vector33.Cross(m, direction).Normalized();
        var minZ = float.MaxValue;
        var maxZ = float.MinValue;
        var halfLength = length / 2f;
        // Each corner is replaced by its coordinates in the axis frame while the Z range of the
        // box is gathered.
        for (var i = 0; i < 8; i++)
        {
            var corner = corners[i];
            corners[i] = new Vector33(Vector33.Dot(m, corner - origin), Vector33.Dot(n, corner - origin),
                Vector33.Dot(direction, corner - origin));
            if (corners[i].Z < minZ) minZ = corners[i].Z;
            if (corners[i].Z > maxZ) maxZ = corners[i].Z;
        }

        // A box wholly beyond either end of the axis is rejected without testing faces.
        if (minZ > halfLength) return false;
        if (maxZ < -halfLength) return false;

        // Twelve triangles, two per face, covering all six faces: for example {0,1,5} and {0,5,4}
        // form the face at max Y, and {4,5,6} and {4,6,7} the face at min Z.
        var faces = new int[,]
        {
            { 0, 1, 5 }, { 0, 5, 4 }, { 1, 6, 5 }, { 1, 2, 6 }, { 2, 7, 6 }, { 2, 3, 7 },
            { 3, 7, 4 }, { 3, 4, 0 }, { 4, 5, 6 }, { 4, 6, 7 }, { 0, 3, 2 }, { 0, 2, 1 }
        };
        for (var i = 0; i < 12; i++)
        {
            // The corners are already in the axis frame, so each face is tested against an axis
            // through the origin along UnitZ with the same radius and length.
            if (CheckTriangleAgainstBox(new Vector33(0f, 0f, 0f), Vector33.UnitZ, radius, length, corners[faces[i, 0]], corners[faces[i, 1]],
                    corners[faces[i, 2]]))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Same plane-interval intersection as GetTriangleIntersection, but L1 indexes Vertice0 and L2
    /// indexes Vertice1, so the triangles may come from different vertex arrays; there is no
    /// shared-index check, and every miss returns (false, null) instead of null.
    /// </summary>
    public static Tuple<bool, LineSegment2?> GetTrianglePairIntersection(Vector33[] Vertice0, Triangle3 L1,
        Vector33[] Vertice1, Triangle3 L2)
    {
        Vector33 A1 = Vertice0[L1.Vertices[0]],
            A2 = Vertice0[L1.Vertices[1]],
            A3 = Vertice0[L1.Vertices[2]],
            B1 = Vertice1[L2.Vertices[0]],
            B2 = Vertice1[L2.Vertices[1]],
            B3 = Vertice1[L2.Vertices[2]];

        var PlaneEqu2 = L2.GetNormal(Vertice1);
        var L1System = new SlicePlane(PlaneEqu2, B1);
        var d1 = L1System.ProjectParameter(A1);
        var d2 = L1System.ProjectParameter(A2);
        var d3 = L1System.ProjectParameter(A3);
        // Each early reject returns (false, null), so Item1 alone tells callers whether anything
        // was found.
        if (d1 * d2 > 0 && d1 * d3 > 0)
            return new Tuple<bool, LineSegment2?>(false, null);

        var PlaneEqu = L1.GetNormal(Vertice0);
        var L2System = new SlicePlane(PlaneEqu, A1);
        var e1 = L2System.ProjectParameter(B1);
        var e2 = L2System.ProjectParameter(B2);
        var e3 = L2System.ProjectParameter(B3);
        if (e1 * e2 > 0 && e1 * e3 > 0)
            return new Tuple<bool, LineSegment2?>(false, null);

        //共面
        if (d1 == 0 && d2 == 0 && d3 == 0)
        {
            if (ContainsProjectedPoint(A1, A2, A3, B1)
                || ContainsProjectedPoint(A1, A2, A3, B2)
                || ContainsProjectedPoint(A1, A2, A3, B3)
                || ContainsProjectedPoint(B1, B2, B3, A1)
                || ContainsProjectedPoint(B1, B2, B3, A2)
                || ContainsProjectedPoint(B1, B2, B3, A3))
                return new Tuple<bool, LineSegment2?>(true, null);
            return new Tuple<bool, LineSegment2?>(false, null);
        }

        var direction = Vector33.Cross(PlaneEqu, PlaneEqu2);
        var pA1 = Vector33.Dot(direction, A1);
        var pA2 = Vector33.Dot(direction, A2);
        var pA3 = Vector33.Dot(direction, A3);
        float t0, t1;
        Vector33 q0, q1;
        if (d1 >= 0 && d2 <= 0 && d3 <= 0 || d1 <= 0 && d2 >= 0 && d3 >= 0)
        {
            t0 = pA1 + (pA2 - pA1) * d1 / (d1 - d2);
            t1 = pA1 + (pA3 - pA1) * d1 / (d1 - d3);
            q0 = A1 + (A2 - A1) * d1 / (d1 - d2);
            q1 = A1 + (A3 - A1) * d1 / (d1 - d3);
        }
        else if (d1 <= 0 && d2 >= 0 && d3 <= 0 || d1 >= 0 && d2 <= 0 && d3 >= 0)
        {
            t0 = pA2 + (pA1 - pA2) * d2 / (d2 - d1);
            t1 = pA2 + (pA3 - pA2) * d2 / (d2 - d3);
            q0 = A2 + (A1 - A2) * d2 / (d2 - d1);
            q1 = A2 + (A3 - A2) * d2 / (d2 - d3);
        }
        else
        {
            t0 = pA3 + (pA1 - pA3) * d3 / (d3 - d1);
            t1 = pA3 + (pA2 - pA3) * d3 / (d3 - d2);
            q0 = A3 + (A1 - A3) * d3 / (d3 - d1);
            q1 = A3 + (A2 - A3) * d3 / (d3 - d2);
        }

        var pB1 = Vector33.Dot(direction, B1);
        var pB2 = Vector33.Dot(direction, B2);
        var pB3 = Vector33.Dot(direction, B3);
        float r0, r1;
        Vector33 s0, s1;
        if (e1 >= 0 && e2 <= 0 && e3 <= 0 || e1 <= 0 && e2 >= 0 && e3 >= 0)
        {
            r0 = pB1 + (pB2 - pB1) * e1 / (e1 - e2);
            r1 = pB1 + (pB3 - pB1) * e1 / (e1 - e3);
            s0 = B1 + (B2 - B1) * e1 / (e1 - e2);
            s1 = B1 + (B3 - B1) * e1 / (e1 - e3);
        }
        else if (e1 <= 0 && e2 >= 0 && e3 <= 0 || e1 >= 0 && e2 <= 0 && e3 >= 0)
        {
            r0 = pB2 + (pB1 - pB2) * e2 / (e2 - e1);
            r1 = pB2 + (pB3 - pB2) * e2 / (e2 - e3);
            s0 = B2 + (B1 - B2) * e2 / (e2 - e1);
            s1 = B2 + (B3 - B2) * e2 / (e2 - e3);
        }
        else
        {
            r0 = pB3 + (pB1 - pB3) * e3 / (e3 - e1);
            r1 = pB3 + (pB2 - pB3) * e3 / (e3 - e2);
            s0 = B3 + (B1 - B3) * e3 / (e3 - e1);
            s1 = B3 + (B2 - B3) * e3 / (e3 - e2);
        }

        if (t0 > t1)
        {
            (t0, t1) = (t1, t0);
            (q0, q1) = (q1, q0);
        }

        if (r0 > r1)
        {
            (r0, r1) = (r1, r0);
            (s0, s1) = (s1, s0);
        }

        // Same strict overlap rules as in GetTriangleIntersection: touching or identical intervals
        // end at (false, null).
        if (r0 > t0 && r0 < t1)
        {
            if (r1 > t1)
                return new Tuple<bool, LineSegment2?>(true, new LineSegment2(s0, q1, SkiaSharp.SKColors.Red, null, 4f, false, false));
            return new Tuple<bool, LineSegment2?>(true, new LineSegment2(s0, s1, SkiaSharp.SKColors.Red, null, 4f, false, false));
        }

        if (r1 > t0 && r1 < t1)
        {
            if (r0 > t0)
                return new Tuple<bool, LineSegment2?>(true, new LineSegment2(s0, s1, SkiaSharp.SKColors.Red, null, 4f, false, false));
            return new Tuple<bool, LineSegment2?>(true, new LineSegment2(q0, s1, SkiaSharp.SKColors.Red, null, 4f, false, false));
        }

        if (r1 > t1 && r0 < t0)
            return new Tuple<bool, LineSegment2?>(true, new LineSegment2(q0, q1, SkiaSharp.SKColors.Red, null, 4f, false, false));
        return new Tuple<bool, LineSegment2?>(false, null);
    }

    /// <summary>
    /// Returns start when P projects before the segment, end when it projects at or beyond the end,
    /// and otherwise the foot of the perpendicular, found by Pythagoras. Example: start (0,0,0),
    /// end (4,0,0), P (1,2,0): cross length 8 over segment length 4 gives distance 2, along =
    /// sqrt(5 - 4) = 1, result (1,0,0).
    /// </summary>
    public static Vector33 ClosestPointOnSegment(Vector33 P, Vector33 start, Vector33 end)
    {
        var segment = end - start;
        var toPoint = P - start;
        if (Vector33.Dot(segment, toPoint) < 0f)
            return start;
        // A zero-length segment passes the first test with a zero dot product and returns end
        // here.
        if (Vector33.Dot(P - end, segment) >= 0f)
            return end;
        var distance = Vector33.Cross(toPoint, segment).Length() / segment.Length();
        var along = MathHelper.Sqrt(toPoint.LengthSquared() - distance * distance);
        return start + segment.Normalized() * along;
    }

    /// <summary>
    /// Intersects ray with the triangle's plane and returns null for a negative parameter from
    /// plane.IntersectRay. A hit inside the triangle is returned as is; otherwise the nearest edge
    /// point to the hit comes back, so any hit at t ≥ 0 yields a point on the triangle or its
    /// boundary.
    /// </summary>
    public static Vector33? IntersectRayTriangle(Triangle2 triangle, Frame ray)
    {
        var plane = new SlicePlane(triangle.GetNormal(), triangle.GetVertex0());
        var t = plane.IntersectRay(ray);
        if (t < 0f)
            return null;
        var hit = ray.PointAt(t);
        if (ContainsProjectedPoint(new[] { triangle.GetVertex0(), triangle.GetVertex1(), triangle.GetVertex2() }, hit))
            return hit;
        return ClosestPointOnTriangleEdges(new[] { triangle.GetVertex0(), triangle.GetVertex1(), triangle.GetVertex2() },
            triangle.GetNormal(), hit);
    }
}
