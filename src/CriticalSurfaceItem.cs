/*
 * Marks a set of mesh facets as a critical surface and turns it into support nodes. The
 * constructor chains the facet region's border keys into ordered edge loops. CheckSupport places
 * Hole nodes at cell-size spacing along each loop, then calls AddSurfacePoints to add ObjectHoles
 * nodes inside the facets by random or grid sampling. Attach and Detach write and read the five
 * stored values in one fixed order. Refresh uploads an offset copy of the facets to a fill batch
 * once and draws it, and Dispose schedules that batch for release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiteZa.objects;
using SkiaSharp;

[ModelType(MiteZa.io.FTypes.FCriticalSurface)]
sealed class CriticalSurfaceItem : ItemLink2, IPropertyHost
{
    /// <summary>
    /// Spacing for the nodes along edge loops and the step of the sampling grid; it also sets the
    /// sample count in AddSurfacePoints.
    /// </summary>
    private float cellSize;

    /// <summary>
    /// In this class it is read by Attach and by AddSurfacePoints, which divides each facet's area
    /// by it when building random weights.
    /// </summary>
    private float wallSize;

    /// <summary>
    /// Face indices into the mesh passed to CheckSupport and Refresh; a clone gets its own copy of
    /// this list.
    /// </summary>
    private List<int> facetIndices;

    private MiteZa.fsettings.PointSampling sampling;

    /// <summary>
    /// Each inner list is one chain of ContourPoints built by the constructor; CheckSupport places
    /// each point on the mesh and uses its own Start and End as one segment.
    /// </summary>
    private List<List<ContourPoint>> edgeLoops;

    /// <summary>
    /// Holds the uploaded overlay buffers; Refresh fills it once, and CloneWithSource gives each
    /// clone a new batch because Dispose releases this one.
    /// </summary>
    private FillBatch fillBatch = new FillBatch();

    public CriticalSurfaceItem()
    {
    }

    /// <summary>
    /// Loops are built by taking the first unused border key and following keys that share its open
    /// end value in either Column or Row. Example: keys (1,2), (3,2), (3,4) give one loop: (1,2)
    /// leaves 2 open, (3,2) matches on Row and is added swapped as (2,3) leaving 3, (3,4) matches
    /// on Column leaving 4, and nothing matches 4. x counts removed keys, so the outer loop ends
    /// once every key is in some loop.
    /// </summary>
    public CriticalSurfaceItem(string identifier, float cellsize, Mesh2.FaceRegion facets, float wallsize, MiteZa.fsettings.PointSampling samplingType, StlModel atstlsurface)
    : base(Workspace.NextId(1), identifier, SKColors.Salmon, atstlsurface)
    {
        SetFacets(facets.GetRegionFaces());
        SetCellSize(cellsize);
        SetWallSize(wallsize);
        SetSampling(samplingType);
        SetEdgeLoops(new List<List<ContourPoint>>());
        List<GridKey> list = facets.GetBorderKeys().ToList();
        int count = list.Count;
        int x = 0;
        while (x < count)
        {
            List<ContourPoint> loop = new List<ContourPoint>();
            GridKey item = list.First();
            list.Remove(item);
            loop.Add(new ContourPoint(item));
            x++;
            int next = item.Row;
            while (next != -1)
            {
                GridKey link = list.Where(delegate (GridKey c)
                {
                    return c.Column == next || c.Row == next;
                }).FirstOrDefault<GridKey>();
                // FirstOrDefault gives a default key when nothing shares next, and a result with
                // both Column and Row zero is read as that case, which closes the current loop.
                if (link.Column == 0 && link.Row == 0)
                {
                    next = -1;
                }
                else if (link.Column == next)
                {
                    list.Remove(link);
                    x++;
                    loop.Add(new ContourPoint(link.Column, link.Row, link.Level, link.Index));
                    next = link.Row;
                }
                else if (link.Row == next)
                {
                    list.Remove(link);
                    x++;
                    // Matched on Row, so the key is reversed, swapping Column with Row and Level
                    // with Index, so each point's first value is the shared end.
                    loop.Add(new ContourPoint(link.Row, link.Column, link.Index, link.Level));
                    next = link.Column;
                }
            }
            this.GetEdgeLoops().Add(loop);
        }
    }

    public float GetCellSize()
    {
        return this.cellSize;
    }

    public void SetCellSize(float a)
    {
        this.cellSize = a;
    }

    public float GetWallSize()
    {
        return this.wallSize;
    }

    public void SetWallSize(float a)
    {
        this.wallSize = a;
    }

    public List<int> GetFacets()
    {
        return this.facetIndices;
    }

    public void SetFacets(List<int> a)
    {
        this.facetIndices = a;
    }

    public MiteZa.fsettings.PointSampling GetSampling()
    {
        return this.sampling;
    }

    public void SetSampling(MiteZa.fsettings.PointSampling a)
    {
        this.sampling = a;
    }

    public List<List<ContourPoint>> GetEdgeLoops()
    {
        return this.edgeLoops;
    }

    public void SetEdgeLoops(List<List<ContourPoint>> a)
    {
        this.edgeLoops = a;
    }

    public short PropertyCount
    {
        get
        {
            return 5;
        }
    }

    /// <summary>
    /// The order is cellSize, wallSize, facets, sampling as int, then edge loops, and it must match
    /// Detach exactly; PropertyCount is written first as the depth. While
    /// SerializationHelper.IsScanning is set, the base item's data is skipped and only these five
    /// values are written.
    /// </summary>
    public void Attach(ISettingSetter a)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Attach(a);
        }
        SerializationHelper.WriteDepth(a, this.PropertyCount);
        a.Write(this.GetCellSize());
        a.Write(this.GetWallSize());
        a.Write(this.GetFacets());
        a.Write((int)this.GetSampling());
        a.Write(this.GetEdgeLoops());
    }

    /// <summary>
    /// Reads back in Attach's order; changing one without the other misaligns every later value.
    /// </summary>
    public void Detach(ISettingsReader a)
    {
        if (!SerializationHelper.IsScanning)
        {
            base.Detach(a);
        }
        SerializationHelper.ReadDepth(a);
        this.SetCellSize(a.ReadFloat());
        this.SetWallSize(a.ReadFloat());
        this.SetFacets(a.ReadIntList());
        this.SetSampling((MiteZa.fsettings.PointSampling)a.ReadInt());
        this.SetEdgeLoops(a.ReadContours());
    }

    /// <summary>
    /// MemberwiseClone shares every reference field, so the facets, the edge loops and the fill
    /// batch are replaced with new instances. Without that, edits to one list would show in both
    /// items, and disposing one item would release the other's buffers. The clone also gets a new
    /// id and the given model as Source.
    /// </summary>
    public override ItemLink2 CloneWithSource(StlModel a)
    {
        CriticalSurfaceItem clone = (CriticalSurfaceItem)this.MemberwiseClone();
        clone.SetFlags(Workspace.NextId(1));
        clone.Source = a;
        clone.SetFacets(this.GetFacets().ToList<int>());
        clone.fillBatch = new FillBatch();
        // A null loop list on this item is first replaced with an empty one, so the copy loop
        // below has a list to walk.
        if (this.GetEdgeLoops() == null)
        {
            this.SetEdgeLoops(new List<List<ContourPoint>>());
        }
        clone.SetEdgeLoops(new List<List<ContourPoint>>());
        foreach (List<ContourPoint> source in this.GetEdgeLoops())
        {
            // Each loop's list is copied, and its ContourPoint entries go in as they are.
            clone.GetEdgeLoops().Add(source.ToList<ContourPoint>());
        }
        return clone;
    }

    /// <summary>
    /// Nodes are placed every cell size along each loop, and offset carries the leftover distance
    /// into the next point's segment so spacing holds across corners. Example with cell size 2: a
    /// segment of length 5 gets nodes at 2 and 4 and leaves offset -1; the next segment, of length
    /// 3, gets a node at 1 because -1 + 2 = 1. Offset restarts at zero for each loop.
    /// </summary>
    public override void CheckSupport(Mesh2 a, List<SupportNode2> b, MiteZa.fsettings.SupportProfile c)
    {
        this.RemoveOwnNodes(b);
        foreach (List<ContourPoint> list in this.GetEdgeLoops())
        {
            float offset = 0f;
            foreach (ContourPoint item in list)
            {
                item.PlaceOn(a);
                Vector33 start = item.Start;
                Vector33 end = item.End;
                Vector33 delta = end - start;
                Vector33 direction = delta.Normalized();
                delta = end - start;
                float length = delta.Length();
                int steps = 0;
                while (offset + this.GetCellSize() < length)
                {
                    steps++;
                    offset += this.GetCellSize();
                    Vector33 point = item.Start + offset * direction;
                    Vector33 position = a.WorldToLocal(point);
                    // The last argument is b.Count before the add, so it equals the new node's
                    // index in b.
                    SupportNode2 node = new SupportNode2(this.Source, position, item.Normal, PlacementKind.Hole, this.GetId(), b.Count);
                    node.UpdateWorldPositions(a);
                    b.Add(node);
                }
                offset -= length;
            }
        }
        CriticalSurfaceItem.AddSurfacePoints(this.Source, this, a, b, this.GetFacets(), this.GetCellSize());
    }

    /// <summary>
    /// The sample count comes from the facets' bounding box: the X and Y extents are each divided
    /// by f and truncated. Example: a 10 by 6 box with f = 2 gives 5 columns, 3 rows and 15 random
    /// samples. Random and Grid are tested separately, so any other sampling value adds no nodes
    /// here.
    /// </summary>
    public static void AddSurfacePoints(StlModel a, CriticalSurfaceItem b, Mesh2 c, List<SupportNode2> d, List<int> e, float f)
    {
        BoundingBox3 bounds = c.GetFacesBounds(e);
        int columns = (int)((bounds.GetMax().X - bounds.GetMin().X) / f);
        int rows = (int)((bounds.GetMax().Y - bounds.GetMin().Y) / f);
        int sampleCount = columns * rows;
        if (b.GetSampling() == MiteZa.fsettings.PointSampling.Random)
        {
            float density = b.GetWallSize();
            // These are running totals of GetFaceArea divided by wall size, so a facet is picked in
            // proportion to its GetFaceArea value.
            float[] cumulative = new float[e.Count];
            for (int x = 0; x < e.Count; x++)
            {
                int index = e[x];
                float weight = c.GetFaceArea(index) / density;
                if (x > 0)
                {
                    cumulative[x] = cumulative[x - 1] + weight;
                }
                else
                {
                    cumulative[x] = weight;
                }
            }
            for (int y = 0; y < sampleCount; y++)
            {
                float pick = ArrayUtil.GetRandomFloat();
                int chosen = e.Last<int>();
                // Scanning from the end and overwriting chosen leaves the lowest index whose
                // running total exceeds pick; if none does, e.Last stays. Example: totals 0.2,
                // 0.5, 0.9 and pick 0.3 select e[1].
                for (int i = e.Count - 1; i >= 0; i--)
                {
                    if (pick < cumulative[i])
                    {
                        chosen = e[i];
                    }
                }
                Vector33[] corners = c.GetWorldVertices(chosen);
                float r1 = ArrayUtil.GetRandomFloat();
                float r2 = ArrayUtil.GetRandomFloat();
                // With s = sqrt(r1), the weights 1 - s, s(1 - r2) and s r2 sum to 1 and spread
                // points evenly over the triangle. Example: r1 = 0.25 and r2 = 0.5 give s = 0.5
                // and weights 0.5, 0.25, 0.25.
                Vector33 point = (float)(1.0 - Math.Sqrt((double)r1)) * corners[0] + ((float)(Math.Sqrt((double)r1) * (1.0 - (double)r2)) * corners[1] + (float)((double)r2 * Math.Sqrt((double)r1)) * corners[2]);
                Vector33 position = c.WorldToLocal(point);
                SupportNode2 node = new SupportNode2(a, position, c.GetFaces()[chosen].Normal, PlacementKind.ObjectHoles, b.GetId(), d.Count);
                node.UpdateWorldPositions(c);
                d.Add(node);
            }
        }
        if (b.GetSampling() == MiteZa.fsettings.PointSampling.Grid)
        {
            // The counts are halved so the grid starts half the box extent before GetMax's
            // coordinates and runs up to GetMax's.
            columns /= 2;
            rows /= 2;
            HashSet<Vector33> seen = new HashSet<Vector33>();
            // Example: with the 10-wide box and f = 2, columns becomes 2 and gridX runs through
            // max - 4, max - 2 and max.
            for (float gridX = bounds.GetMax().X - f * (float)columns; gridX <= bounds.GetMax().X; gridX += f)
            {
                for (float gridY = bounds.GetMax().Y - f * (float)rows; gridY <= bounds.GetMax().Y; gridY += f)
                {
                    // Each ray starts one unit below the box and points along +Z, so a positive
                    // distance is a hit above that start.
                    Frame ray = new Frame(new Vector33(gridX, gridY, bounds.GetMin().Z - 1f), Vector33.UnitZ);
                    foreach (int triangle in e)
                    {
                        if (!c.GetFaces()[triangle].IsSideDuplicated())
                        {
                            Vector33[] corners = c.GetWorldVertices(triangle);
                            Vector33 normal = c.GetWorldNormal(c.GetFaces()[triangle].Normal);
                            SlicePlane plane = new SlicePlane(normal, corners[0]);
                            float distance = plane.IntersectLine(ray);
                            if (distance > 0f)
                            {
                                Vector33 hit = ray.PointAt(distance);
                                // The set keeps one node for each exact hit point, so a ray
                                // through an edge or vertex shared by two facets adds one node. A
                                // ray crossing several facets at different heights still adds one
                                // node for each of them.
                                if (c.GetFaces()[triangle].IsPointInside(corners[0], corners[1], corners[2], hit) && seen.Add(hit))
                                {
                                    Vector33 position = c.WorldToLocal(hit);
                                    SupportNode2 node = new SupportNode2(a, position, c.GetFaces()[triangle].Normal, PlacementKind.ObjectHoles, b.GetId(), d.Count);
                                    node.UpdateWorldPositions(c);
                                    d.Add(node);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Nothing is drawn while the item is disabled. The buffers are built only when the batch has
    /// no primary handle, so they keep the facets as they were at upload. Vertices come from the
    /// mesh's local array and are drawn with its world matrix.
    /// </summary>
    public override void Refresh(Mesh2 a)
    {
        if (!this.IsEnabled())
        {
            return;
        }
        if (!this.fillBatch.HasPrimaryHandle())
        {
            Vector33[] array = new Vector33[this.GetFacets().Count * 3];
            Vector33[] array2 = new Vector33[this.GetFacets().Count * 3];
            for (int i = 0; i < this.GetFacets().Count; i++)
            {
                int index = this.GetFacets()[i];
                for (int j = 0; j < 3; j++)
                {
                    // Each corner is moved 0.01 along its facet normal so the overlay does not
                    // coincide with the model surface. Each of the three vertices carries the
                    // facet normal.
                    array2[i * 3 + j] = a.GetFaces()[index].Normal;
                    array[i * 3 + j] = a.GetVertices()[a.GetFaces()[index].Vertices[j]] + 0.01f * a.GetFaces()[index].Normal;
                }
            }
            this.fillBatch.UploadBuffers(array, array2);
        }
        // In tool display the batch is drawn through the fonts service with GetFlags, the same
        // value GetColor compares against the canvas HoverPickId; otherwise it is drawn in the
        // solid colour from GetColor.
        if (Workspace.isShowingTools)
        {
            ServiceRegistry.GetFonts().Begin(a.GetWorldMatrix(false), this.GetFlags(), false);
            this.fillBatch.Draw();
            ServiceRegistry.GetFonts().Unbind();
            return;
        }
        ServiceRegistry.GetResources().Apply(a.GetWorldMatrix(false), DrawingHelpers.ToNormalizedVector4(this.GetColor()));
        this.fillBatch.Draw();
        ServiceRegistry.GetResources().Unbind();
    }

    private SKColor GetColor()
    {
        // Default green; a locked item takes the selection colour, and hovering then lightens
        // whichever colour was chosen by 30.
        SKColor result = new SKColor(53, 228, 82, byte.MaxValue);
        if (this.IsLocked())
        {
            result = Workspace.GetSettings().SelectionColor;
        }
        if (AppHost.GetStorage().Canvas.HoverPickId == this.GetFlags())
        {
            result = DrawingHelpers.OffsetColor(result, 30);
        }
        return result;
    }

    /// <summary>
    /// Release is only scheduled here, so the buffers are freed later rather than during this call.
    /// </summary>
    public override void Dispose()
    {
        FillBatch batch = this.fillBatch;
        if (batch == null)
        {
            return;
        }
        batch.ScheduleRelease();
    }
}
