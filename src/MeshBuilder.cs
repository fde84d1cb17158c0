/*
 * Turns closed 2D outlines or loose points into triangle lists using Triangle.NET's constrained,
 * quality-refined triangulation. TriangulatePaths flattens 3D paths to XY and hands them to
 * TriangulateContours. TriangulateContours and TriangulateRegion both feed every ring through
 * AddContour into one shared InputGeometry, where the ring's winding decides whether it bounds
 * area or marks a hole. Each resulting mesh triangle is copied into a Triangle2 with a constant Z,
 * and its winding is flipped when reserved is true. TriangulatePoints instead triangulates an
 * unconnected point set and returns TriangleEdge records.
 */
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using TriangleNet;
using TriangleNet.Geometry;

internal sealed class MeshBuilder
{
    /// <summary>
    /// Appends one closed ring to the shared input: its points, a segment between each consecutive
    /// pair plus a closing one, and, for a clockwise ring, a hole seed. Indices are offset by the
    /// points already present, so rings can be added one after another. The ring needs at least two
    /// points to form a closed loop.
    /// </summary>
    private static void AddContour(InputGeometry input, List<Vector2> contour)
    {
        var counterClockwise = true;
        // A contour for which IsCounterClockwise is false is treated as a hole.
        if (!Geometry2.IsCounterClockwise(contour))
        {
            counterClockwise = false;
        }

        // Example: if an earlier ring added 3 points and this one has 4, startIndex is 3. The loop
        // adds segments 3-4, 4-5 and 5-6, and the closing segment is 6-3.
        var startIndex = input.Points.Count();
        foreach (var v in contour)
        {
            input.AddPoint(v.X, v.Y);
        }

        for (var i = startIndex; i < startIndex + contour.Count - 1; i++)
        {
            input.AddSegment(i, i + 1);
        }
        // Connect last and first points
        input.AddSegment(startIndex + contour.Count - 1, startIndex);

        if (!counterClockwise)
        {
            // The cast selects LINQ's Reverse, which yields a reversed copy instead of reversing
            // the caller's list in place as List.Reverse would. The point computed from that
            // counterclockwise copy becomes the hole seed, and the triangulator removes the
            // triangles enclosed around it.
            var innerPoint = Geometry2.ComputeArrowTip(((IEnumerable<Vector2>)contour).Reverse().ToList());
            input.AddHole(innerPoint.X, innerPoint.Y);
        }
    }

    /// <summary>
    /// Each point's Z is dropped through Xy, so paths at different heights are triangulated as if
    /// they lay on one plane, and every output corner gets Z value instead. Lifting is off on this
    /// path, so no boundary flags are set.
    /// </summary>
    public static List<Triangle2> TriangulatePaths(List<List<Vector33>> list, float value, bool reserved)
    {
        var contours = new List<List<Vector2>>();
        foreach (var item in list)
        {
            var list3 = new List<Vector2>();
            foreach (var item2 in item)
            {
                list3.Add(item2.Xy());
            }
            Geometry2.IsCounterClockwise(list3);
            contours.Add(list3);
        }

        return TriangulateContours(contours, value, reserved, false);
    }

    public static List<Triangle2> TriangulateContours(List<List<Vector2>> list, float value,
        bool reserved, bool lifting)
    {
        var input = new InputGeometry();
        var surfaces = new List<Triangle2>();

        foreach (var ring in list)
        {
            AddContour(input, ring);
        }

        // Quality refinement with a near-zero minimum angle lets the mesher insert extra vertices
        // while barely constraining triangle shape. Any such vertex appears in the output like an
        // input point.
        var mesh = new Mesh();
        mesh.Behavior.Quality = true;
        mesh.Behavior.MinAngle = 0.01f;  // Minimum angle constraint for triangulation
        mesh.Triangulate(input);

        // Handle boundary edge detection when lifting
        var boundaryVertices = new HashSet<int>();
        // A neighbor index of -1 means no triangle lies across that edge. Neighbor Nk sits across
        // the edge opposite corner Pk, so an N0 of -1 marks edge P1-P2 as outline and puts both of
        // its ends in the set.
        if (lifting)
        {
            foreach (var triangle in mesh.Triangles)
            {
                if (triangle.N0 == -1) 
                { 
                    boundaryVertices.Add(triangle.P2);
                    boundaryVertices.Add(triangle.P1);
                }
                if (triangle.N1 == -1) 
                {
                    boundaryVertices.Add(triangle.P0);
                    boundaryVertices.Add(triangle.P2);
                }
                if (triangle.N2 == -1) 
                {
                    boundaryVertices.Add(triangle.P1);
                    boundaryVertices.Add(triangle.P0);
                }
            }
        }

        // Every mesh triangle becomes one Triangle2, in enumeration order, with all three corners
        // at height value.
        foreach (var triangle in mesh.Triangles)
        {
            var surface = new Triangle2();

            var p0 = new Vector33(
                (float)((Point)triangle.GetVertex(0)).X, 
                (float)((Point)triangle.GetVertex(0)).Y, 
                value
            );
            var p1 = new Vector33(
                (float)((Point)triangle.GetVertex(1)).X, 
                (float)((Point)triangle.GetVertex(1)).Y, 
                value
            );
            var p2 = new Vector33(
                (float)((Point)triangle.GetVertex(2)).X, 
                (float)((Point)triangle.GetVertex(2)).Y, 
                value
            );

            surface.SetVertex0(p0);
            surface.SetVertex1(p1);
            surface.SetVertex2(p2);

            // Set neighbor information
            surface.Neighbor01 = triangle.N2;
            // Edge 0-1 is opposite corner 2, so it takes N2. Likewise, edge 1-2 takes N0 and edge
            // 2-0 takes N1.
            surface.Neighbor12 = triangle.N0;
            surface.Neighbor20 = triangle.N1;

            // Handle boundary points when lifting
            if (lifting)
            {
                // A corner is flagged when it touches any boundary edge of the mesh, even if all
                // of this triangle's own edges are interior.
                if (boundaryVertices.Contains(triangle.P0)) surface.Vertex0OnBoundary = true;
                if (boundaryVertices.Contains(triangle.P1)) surface.Vertex1OnBoundary = true;
                if (boundaryVertices.Contains(triangle.P2)) surface.Vertex2OnBoundary = true;
            }

            // Reverse orientation if required
            if (reserved)
            {
                // Swapping corners 1 and 2 reverses the winding. Edge 1-2 keeps its neighbor, but
                // edge 0-1 now spans old edge 0-2 and edge 2-0 spans old edge 0-1, so those two
                // neighbor indices and the two boundary flags are swapped to stay aligned.
                surface.SetVertex2(p1);
                surface.SetVertex1(p2);

                var tempIndex = surface.Neighbor20;
                surface.Neighbor20 = surface.Neighbor01;
                surface.Neighbor01 = tempIndex;

                var tempBool = surface.Vertex1OnBoundary;
                surface.Vertex1OnBoundary = surface.Vertex2OnBoundary;
                surface.Vertex2OnBoundary = tempBool;
            }

            surfaces.Add(surface);
        }

        return surfaces;
    }

    /// <summary>
    /// Builds the band between an outer ring and an inner ring. Outer-ring corners get Z
    /// outerValue, and every other vertex, whether on the inner ring or added by refinement, gets
    /// value, so differing values give a sloped wall. Either caller list may be reversed in place
    /// by this call.
    /// </summary>
    public static List<Triangle2> TriangulateRegion(List<Vector2> outer, List<Vector2> inner, float outerValue,
        float value, bool reserved)
    {
        var input = new InputGeometry();
        var surfaces = new List<Triangle2>();

        // The outer ring is made to satisfy IsCounterClockwise and the inner one not to, so AddContour keeps the
        // outer area and cuts the inner one out as a hole.
        if (!Geometry2.IsCounterClockwise(outer))
        {
            outer.Reverse();
        }
        AddContour(input, outer);

        if (Geometry2.IsCounterClockwise(inner))
        {
            inner.Reverse();
        }
        AddContour(input, inner);

        var mesh = new Mesh();
        mesh.Behavior.Quality = true;
        mesh.Behavior.MinAngle = 0.01f;
        mesh.Triangulate(input);

        // Corners are matched by Vector2 equality. Input points still match after the mesh round
        // trip because a float widened to double and narrowed back is unchanged.
        var outerPoints = new HashSet<Vector2>();
        foreach (var point in outer)
        {
            outerPoints.Add(point);
        }

        foreach (var triangle in mesh.Triangles)
        {
            var surface = new Triangle2();

            surface.SetVertex0(new Vector33((float)((Point)triangle.GetVertex(0)).X, (float)((Point)triangle.GetVertex(0)).Y, value));
            var vertex = surface.GetVertex0();
            if (outerPoints.Contains(vertex.Xy()))
            {
                surface.SetVertex0(new Vector33(surface.GetVertex0().X, surface.GetVertex0().Y, outerValue));
            }

            surface.SetVertex1(new Vector33((float)((Point)triangle.GetVertex(1)).X, (float)((Point)triangle.GetVertex(1)).Y, value));
            vertex = surface.GetVertex1();
            if (outerPoints.Contains(vertex.Xy()))
            {
                surface.SetVertex1(new Vector33(surface.GetVertex1().X, surface.GetVertex1().Y, outerValue));
            }

            surface.SetVertex2(new Vector33((float)((Point)triangle.GetVertex(2)).X, (float)((Point)triangle.GetVertex(2)).Y, value));
            vertex = surface.GetVertex2();
            if (outerPoints.Contains(vertex.Xy()))
            {
                surface.SetVertex2(new Vector33(surface.GetVertex2().X, surface.GetVertex2().Y, outerValue));
            }

            // Only the corners are swapped here; these triangles carry no neighbor data.
            if (reserved)
            {
                var third = surface.GetVertex2();
                surface.SetVertex2(surface.GetVertex1());
                surface.SetVertex1(third);
            }

            surface.SetColor(SKColors.Gray);
            surfaces.Add(surface);
        }

        return surfaces;
    }

    /// <summary>
    /// Triangulates only the XY positions with no segments, so the result covers the points' convex
    /// hull and Z is discarded. The 10 degree minimum angle lets refinement add vertices.
    /// </summary>
    public static List<TriangleEdge> TriangulatePoints(List<Vector33> list)
    {
        var input = new InputGeometry();
        foreach (var item in list)
        {
            input.AddPoint(item.X, item.Y);
        }

        var mesh = new Mesh();
        mesh.Behavior.Quality = true;
        mesh.Behavior.MinAngle = 10.0;
        mesh.Triangulate(input);
        var list2 = new List<TriangleEdge>();
        var c = 0;
        foreach (var item2 in mesh.Triangles)
        {
            var t = new Vector2((float)((Point)item2.GetVertex(0)).X, (float)((Point)item2.GetVertex(0)).Y);
            var p = new Vector2((float)((Point)item2.GetVertex(1)).X, (float)((Point)item2.GetVertex(1)).Y);
            var p2 = new Vector2((float)((Point)item2.GetVertex(2)).X, (float)((Point)item2.GetVertex(2)).Y);
            // Neighbors are passed in edge order 0-1, 1-2, 2-0, as in TriangulateContours, and c
            // records the triangle's position in the enumeration.
            list2.Add(new TriangleEdge(t, p, p2, item2.N2, item2.N0, item2.N1, c));
            c++;
        }

        return list2;
    }
}
