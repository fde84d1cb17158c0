using System.Collections.Generic;
using System.Linq;

/// <summary>
/// What the support generator asks of a mesh: its crease edges as grid keys, its lowest vertices,
/// vertex normals, and regions of downward faces bounded by creases.
/// </summary>
public partial class Mesh2
{
    /// <summary>
    /// A region of faces grown by GrowFaceRegion.
    /// </summary>
    public sealed class FaceRegion
    {
        private readonly Mesh2 mesh;
        private readonly List<int> faces;

        public FaceRegion(Mesh2 mesh, List<int> faces)
        {
            this.mesh = mesh;
            this.faces = faces;
        }

        public List<int> GetRegionFaces() => faces;

        /// <summary>
        /// The region's border: each face edge whose neighbour lies outside the region, as a key
        /// from one vertex (Column) to the next (Row).
        /// </summary>
        public IEnumerable<GridKey> GetBorderKeys()
        {
            HashSet<int> inside = new HashSet<int>(faces);
            foreach (int face in faces)
            {
                for (int k = 0; k < 3; k++)
                {
                    if (!inside.Contains(mesh.faceArray[face].Neighbors[k]))
                    {
                        yield return new GridKey(mesh.faceArray[face].Vertices[k], mesh.faceArray[face].Vertices[(k + 1) % 3]);
                    }
                }
            }
        }
    }

    private void EnsureVertexFaces()
    {
        if (vertexFaces.Length != vertexArray.Length)
        {
            BuildVertexFaces();
        }
    }

    /// <summary>
    /// The crease edges found by LinkNeighbours, one grid key each (Column and Row are the two
    /// vertices, position and extent their world points, Level and Index the faces left and right,
    /// as EdgeLink takes them), all shown. Only a crease with a face turned down takes part: one
    /// whose faces both face sideways or up (a top edge) needs no support.
    /// </summary>
    public GridKey[] GetCreaseKeys()
    {
        return GetCreases().Select(q =>
        {
            GridKey key = new GridKey(q.First, q.Second);
            key.IsVisible = true;
            key.IsSelected = GetFaceNormal(q.Third).Z < 0f || GetFaceNormal(q.Fourth).Z < 0f;
            key.SetPosition(LocalToWorld(vertexArray[q.First]));
            key.SetExtent(LocalToWorld(vertexArray[q.Second]));
            key.Level = q.Third;
            key.Index = q.Fourth;
            return key;
        }).ToArray();
    }

    /// <summary>
    /// The vertices no neighbour lies below (given positions), which need a support of their own.
    /// </summary>
    public List<int> FindLowestVertices(Vector33[] positions)
    {
        EnsureVertexFaces();
        List<int> result = new List<int>();
        for (int i = 0; i < positions.Length && i < vertexFaces.Length; i++)
        {
            if (vertexFaces[i].Count > 0 && vertexFaces[i].All(face => Enumerable.Range(0, 3).All(c => positions[faceArray[face].Vertices[c]].Z >= positions[i].Z)))
            {
                result.Add(i);
            }
        }
        return result;
    }

    public List<int> FindLowestVertices(Vector33[] vertices, Vector33[] normals) => FindLowestVertices(vertices);

    /// <summary>
    /// The normal at a vertex in world coordinates: the mean of its faces' normals.
    /// </summary>
    public Vector33 GetVertexNormal(int vertex)
    {
        EnsureVertexFaces();
        Vector33 sum = Vector33.Zero;
        foreach (int face in vertexFaces[vertex])
        {
            sum += GetFaceNormal(face);
        }
        return sum.Length() > 0f ? sum.Normalized() : sum;
    }

    /// <summary>
    /// The faces reached from seed across shared edges that are not creases in keys, through faces
    /// that point down.
    /// </summary>
    public FaceRegion GrowFaceRegion(int seed, HashSet<EdgeKey> keys)
    {
        List<int> region = new List<int> { seed };
        HashSet<int> seen = new HashSet<int> { seed };
        for (int i = 0; i < region.Count; i++)
        {
            int face = region[i];
            for (int k = 0; k < 3; k++)
            {
                int neighbour = faceArray[face].Neighbors[k];
                if (neighbour < 0 || neighbour >= faceArray.Length || seen.Contains(neighbour) || GetFaceNormal(neighbour).Z >= 0f)
                {
                    continue;
                }
                int a = faceArray[face].Vertices[k];
                int b = faceArray[face].Vertices[(k + 1) % 3];
                if (keys != null && (keys.Contains(new EdgeKey(a, b)) || keys.Contains(new EdgeKey(b, a))))
                {
                    continue;
                }
                seen.Add(neighbour);
                region.Add(neighbour);
            }
        }
        return new FaceRegion(this, region);
    }

    /// <summary>
    /// The world box around the given faces.
    /// </summary>
    public BoundingBox2 GetFacesBounds(List<int> faces)
    {
        return new BoundingBox2(faces.SelectMany(GetTriangle).ToList());
    }

    /// <summary>
    /// The vertices in world coordinates, where a part can stand on supports.
    /// </summary>
    public Vector33[] GetStandNodes() => vertexArray.Select(LocalToWorld).ToArray();

    /// <summary>
    /// Each face normal's X and Y in world coordinates.
    /// </summary>
    public Vector2[] GetFaceNormals2D()
    {
        Vector2[] result = new Vector2[faceArray.Length];
        for (int i = 0; i < faceArray.Length; i++)
        {
            Vector33 n = GetFaceNormal(i);
            result[i] = new Vector2(n.X, n.Y);
        }
        return result;
    }

    /// <summary>
    /// After the faces were built: normals and box from the vertices.
    /// </summary>
    public void RebuildNormalsAndBounds()
    {
        RecomputeNormals(null);
        UpdateLocalBounds();
    }

    public void SetTexture(Vector33[] points) => RecomputeNormals(points);
    public ref GumballOptions Volume => ref supportOptions;

    /// <summary>
    /// Overhangs found on the mesh and vertices or overhangs added by hand; null until detected.
    /// </summary>
    public List<int> detectOverhangs;
    public List<int> extraVertices = new List<int>();
    public List<int> manualOverhang = new List<int>();

    public void Dispose() => ReleaseResources();
    public void Release() => ReleaseResources();

    /// <summary>
    /// The shell of each face: faces joined by shared edges share a number, counted in the order
    /// of their first face.
    /// </summary>
    public int[] GetShells()
    {
        int[] shells = Enumerable.Repeat(-1, faceArray.Length).ToArray();
        int count = 0;
        for (int seed = 0; seed < shells.Length; seed++)
        {
            if (shells[seed] != -1)
            {
                continue;
            }
            Stack<int> open = new Stack<int>();
            open.Push(seed);
            shells[seed] = count;
            while (open.Count > 0)
            {
                int face = open.Pop();
                for (int k = 0; k < 3; k++)
                {
                    int neighbour = faceArray[face].Neighbors[k];
                    if (neighbour >= 0 && neighbour < shells.Length && shells[neighbour] == -1)
                    {
                        shells[neighbour] = count;
                        open.Push(neighbour);
                    }
                }
            }
            count++;
        }
        return shells;
    }

    /// <summary>
    /// The mean normal of a shell's faces in local coordinates.
    /// </summary>
    public Vector33 DirectionOf(int shell)
    {
        int[] shells = GetShells();
        Vector33 sum = Vector33.Zero;
        for (int face = 0; face < shells.Length; face++)
        {
            if (shells[face] == shell)
            {
                sum += faceArray[face].Normal;
            }
        }
        return sum.Length() > 0f ? sum.Normalized() : sum;
    }

    public Vector33 ToLocal(Vector33 world) => WorldToLocal(world);
    public void Translate(Vector33 offset) => MoveBy(offset);

    /// <summary>
    /// Where a world ray first meets the mesh; null when it misses.
    /// </summary>
    public Vector33? Intersect(Frame ray)
    {
        HitTestContext? hit = CastRay(ray);
        return hit.HasValue ? hit.Value.GetHitPoint() : (Vector33?)null;
    }

    /// <summary>
    /// All vertices in world coordinates.
    /// </summary>
    public Vector33[] GetWorldVertices() => vertexArray.Select(LocalToWorld).ToArray();
}

/// <summary>
/// Places an edge-loop step on a mesh: its ends are the mesh's vertices Column and Row, its normal
/// the mean of theirs, all in world coordinates.
/// </summary>
internal static class ContourPlacement
{
    public static void PlaceOn(this ContourPoint point, Mesh2 mesh)
    {
        point.Start = mesh.LocalToWorld(mesh.GetVertices()[point.Column]);
        point.End = mesh.LocalToWorld(mesh.GetVertices()[point.Row]);
        Vector33 normal = mesh.GetVertexNormal(point.Column) + mesh.GetVertexNormal(point.Row);
        point.Normal = normal.Length() > 0f ? normal.Normalized() : normal;
    }
}
