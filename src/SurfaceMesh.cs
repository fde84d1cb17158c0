/*
 * Builds and analyses a triangle mesh whose faces index a shared vertex array. Loose triangle
 * corners are merged into shared vertices by WeldVertices. LinkNeighbours then records, for each
 * face side, the face across it, and along the way collects naked edges, non-manifold edges,
 * duplicate faces and crease quads. The later analysis methods read the Neighbors and Vertices
 * arrays, so those two steps must run first: component splitting and labelling, boundary-loop
 * tracing, orientation checks and the self-intersection search. JoinMeshes welds several meshes
 * into one, while ConcatenateMeshes lays their faces and vertices side by side with index offsets.
 * Results go to instance fields such as nakedEdges, planarHoles, invertedNormals and
 * intersectingFaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Skia = SkiaSharp;

[FlagAttribute2((byte)0)]
[FlagAttribute((byte)1)]
[ModelTypeAttribute(MiteZa.io.FTypes.FMesh)]
public partial class SurfaceMesh : Mesh2, IPropertyHost
{
    public SurfaceMesh(uint id, Skia.SKColor skcolor) : base(id, skcolor)
    {
    }

    /// <summary>
    /// For the project reader, which fills the mesh in Detach.
    /// </summary>
    private SurfaceMesh()
    {
    }

    /// <summary>
    /// lstTris.Count is read in the base call before the body runs, so a null list throws there.
    /// Workspace.NextId receives the triangle count.
    /// </summary>
    public SurfaceMesh(Skia.SKColor skcolor, List<Triangle2> lstTris)
        : base(Workspace.NextId(lstTris.Count), skcolor)
    {
        LoadFaces(lstTris);
    }

    public short PropertyCount => 0;

    /// <summary>
    /// Base state is written first unless SkipBaseState is set, then PropertyCount as the depth,
    /// and Detach must read back in exactly this order.
    /// </summary>
    public void Attach(ISettingSetter serLayout)
    {
        if (!SerializationHelper.SkipBaseState)
        {
            base.Attach(serLayout);
        }
        SerializationHelper.WriteDepth(serLayout, PropertyCount);
    }

    public void Detach(ISettingsReader deLayout)
    {
        if (!SerializationHelper.SkipBaseState)
        {
            base.Detach(deLayout);
        }
        SerializationHelper.ReadDepth(deLayout);
    }

    /// <summary>
    /// Replaces the faces with one Triangle3 per input triangle, then welds corners, links
    /// neighbours and refreshes the bounds. The progress values 30/30 and 60/40 are passed with
    /// bProgress false, so nothing is reported.
    /// </summary>
    public void LoadFaces(List<Triangle2> lstTris)
    {
        Vector33[] verts = new Vector33[lstTris.Count * 3];
        SetFaces(new Triangle3[lstTris.Count]);
        for (int i = 0; i < lstTris.Count; i++)
        {
            // UpdateNormal runs before GetStoredNormal so that each face gets the normal matching
            // its current corners.
            lstTris[i].UpdateNormal();
            GetFaces()[i].Normal = lstTris[i].GetStoredNormal();
            // The corners of triangle i go to verts[3i..3i+2], the layout WeldVertices expects;
            // for example, triangle 2 fills slots 6, 7 and 8.
            verts[i * 3] = lstTris[i].GetVertex0();
            verts[i * 3 + 1] = lstTris[i].GetVertex1();
            verts[i * 3 + 2] = lstTris[i].GetVertex2();
        }
        // The WeldComparer built with 5E-4 decides which corners count as one point when they are
        // merged.
        WeldVertices(verts, 30, 30, false, new WeldComparer(5E-4f));
        LinkNeighbours(60, 40, false);
        UpdateLocalBounds();
    }

    /// <summary>
    /// Maps the flat corner array (three per face, in face order) onto a de-duplicated vertex
    /// array. An unseen corner gets the next free index and a seen one reuses its index. For
    /// example, corners P,Q,R,Q,R,S give faces (0,1,2) and (1,2,3) and four vertices. verts must
    /// hold at least three points per entry of faceArray.
    /// </summary>
    public void WeldVertices(Vector33[] verts, int nProgressStart, int nProgressRange, bool bProgress, IEqualityComparer<Vector33> eq)
    {
        int progress = 0;
        Dictionary<Vector33, int> dictionary = new Dictionary<Vector33, int>();
        // With no comparer, the dictionary merges only corners that Vector33's default equality
        // treats as equal.
        if (eq != null)
        {
            dictionary = new Dictionary<Vector33, int>(eq);
        }
        // step is how many faces one progress unit covers, for example 3000 faces over 30 gives
        // 100. A zero nProgressRange throws here, because integer division by zero throws.
        int step = faceArray.Length / nProgressRange;
        progress = nProgressStart;
        InvalidateCaches();
        for (int i = 0; i < faceArray.Length; i++)
        {
            int vertexIndex = 0;
            for (int j = 0; j < 3; j++)
            {
                vertexIndex = 0;
                int source = i * 3 + j;
                if (!dictionary.TryGetValue(verts[source], out vertexIndex))
                {
                    // The new index equals dictionary.Count before the add, so indices run 0, 1,
                    // 2, ... in first-seen order, and Count - 1 after the add reads that index
                    // back.
                    dictionary.Add(verts[source], dictionary.Count);
                    vertexIndex = dictionary.Count - 1;
                }
                faceArray[i].Vertices[j] = vertexIndex;
            }
            // A report fires once the face index passes (units reported) × step; with step 100
            // this happens at faces 1, 101, 201 and so on.
            if (bProgress && (progress - nProgressStart) * step < i)
            {
                ProgressReporter.ReportPercent(progress++, ResourceStrings.CheckingTriangles() + StringTable.lkx(-1394820649) + i + StringTable.lkx(-1394826796) + GetFaces().Length);
            }
        }
        // Dictionary values are dense from 0 to Count-1, so each key is copied into its own slot
        // of the new vertex array.
        vertexArray = new Vector33[dictionary.Count];
        foreach (KeyValuePair<Vector33, int> item in dictionary)
        {
            vertexArray[item.Value].X = item.Key.X;
            vertexArray[item.Value].Y = item.Key.Y;
            vertexArray[item.Value].Z = item.Key.Z;
        }
        degenerateFaces = new List<int[]>();
        // Faces whose corners collapsed onto a repeated vertex after welding are removed. Their
        // vertex triples are kept in degenerateFaces.
        HashSet<int> degenerate = new HashSet<int>();
        for (int k = 0; k < faceArray.Length; k++)
        {
            if (faceArray[k].IsSideDuplicated())
            {
                degenerate.Add(k);
            }
        }
        if (degenerate.Count > 0)
        {
            // kept is sized exactly to the surviving count and is filled in the original face
            // order.
            Triangle3[] kept = new Triangle3[faceArray.Length - degenerate.Count];
            int keptCount = 0;
            for (int l = 0; l < faceArray.Length; l++)
            {
                if (!degenerate.Contains(l))
                {
                    kept[keptCount] = faceArray[l];
                    keptCount++;
                    continue;
                }
                // The removed face's three vertex indices are stored as they are, so they still
                // point into vertexArray; vertices used only by removed faces remain in
                // vertexArray.
                List<int> list = new List<int>();
                list.Add(faceArray[l].Vertices[0]);
                list.Add(faceArray[l].Vertices[1]);
                list.Add(faceArray[l].Vertices[2]);
                degenerateFaces.Add(list.ToArray());
            }
            // Bounds and caches are refreshed again because the face set has shrunk.
            faceArray = kept;
            InvalidateCaches();
            UpdateLocalBounds();
        }
    }

    /// <summary>
    /// Fills Neighbors for every face side by finding another face that holds both vertices of that
    /// side, using the per-vertex face lists from BuildVertexFaces. Side l runs from corner l to
    /// corner l+1, wrapping round, and C is the corner opposite. Each link is written on both
    /// faces, so a side already linked from the other face is skipped. The results feed
    /// nonManifoldEdges, nakedEdges, duplicateFaces and SetCreases.
    /// </summary>
    public void LinkNeighbours(int nProgressStart, int nProgressRange, bool bProgress)
    {
        BuildVertexFaces();
        // A zero range becomes 1 so that the division below cannot divide by zero.
        if (nProgressRange == 0)
        {
            nProgressRange = 1;
        }
        int step = faceArray.Length / nProgressRange;
        int progress = nProgressStart;
        int vertexA = 0;
        int vertexB = 0;
        int vertexC = 0;
        int neighbour = -1;
        // candidates holds up to 1000 faces that share one side; more than that would index past
        // its end.
        int[] candidates = new int[1000];
        int candidateCount = 0;
        nonManifoldEdges = new HashSet<EdgeKey>();
        nakedEdges = new HashSet<EdgeKey>();
        duplicateFaces = new List<int>();
        List<Quad2> list = new List<Quad2>();
        // Every side starts unlinked (-1), so the skip test below only sees links made in this
        // pass.
        for (int i = 0; i < faceArray.Length; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                faceArray[i].Neighbors[j] = -1;
            }
        }
        for (int k = 0; k < faceArray.Length; k++)
        {
            for (int l = 0; l < 3; l++)
            {
                if (faceArray[k].Neighbors[l] != -1)
                {
                    continue;
                }
                FaceIndices vertices = faceArray[k].Vertices;
                // Example: for vertices (4,7,9), side 1 gives A=7, B=9 and C=4.
                if (l == 0)
                {
                    vertexA = vertices.A;
                    vertexB = vertices.B;
                    vertexC = vertices.C;
                }
                else if (l == 1)
                {
                    vertexA = vertices.B;
                    vertexB = vertices.C;
                    vertexC = vertices.A;
                }
                else
                {
                    vertexA = vertices.C;
                    vertexB = vertices.A;
                    vertexC = vertices.B;
                }
                neighbour = -1;
                candidateCount = 0;
                // The nested loops pick out faces other than k that appear in both A's and B's
                // lists, which are the faces holding both ends of this side.
                foreach (int item in vertexFaces[vertexA])
                {
                    if (item == k)
                    {
                        continue;
                    }
                    foreach (int item2 in vertexFaces[vertexB])
                    {
                        if (item2 == k || item != item2)
                        {
                            continue;
                        }
                        // The first shared face is taken directly. A second one starts the
                        // candidate list with the first and marks the edge non-manifold, storing
                        // A→B only if neither direction is already recorded.
                        if (neighbour == -1)
                        {
                            neighbour = item;
                        }
                        else
                        {
                            if (candidateCount == 0)
                            {
                                // The array is zeroed each time a new candidate list starts for a
                                // side.
                                for (int m = 0; m < candidates.Length; m++)
                                {
                                    candidates[m] = 0;
                                }
                                candidates[0] = neighbour;
                                candidateCount++;
                            }
                            candidates[candidateCount] = item;
                            candidateCount++;
                            if (!nonManifoldEdges.Contains(new EdgeKey(vertexA, vertexB)) && !nonManifoldEdges.Contains(new EdgeKey(vertexB, vertexA)))
                            {
                                nonManifoldEdges.Add(new EdgeKey(vertexA, vertexB));
                            }
                        }
                        // Another face that also has the same third corner duplicates this face's
                        // vertices. Its index goes to duplicateFaces.
                        if (faceArray[item].GetOtherVertex(vertexA, vertexB) == vertexC)
                        {
                            duplicateFaces.Add(item);
                        }
                    }
                }
                // When an edge has several candidates, only those that run the edge from B to A,
                // against this face, pass HasEdgeFrom; the best normal score among them wins. If
                // none pass, slot 0 is kept.
                if (candidateCount > 0)
                {
                    neighbour = candidates[0];
                    float best = float.MinValue;
                    for (int n = 0; n < candidateCount; n++)
                    {
                        int candidate = candidates[n];
                        if (!faceArray[candidate].HasEdgeFrom(vertexA, vertexB))
                        {
                            continue;
                        }
                        // Scores are compared starting from float.MinValue, so the first passing
                        // candidate with a comparable score replaces slot 0.
                        float score = MathHelper.AngleBetween(faceArray[k].Normal, faceArray[candidate].Normal);
                        if (score > best)
                        {
                            best = score;
                            neighbour = candidate;
                        }
                    }
                }
                // A linked side writes the link both ways. If no face was found, the side is
                // naked, and checking both directions stores each naked edge only once.
                if (neighbour != -1)
                {
                    faceArray[k].Neighbors[l] = neighbour;
                    // The back link goes into the neighbour's slot for the same A–B edge, so that
                    // side is skipped when the neighbour's turn comes.
                    int edgeIndex = faceArray[neighbour].FindEdgeIndex(vertexA, vertexB);
                    faceArray[neighbour].Neighbors[edgeIndex] = k;
                    // Only linked sides whose two normals pass IsWithinAngleLimit become a Quad2
                    // for SetCreases.
                    if (!VectorMath.IsWithinAngleLimit(faceArray[k].Normal, faceArray[neighbour].Normal))
                    {
                        continue;
                    }
                    Quad2 item3 = new Quad2(vertexA, vertexB, k, neighbour);
                    list.Add(item3);
                }
                else if (!nakedEdges.Contains(new EdgeKey(vertexA, vertexB)) && !nakedEdges.Contains(new EdgeKey(vertexB, vertexA)))
                {
                    nakedEdges.Add(new EdgeKey(vertexA, vertexB));
                }
            }
            if (bProgress && (progress - nProgressStart) * step < k)
            {
                ProgressReporter.ReportPercent(progress++, ResourceStrings.CalculatingNormals() + StringTable.lkx(-1394820649) + k + StringTable.lkx(-1394826796) + faceArray.Length);
            }
        }
        // One face can be found as a duplicate from several sides, so the list is reduced to
        // distinct indices.
        if (duplicateFaces.Count > 0)
        {
            duplicateFaces = duplicateFaces.Distinct().ToList();
        }
        SetCreases(list.ToArray());
    }

    /// <summary>
    /// Splits the mesh into connected pieces by breadth-first walks over Neighbors, using state -2
    /// for unvisited faces and -1 for placed ones. Each piece becomes a new SurfaceMesh in world
    /// coordinates, built from normals through GetWorldNormal and corners through LocalToWorld,
    /// then welded and linked again. Two unlinked triangles give two one-face meshes, and an empty
    /// mesh gives an empty list.
    /// </summary>
    public List<SurfaceMesh> SplitIntoComponents()
    {
        int[] state = new int[GetTriangleCount()];
        for (int i = 0; i < GetTriangleCount(); i++)
        {
            state[i] = -2;
        }
        int visited = 0;
        int componentSize = 0;
        Queue<int> queue = new Queue<int>();
        List<int> faces = new List<int>();
        List<SurfaceMesh> components = new List<SurfaceMesh>();
        while (visited < GetTriangleCount())
        {
            SurfaceMesh mesh = new SurfaceMesh(0u, GetColor());
            // The first walk starts at face 0, and later walks start at the lowest-index face
            // still at -2.
            if (visited == 0)
            {
                queue.Enqueue(0);
            }
            else
            {
                for (int j = 0; j < GetTriangleCount(); j++)
                {
                    if (state[j] == -2)
                    {
                        queue.Clear();
                        queue.Enqueue(j);
                        break;
                    }
                }
            }
            while (queue.Count > 0)
            {
                int face = queue.Dequeue();
                for (int k = 0; k < 3; k++)
                {
                    if (GetFaces()[face].Neighbors[k] != -1)
                    {
                        int neighbour = GetFaces()[face].Neighbors[k];
                        // Faces are marked only when dequeued, so queue.Contains keeps a waiting
                        // face from being queued twice.
                        if (state[neighbour] == -2 && !queue.Contains(neighbour))
                        {
                            queue.Enqueue(neighbour);
                        }
                    }
                }
                faces.Add(face);
                state[face] = -1;
                visited++;
                componentSize++;
            }
            // componentSize equals faces.Count here, so the face array matches the faces gathered.
            mesh.SetFaces(new Triangle3[componentSize]);
            mesh.SetPickId(Workspace.NextId(componentSize));
            mesh.InvalidateCaches();
            for (int l = 0; l < faces.Count; l++)
            {
                mesh.GetFaces()[l].Normal = GetWorldNormal(GetFaces()[faces[l]].Normal);
            }
            Vector33[] points = new Vector33[faces.Count * 3];
            for (int m = 0; m < faces.Count; m++)
            {
                for (int n = 0; n < 3; n++)
                {
                    points[m * 3 + n] = LocalToWorld(GetVertices()[GetFaces()[faces[m]].Vertices[n]]);
                }
            }
            // Faces that shared a vertex in the source got identical world corners from it, so
            // welding with default equality joins them again.
            mesh.WeldVertices(points, 30, 30, false, null);
            mesh.LinkNeighbours(30, 30, false);
            mesh.UpdateLocalBounds();
            components.Add(mesh);
            // The counters are reset for the next piece.
            componentSize = 0;
            faces.Clear();
        }
        return components;
    }

    /// <summary>
    /// Labels each face with its connected component, numbered from 0 in order of each component's
    /// lowest face index, and returns the labels with the number of labels used. fpfnHasAttach is
    /// checked before each new component; when it returns true the walk stops and unreached faces
    /// keep -1. For example, faces 0 and 1 linked with face 2 alone give [0,0,1] and a count of 2.
    /// </summary>
    public Tuple<int[], int> LabelComponents(Func<bool> fpfnHasAttach)
    {
        int[] labels = new int[GetFaces().Length];
        Queue<int> queue = new Queue<int>();
        int label = 0;
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i] = -1;
        }
        for (int j = 0; j < labels.Length; j++)
        {
            if (labels[j] != -1)
            {
                continue;
            }
            if (fpfnHasAttach != null && fpfnHasAttach())
            {
                break;
            }
            queue.Clear();
            queue.Enqueue(j);
            while (queue.Count > 0)
            {
                int face = queue.Dequeue();
                // A face can be queued more than once, so the label check on dequeue skips
                // repeats.
                if (labels[face] != -1)
                {
                    continue;
                }
                labels[face] = label;
                for (int k = 0; k < 3; k++)
                {
                    int neighbour = GetFaces()[face].Neighbors[k];
                    if (neighbour >= 0 && labels[neighbour] == -1)
                    {
                        queue.Enqueue(neighbour);
                    }
                }
            }
            label++;
        }
        return new Tuple<int[], int>(labels, label);
    }

    /// <summary>
    /// Merges meshes by flattening every face to world-space corners and welding them, so
    /// coincident corners from different meshes share vertices and LinkNeighbours can link faces
    /// across the former boundaries. A missing colour becomes gray. Progress is reported from 30
    /// while welding and from 60 while linking.
    /// </summary>
    public static SurfaceMesh JoinMeshes(List<Mesh2> lstBfd, Skia.SKColor? skColor)
    {
        if (!skColor.HasValue)
        {
            skColor = Skia.SKColors.Gray;
        }
        int faceCount = lstBfd.Sum((Mesh2 m2) => m2.GetFaces().Length);
        SurfaceMesh mesh = new SurfaceMesh(Workspace.NextId(faceCount), skColor.Value);
        mesh.SetFaces(new Triangle3[faceCount]);
        mesh.InvalidateCaches();
        Vector33[] points = new Vector33[faceCount * 3];
        int face = 0;
        foreach (Mesh2 item in lstBfd)
        {
            for (int i = 0; i < item.GetFaces().Length; i++)
            {
                // Normals are taken in world space to match the world-space corners.
                mesh.GetFaces()[face].Normal = item.GetWorldNormal(i);
                for (int j = 0; j < 3; j++)
                {
                    int nIndex = j;
                    points[face * 3 + j] = item.LocalToWorld(item.GetLocalCorner(i, nIndex));
                }
                face++;
            }
        }
        mesh.WeldVertices(points, 30, 30, true, null);
        mesh.LinkNeighbours(60, 35, bProgress: true);
        mesh.UpdateLocalBounds();
        return mesh;
    }

    /// <summary>
    /// Places meshes side by side without welding. Each mesh's vertices are appended in world space
    /// and its face and neighbour indices are shifted by running offsets. For example, after a mesh
    /// with 4 vertices and 2 faces, the next mesh's vertex 1 becomes 5 and its neighbour 0 becomes
    /// face 2. Links never cross meshes, and normals are recomputed at the end.
    /// </summary>
    public static SurfaceMesh ConcatenateMeshes(List<Mesh2> lstBfd, Skia.SKColor? skColor)
    {
        if (!skColor.HasValue)
        {
            skColor = Skia.SKColors.Gray;
        }
        SurfaceMesh mesh = new SurfaceMesh(Workspace.NextId(lstBfd.Sum((Mesh2 m2) => m2.GetTriangleCount())), skColor.Value);
        mesh.SetVertices(new Vector33[lstBfd.Sum((Mesh2 m2) => m2.GetVertices().Length)]);
        mesh.SetFaces(new Triangle3[lstBfd.Sum((Mesh2 m2) => m2.GetFaces().Length)]);
        mesh.InvalidateCaches();
        int faceOffset = 0;
        int vertexOffset = 0;
        foreach (Mesh2 item in lstBfd)
        {
            for (int i = 0; i < item.GetFaces().Length; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    int nIndex = j;
                    mesh.GetFaces()[faceOffset + i].Vertices[j] = vertexOffset + item.GetFaces()[i].Vertices[nIndex];
                    // An open side (-1) stays -1, so it does not become a link to a real face.
                    mesh.GetFaces()[faceOffset + i].Neighbors[j] = item.GetFaces()[i].Neighbors[j] == -1 ? -1 : faceOffset + item.GetFaces()[i].Neighbors[j];
                }
            }
            // Vertices are converted to world space while copying, so the merged mesh has no
            // per-source transform.
            for (int k = 0; k < item.GetVertices().Length; k++)
            {
                mesh.GetVertices()[vertexOffset + k] = item.LocalToWorld(item.GetVertices()[k]);
            }
            vertexOffset += item.GetVertices().Length;
            faceOffset += item.GetFaces().Length;
        }
        mesh.RecomputeNormals(null);
        mesh.UpdateLocalBounds();
        return mesh;
    }

    /// <summary>
    /// Chains naked edges into closed loops and sorts loops of three or more edges into planar and
    /// non-planar holes. Both lists are reset first, so they stay empty when nakedEdges is null or
    /// holds fewer than two edges. LinkNeighbours must have run to fill nakedEdges.
    /// </summary>
    public void FindBoundaryLoops()
    {
        planarHoles = new List<List<EdgeKey>>();
        nonPlanarHoles = new List<List<EdgeKey>>();
        List<List<EdgeKey>> loops = new List<List<EdgeKey>>();
        if (nakedEdges == null)
        {
            return;
        }
        if (nakedEdges.Count < 2)
        {
            return;
        }
        List<EdgeKey> loop = new List<EdgeKey>();
        List<EdgeKey> remaining = nakedEdges.ToList();
        // Each pass follows edges touching the far end of the last one, turning them to match, and
        // keeps the chain only if it returns to the first edge's start. For example,
        // (1,2),(3,2),(3,1) becomes 1→2, 2→3, 3→1. A single leftover edge is never traced.
        while (remaining.Count > 1)
        {
            EdgeKey first = remaining[0];
            EdgeKey current = remaining[0];
            remaining.Remove(current);
            loop.Add(current);
            bool done = false;
            while (!done)
            {
                EdgeKey? next = (from m in remaining
                                 where m.First == current.Second || m.Second == current.Second
                                 select m).Cast<EdgeKey?>().FirstOrDefault();
                if (next.HasValue)
                {
                    EdgeKey value = next.Value;
                    remaining.Remove(value);
                    EdgeKey oriented = new EdgeKey(value.First, value.Second);
                    if (value.Second == current.Second)
                    {
                        oriented = new EdgeKey(value.Second, value.First);
                    }
                    loop.Add(oriented);
                    if (oriented.Second == first.First)
                    {
                        loops.Add(loop);
                        loop = new List<EdgeKey>();
                        done = true;
                    }
                    // current takes the turned edge, so the next match starts from its far end.
                    current = oriented;
                }
                else
                {
                    // A dead end drops the partial chain, and its edges have already been removed
                    // from remaining.
                    done = true;
                    loop = new List<EdgeKey>();
                }
            }
        }
        foreach (List<EdgeKey> item in loops)
        {
            bool planar = true;
            // Loops of fewer than three edges go into neither list.
            if (item.Count >= 3)
            {
                EdgeKey edge = item[0];
                Vector33 fromVect = edge.ComputeDifference(GetVertices());
                edge = item[1];
                // The reference normal comes from the first two edge vectors. An edge is treated
                // as out of plane when its dot product with that normal is above 0.01 either way.
                Vector33 normal = Vector33.Cross(fromVect, edge.ComputeDifference(GetVertices()));
                foreach (EdgeKey item2 in item)
                {
                    if (Math.Abs(Vector33.Dot(item2.ComputeDifference(GetVertices()), normal)) > 0.01f)
                    {
                        planar = false;
                        break;
                    }
                }
                EdgeKey start = item[0];
                Triangle3[] faces = GetFaces();
                // This scans the faces for the first one touching the start edge. The face holding
                // it in the same direction ends the scan and the loop is kept as it runs; one
                // holding it the other way turns every edge of the loop round.
                foreach (Triangle3 face in faces)
                {
                    if (face.ContainsVertexPair(start.First, start.Second))
                    {
                        break;
                    }
                    if (face.HasEdgeFrom(start.First, start.Second))
                    {
                        for (int e = 0; e < item.Count; e++)
                        {
                            EdgeKey item3 = item[e];
                            item3.Swap();
                            item[e] = item3;
                        }
                        break;
                    }
                }
                // The loop is stored with whatever direction the face scan left it in.
                if (planar)
                {
                    planarHoles.Add(item);
                }
                else
                {
                    nonPlanarHoles.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Adds to invertedNormals each face whose normal computed from its vertices lies more than 90°
    /// from its stored Normal. It then adds each neighbour whose winding disagrees: for side k of
    /// face j running from→to, the neighbour must hold "to" then "from" in cyclic order. For
    /// example, face (1,2,3) side 0 is 1→2, and neighbour (2,1,4) has "to" at index 0 and "from" at
    /// index 1, so it passes.
    /// </summary>
    public void MarkSharpEdges()
    {
        invertedNormals = new HashSet<int>();
        for (int i = 0; i < GetFaces().Length; i++)
        {
            // An angle above π/2 means the two normals point into opposite half-spaces.
            if (MathHelper.SafeAcos(Vector33.Dot(GetFaces()[i].GetNormal(GetVertices()), GetFaces()[i].Normal)) > Math.PI / 2)
            {
                invertedNormals.Add(i);
            }
        }
        int vertexFrom = 0;
        int vertexTo = 0;
        for (int j = 0; j < GetFaces().Length; j++)
        {
            for (int k = 0; k < 3; k++)
            {
                if (GetFaces()[j].Neighbors[k] != -1)
                {
                    int neighbour = GetFaces()[j].Neighbors[k];
                    vertexFrom = GetFaces()[j].Vertices[k];
                    // Side 2 wraps round to corner 0.
                    if (k == 2)
                    {
                        vertexTo = GetFaces()[j].Vertices[0];
                    }
                    else
                    {
                        vertexTo = GetFaces()[j].Vertices[k + 1];
                    }
                    int toIndex = -1;
                    int fromIndex = -1;
                    for (int l = 0; l < 3; l++)
                    {
                        if (GetFaces()[neighbour].Vertices[l] == vertexTo)
                        {
                            toIndex = l;
                        }
                        if (GetFaces()[neighbour].Vertices[l] == vertexFrom)
                        {
                            fromIndex = l;
                        }
                    }
                    if (toIndex != 0 || fromIndex != 1)
                    {
                        if (toIndex != 1 || fromIndex != 2)
                        {
                            if (toIndex != 2 || fromIndex != 0)
                            {
                                invertedNormals.Add(neighbour);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lists face pairs that GeometryQueries.GetTriangleIntersection reports as intersecting, plus
    /// any segment it returns. Under 1500 faces every pair is tested directly. Larger meshes use a
    /// 200×200×200 grid over the local bounds, test only faces sharing a bin, and run one parallel
    /// task per x slice.
    /// </summary>
    public void FindIntersectingPairs()
    {
        intersectingFaces = new List<IndexPair2>();
        intersectionSegments = new List<LineSegment2>();
        if (GetFaces().Length < 1500)
        {
            for (int i = 0; i < GetFaces().Length; i++)
            {
                // j starts at i and the i != j test skips the self pair, so each unordered pair is
                // tested once.
                for (int j = i; j < GetFaces().Length; j++)
                {
                    if (i != j)
                    {
                        Tuple<bool, LineSegment2?> tuple = GeometryQueries.GetTriangleIntersection(GetVertices(), GetFaces()[i], GetFaces()[j], i, j);
                        if (tuple != null && tuple.Item1)
                        {
                            intersectingFaces.Add(new IndexPair2(i, j));
                            if (tuple.Item2.HasValue)
                            {
                                intersectionSegments.Add(tuple.Item2.Value);
                            }
                        }
                    }
                }
            }
            return;
        }
        // Cell size is the bounds size over 200 on each axis; for example, a 10-unit-wide box
        // gives 0.05-unit cells on that axis.
        Vector33 size = GetLocalBounds().GetSize();
        int nGridSize = 200;
        float cellX = size.X / nGridSize;
        float cellY = size.Y / nGridSize;
        float cellZ = size.Z / nGridSize;
        Vector33 origin = GetLocalBounds().GetMin();
        // 8,000,000 bins are allocated, each with its own list.
        List<int>[,,] bins = new List<int>[nGridSize, nGridSize, nGridSize];
        for (int k = 0; k < nGridSize; k++)
        {
            for (int l = 0; l < nGridSize; l++)
            {
                for (int m = 0; m < nGridSize; m++)
                {
                    bins[k, l, m] = new List<int>();
                }
            }
        }
        int[,] span = new int[GetFaces().Length, 6];
        for (int n = 0; n < GetFaces().Length; n++)
        {
            for (int corner = 0; corner < 3; corner++)
            {
                Vector33 point = GetVertices()[GetFaces()[n].Vertices[corner]];
                // The bin index is the distance from the minimum corner divided by the cell size,
                // truncated and then clamped to 0..199; for example, x at 0.12 above the minimum
                // with 0.05 cells gives bin 2.
                int binX = (int)((point.X - origin.X) / cellX);
                int binY = (int)((point.Y - origin.Y) / cellY);
                int binZ = (int)((point.Z - origin.Z) / cellZ);
                if (binX >= nGridSize)
                {
                    binX = nGridSize - 1;
                }
                if (binX < 0)
                {
                    binX = 0;
                }
                if (binY >= nGridSize)
                {
                    binY = nGridSize - 1;
                }
                if (binY < 0)
                {
                    binY = 0;
                }
                if (binZ >= nGridSize)
                {
                    binZ = nGridSize - 1;
                }
                if (binZ < 0)
                {
                    binZ = 0;
                }
                // A face's span runs from the lowest to the highest bin of its corners.
                int[] cell = { binX, binY, binZ };
                for (int axis = 0; axis < 3; axis++)
                {
                    span[n, axis] = corner == 0 ? cell[axis] : Math.Min(span[n, axis], cell[axis]);
                    span[n, axis + 3] = corner == 0 ? cell[axis] : Math.Max(span[n, axis + 3], cell[axis]);
                }
            }
            // A face goes into every bin of its span, so two faces that cross share a bin even
            // when their corners fall in different cells.
            for (int x = span[n, 0]; x <= span[n, 3]; x++)
            {
                for (int y = span[n, 1]; y <= span[n, 4]; y++)
                {
                    for (int z = span[n, 2]; z <= span[n, 5]; z++)
                    {
                        bins[x, y, z].Add(n);
                    }
                }
            }
        }
        // Each x slice writes only to its own pair of lists, so parallel tasks never add to the
        // same list.
        List<IndexPair2>[] localPairs = new List<IndexPair2>[nGridSize];
        List<LineSegment2>[] localHits = new List<LineSegment2>[nGridSize];
        for (int s = 0; s < nGridSize; s++)
        {
            localHits[s] = new List<LineSegment2>();
            localPairs[s] = new List<IndexPair2>();
        }
        Parallel.For(0, nGridSize, delegate (int i)
        {
            for (int y = 0; y < nGridSize; y++)
            {
                for (int z = 0; z < nGridSize; z++)
                {
                    List<int> bin = bins[i, y, z];
                    for (int a = 0; a < bin.Count; a++)
                    {
                        for (int b = a; b < bin.Count; b++)
                        {
                            // A pair is tested only in the first bin that both spans share, so
                            // it is listed once.
                            int first = bin[a];
                            int second = bin[b];
                            if (a != b && Math.Max(span[first, 0], span[second, 0]) == i && Math.Max(span[first, 1], span[second, 1]) == y && Math.Max(span[first, 2], span[second, 2]) == z)
                            {
                                Tuple<bool, LineSegment2?> tuple2 = GeometryQueries.GetTriangleIntersection(GetVertices(), GetFaces()[first], GetFaces()[second], first, second);
                                if (tuple2 != null && tuple2.Item1)
                                {
                                    localPairs[i].Add(new IndexPair2(first, second));
                                    if (tuple2.Item2.HasValue)
                                    {
                                        localHits[i].Add(tuple2.Item2.Value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        });
        // Merging in slice order makes the output order the same from run to run.
        for (int t = 0; t < nGridSize; t++)
        {
            intersectingFaces.AddRange(localPairs[t]);
            intersectionSegments.AddRange(localHits[t]);
        }
    }
}
