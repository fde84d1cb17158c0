using System.Collections.Generic;

/// <summary>
/// The cell hierarchy of an octree's root: one node per cell of a level, holding the triangles
/// that the octree put in that cell, with its eight sub-cells one level deeper. The octree fills it
/// once (Build) and draws it for debugging (Draw).
/// </summary>
internal sealed class SpatialIndex
{
    private readonly int level;
    private readonly Vector33 min;
    private readonly Vector33 max;
    private readonly OctreeNode owner;
    private List<int> triangles = new List<int>();
    private readonly List<SpatialIndex> children = new List<SpatialIndex>();

    public SpatialIndex(int level, Vector33 min, Vector33 max, OctreeNode owner)
    {
        this.level = level;
        this.min = min;
        this.max = max;
        this.owner = owner;
    }

    public List<int> GetTriangles() => triangles;
    public List<SpatialIndex> GetChildren() => children;

    /// <summary>
    /// Takes the triangles of this node's cell from the per-level cell lists, then builds the
    /// sub-cells that hold triangles themselves or further down. Returns whether this node or one
    /// below it holds any.
    /// </summary>
    public bool Build(List<int>[][] cells, OctreeNode octree)
    {
        Vector33 center = (min + max) / 2f;
        List<int> own = cells[level][octree.ComputeCellIndex(center, level)];
        triangles = own ?? new List<int>();
        if (level + 1 < cells.Length)
        {
            for (int i = 0; i < 8; i++)
            {
                Vector33 childMin = new Vector33((i & 1) == 0 ? min.X : center.X, (i & 2) == 0 ? min.Y : center.Y, (i & 4) == 0 ? min.Z : center.Z);
                Vector33 childMax = new Vector33((i & 1) == 0 ? center.X : max.X, (i & 2) == 0 ? center.Y : max.Y, (i & 4) == 0 ? center.Z : max.Z);
                SpatialIndex child = new SpatialIndex(level + 1, childMin, childMax, octree);
                if (child.Build(cells, octree))
                {
                    children.Add(child);
                }
            }
        }
        return triangles.Count > 0 || children.Count > 0;
    }

    /// <summary>
    /// Draws the edges of every cell that holds triangles.
    /// </summary>
    public void Draw()
    {
        if (triangles.Count > 0)
        {
            Vector33[] c = new Vector33[8];
            for (int i = 0; i < 8; i++)
            {
                c[i] = new Vector33((i & 1) == 0 ? min.X : max.X, (i & 2) == 0 ? min.Y : max.Y, (i & 4) == 0 ? min.Z : max.Z);
            }
            for (int i = 0; i < 8; i++)
            {
                for (int bit = 1; bit < 8; bit <<= 1)
                {
                    if ((i & bit) == 0)
                    {
                        DrawHub.AddLine(c[i], c[i | bit]);
                    }
                }
            }
        }
        foreach (SpatialIndex child in children)
        {
            child.Draw();
        }
    }
}
