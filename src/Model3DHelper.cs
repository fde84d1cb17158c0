using System.Collections.Generic;

/// <summary>
/// Geometry for the feet connector.
/// </summary>
internal static class Model3DHelper
{
    /// <summary>
    /// The shortest set of bars that joins all feet (a minimum spanning tree over their XY
    /// distances, built outwards from the first foot), each bar lying on the plate (Z = 0).
    /// </summary>
    public static List<Edge2> GetContour(List<Vector33> points)
    {
        var edges = new List<Edge2>();
        if (points.Count < 2)
        {
            return edges;
        }
        var inTree = new bool[points.Count];
        var nearest = new int[points.Count];
        var distance = new float[points.Count];
        inTree[0] = true;
        for (int i = 1; i < points.Count; i++)
        {
            distance[i] = (points[i].ToXY() - points[0].ToXY()).Length();
        }
        for (int added = 1; added < points.Count; added++)
        {
            int next = -1;
            for (int i = 0; i < points.Count; i++)
            {
                if (!inTree[i] && (next == -1 || distance[i] < distance[next]))
                {
                    next = i;
                }
            }
            inTree[next] = true;
            Vector33 from = points[nearest[next]];
            Vector33 to = points[next];
            edges.Add(new Edge2(new Vector33(from.X, from.Y, 0f), new Vector33(to.X, to.Y, 0f)));
            for (int i = 0; i < points.Count; i++)
            {
                float d = (points[i].ToXY() - to.ToXY()).Length();
                if (!inTree[i] && d < distance[i])
                {
                    distance[i] = d;
                    nearest[i] = next;
                }
            }
        }
        return edges;
    }
}
