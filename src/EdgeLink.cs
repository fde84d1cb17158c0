using System.Collections.Generic;

/// <summary>
/// One mesh edge of a crease chain: its two vertex indices, their positions, the faces on its left
/// and right (-1 where there is none) and the edge normal (the mean of those faces' normals).
/// </summary>
public struct EdgeLink
{
    public int StartVertex;

    public int EndVertex;

    public Vector33 Start;

    public Vector33 End;

    public Vector33 Normal;

    public Vector33 Anchor;

    public int LeftFace;

    public int RightFace;

    public EdgeLink(int startVertex, int endVertex, Vector33 start, Vector33 end, Vector33 normal, Vector33 anchor, int leftFace, int rightFace)
    {
        StartVertex = startVertex;
        EndVertex = endVertex;
        Start = start;
        End = end;
        Normal = normal;
        Anchor = anchor;
        LeftFace = leftFace;
        RightFace = rightFace;
    }

    /// <summary>
    /// Runs the edge the other way: the ends swap, and so do the faces on either side.
    /// </summary>
    public void Reverse()
    {
        int vertex = StartVertex;
        StartVertex = EndVertex;
        EndVertex = vertex;
        Vector33 point = Start;
        Start = End;
        End = point;
        int face = LeftFace;
        LeftFace = RightFace;
        RightFace = face;
    }

    /// <summary>
    /// Takes the end positions and the normal from the mesh as it is now, and returns the edge.
    /// </summary>
    public EdgeLink Refresh(Mesh2 mesh)
    {
        Start = mesh.GetVertex(StartVertex);
        End = mesh.GetVertex(EndVertex);
        Vector33 normal = Vector33.Empty2;
        if (LeftFace != -1)
        {
            normal += mesh.GetFaceNormal(LeftFace);
        }
        if (RightFace != -1)
        {
            normal += mesh.GetFaceNormal(RightFace);
        }
        if (normal.Length() > 0f)
        {
            Normal = normal.Normalized();
        }
        return this;
    }
}

/// <summary>
/// Stores crease chains in a project: the chain count, then per chain its edge count and each
/// edge's fields in declaration order.
/// </summary>
public static class EdgeLinkSerialization
{
    public static void WriteEdgeLists(this ISettingSetter setter, List<List<EdgeLink>> chains)
    {
        setter.Write(chains.Count);
        foreach (List<EdgeLink> chain in chains)
        {
            setter.Write(chain.Count);
            foreach (EdgeLink edge in chain)
            {
                setter.Write(edge.StartVertex);
                setter.Write(edge.EndVertex);
                setter.Write(edge.Start);
                setter.Write(edge.End);
                setter.Write(edge.Normal);
                setter.Write(edge.Anchor);
                setter.Write(edge.LeftFace);
                setter.Write(edge.RightFace);
            }
        }
    }

    public static List<List<EdgeLink>> ReadEdgeLists(this ISettingsReader reader)
    {
        var chains = new List<List<EdgeLink>>();
        for (int count = reader.ReadInt(); count > 0; count--)
        {
            var chain = new List<EdgeLink>();
            for (int edges = reader.ReadInt(); edges > 0; edges--)
            {
                chain.Add(new EdgeLink(reader.ReadInt(), reader.ReadInt(), reader.ReadVector3(), reader.ReadVector3(), reader.ReadVector3(), reader.ReadVector3(), reader.ReadInt(), reader.ReadInt()));
            }
            chains.Add(chain);
        }
        return chains;
    }
}
