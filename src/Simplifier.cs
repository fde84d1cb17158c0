using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Reduces a mesh's triangle count by edge collapses ranked by their quadric error (Quadric): each
/// vertex sums the planes of its faces, and an edge is collapsed onto the point where the summed
/// error is lowest. Collapses that would flip a face are skipped; with keepBorders, vertices on an
/// open edge never move.
/// </summary>
internal static class Simplifier
{
    /// <summary>
    /// Removes about percent of the triangles (10 to 99, as the import settings give it) and
    /// returns the same mesh, its vertices, faces and normals rebuilt.
    /// </summary>
    public static Mesh2 Reduce(Mesh2 mesh, int percent, bool keepBorders)
    {
        Vector34[] points = mesh.GetVertices().Select(p => new Vector34(p.X, p.Y, p.Z)).ToArray();
        List<int[]> faces = mesh.GetFaces().Select(t => new int[] { t.Vertices[0], t.Vertices[1], t.Vertices[2] }).ToList();
        int target = (int)(faces.Count * (100 - Math.Max(0, Math.Min(100, percent))) / 100L);
        bool[] deadFace = new bool[faces.Count];
        List<int>[] facesOf = Enumerable.Range(0, points.Length).Select(i => new List<int>()).ToArray();
        Quadric[] quadrics = new Quadric[points.Length];
        for (int f = 0; f < faces.Count; f++)
        {
            Vector34 normal = FaceNormal(points, faces[f]);
            Quadric plane = new Quadric(ref normal, ref points[faces[f][0]]);
            foreach (int v in faces[f])
            {
                facesOf[v].Add(f);
                quadrics[v].AddScaled(1d, ref plane);
            }
        }
        bool[] locked = new bool[points.Length];
        if (keepBorders)
        {
            foreach (KeyValuePair<(int, int), int> edge in CountEdges(faces, deadFace).Where(e => e.Value == 1))
            {
                locked[edge.Key.Item1] = locked[edge.Key.Item2] = true;
            }
        }
        int alive = faces.Count;
        bool progress = true;
        // Each pass ranks every edge once and collapses the cheapest ones whose vertices no earlier
        // collapse of the pass has touched.
        while (alive > target && progress)
        {
            progress = false;
            bool[] touched = new bool[points.Length];
            List<(double cost, int a, int b, Vector34 at)> edges = new List<(double, int, int, Vector34)>();
            foreach ((int a, int b) in CountEdges(faces, deadFace).Keys)
            {
                if (locked[a] || locked[b])
                {
                    continue;
                }
                Quadric sum = new Quadric(ref quadrics[a], ref quadrics[b]);
                Vector34 at = new Vector34((points[a].X + points[b].X) / 2d, (points[a].Y + points[b].Y) / 2d, (points[a].Z + points[b].Z) / 2d);
                sum.TryFindMinimum(ref at);
                edges.Add((sum.Evaluate(ref at), a, b, at));
            }
            foreach ((double cost, int a, int b, Vector34 at) in edges.OrderBy(e => e.cost))
            {
                if (alive <= target)
                {
                    break;
                }
                if (touched[a] || touched[b] || Flips(points, faces, deadFace, facesOf[a], a, b, at) || Flips(points, faces, deadFace, facesOf[b], b, a, at))
                {
                    continue;
                }
                foreach (int f in facesOf[b])
                {
                    if (deadFace[f])
                    {
                        continue;
                    }
                    if (faces[f].Contains(a))
                    {
                        deadFace[f] = true;
                        alive--;
                        continue;
                    }
                    faces[f][Array.IndexOf(faces[f], b)] = a;
                    facesOf[a].Add(f);
                }
                facesOf[b].Clear();
                points[a] = at;
                quadrics[a] = new Quadric(ref quadrics[a], ref quadrics[b]);
                foreach (int f in facesOf[a].Where(f => !deadFace[f]))
                {
                    foreach (int v in faces[f])
                    {
                        touched[v] = true;
                    }
                }
                progress = true;
            }
        }
        // Only vertices that a face still uses are kept, renumbered in their old order.
        int[] newIndex = Enumerable.Repeat(-1, points.Length).ToArray();
        List<Vector33> vertices = new List<Vector33>();
        List<Triangle3> triangles = new List<Triangle3>();
        for (int f = 0; f < faces.Count; f++)
        {
            if (deadFace[f])
            {
                continue;
            }
            foreach (int v in faces[f].Where(v => newIndex[v] < 0))
            {
                newIndex[v] = vertices.Count;
                vertices.Add(new Vector33((float)points[v].X, (float)points[v].Y, (float)points[v].Z));
            }
            Triangle3 triangle = Triangle3.Default;
            triangle.Vertices = new FaceIndices(newIndex[faces[f][0]], newIndex[faces[f][1]], newIndex[faces[f][2]]);
            triangles.Add(triangle);
        }
        mesh.SetFaces(triangles.ToArray());
        mesh.RecomputeNormals(vertices.ToArray());
        if (mesh is SurfaceMesh surface)
        {
            surface.LinkNeighbours(0, 0, false);
        }
        mesh.UpdateLocalBounds();
        return mesh;
    }

    private static Vector34 FaceNormal(Vector34[] points, int[] face)
    {
        Vector34 normal = Vector34.Cross(points[face[1]] - points[face[0]], points[face[2]] - points[face[0]]);
        return normal.Length() > 0d ? normal.Normalized() : normal;
    }

    /// <summary>
    /// Each undirected edge of the living faces with the number of faces that use it.
    /// </summary>
    private static Dictionary<(int, int), int> CountEdges(List<int[]> faces, bool[] deadFace)
    {
        Dictionary<(int, int), int> edges = new Dictionary<(int, int), int>();
        for (int f = 0; f < faces.Count; f++)
        {
            if (deadFace[f])
            {
                continue;
            }
            for (int i = 0; i < 3; i++)
            {
                int a = faces[f][i];
                int b = faces[f][(i + 1) % 3];
                (int, int) key = a < b ? (a, b) : (b, a);
                edges.TryGetValue(key, out int count);
                edges[key] = count + 1;
            }
        }
        return edges;
    }

    /// <summary>
    /// True when moving vertex moving to at turns one of its faces (those not shared with other)
    /// over.
    /// </summary>
    private static bool Flips(Vector34[] points, List<int[]> faces, bool[] deadFace, List<int> around, int moving, int other, Vector34 at)
    {
        foreach (int f in around)
        {
            if (deadFace[f] || faces[f].Contains(other))
            {
                continue;
            }
            Vector34[] moved = faces[f].Select(v => v == moving ? at : points[v]).ToArray();
            Vector34 after = Vector34.Cross(moved[1] - moved[0], moved[2] - moved[0]);
            if (Vector34.Dot(FaceNormal(points, faces[f]), after) <= 0d)
            {
                return true;
            }
        }
        return false;
    }
}
