/*
 * Builds a triangle surface from stacked 2D contour layers with a marching-cubes pass.
 * ComputeBounds first sizes a padded XY grid and a Z step, then one of two paths runs.
 * BuildSequential walks the layers in order, keeping a few distance planes on this instance.
 * BuildParallel splits the layers into slabs that a shared ChunkWorker processes concurrently,
 * each slab with its own planes. For each layer the code writes unsigned distances from grid
 * points to nearby contour edges, uses a per-row winding sum to make inside points negative, and
 * polygonises the cells between the two previous layers. All paths feed the shared vertex
 * dictionary and triangle bag, which ToMesh turns into a SurfaceMesh.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

internal sealed class MarchingCubesMesher2
{
    /// <summary>
    /// The margin is set before the volume, and ComputeBounds reads it later for padding. With
    /// fewer than 20 lower-curve layers the sequential path is forced, whatever the caller asked
    /// for.
    /// </summary>
    public MarchingCubesMesher2(ScalarVolume volume, bool surNode, float cellSize, bool useParallel)
    {
        this.SetMargin(10);
        this.SetVolume(volume);
        this.SetSurNode(surNode);
        this.SetCellSize(cellSize);
        this.useParallel = useParallel;
        if (volume.GetLowerCurves().Count < 20)
        {
            this.useParallel = false;
        }
    }

    private ScalarVolume volume;

    private ScalarVolume GetVolume()
    {
        return this.volume;
    }

    private void SetVolume(ScalarVolume value)
    {
        this.volume = value;
    }

    /// <summary>
    /// Z distance between the first two layer keys, or 1 when there is only one layer. Layer keys
    /// are mapped to integer grid layers by dividing by this step.
    /// </summary>
    private float layerHeight;

    private float GetLayerHeight()
    {
        return this.layerHeight;
    }

    private void SetLayerHeight(float value)
    {
        this.layerHeight = value;
    }

    private float cellSize;

    private float GetCellSize()
    {
        return this.cellSize;
    }

    private void SetCellSize(float value)
    {
        this.cellSize = value;
    }

    private bool surNode;

    private bool GetSurNode()
    {
        return this.surNode;
    }

    private void SetSurNode(bool value)
    {
        this.surNode = value;
    }

    private Vector33 size;

    private Vector33 GetSize()
    {
        return this.size;
    }

    private void SetSize(Vector33 value)
    {
        this.size = value;
    }

    private Vector33 center;

    private Vector33 GetCenter()
    {
        return this.center;
    }

    private void SetCenter(Vector33 value)
    {
        this.center = value;
    }

    /// <summary>
    /// Lower grid corner. It is the contour minimum pushed outward by the padding, so grid index 0
    /// lies outside every contour.
    /// </summary>
    private Vector33 origin;

    private Vector33 GetOrigin()
    {
        return this.origin;
    }

    private void SetOrigin(Vector33 value)
    {
        this.origin = value;
    }

    /// <summary>
    /// Number of grid points along X, so the last valid column index is countX - 1.
    /// </summary>
    private int countX;

    private int GetCountX()
    {
        return this.countX;
    }

    private void SetCountX(int value)
    {
        this.countX = value;
    }

    private int countY;

    private int GetCountY()
    {
        return this.countY;
    }

    private void SetCountY(int value)
    {
        this.countY = value;
    }

    private int countZ;

    private int GetCountZ()
    {
        return this.countZ;
    }

    private void SetCountZ(int value)
    {
        this.countZ = value;
    }

    /// <summary>
    /// Grid cells added around each edge's bounding box when distances are searched. It also scales
    /// the outer padding in ComputeBounds.
    /// </summary>
    private int margin;

    public int GetMargin()
    {
        return this.margin;
    }

    public void SetMargin(int value)
    {
        this.margin = value;
    }

    /// <summary>
    /// Sentinel distance, larger than any real XY distance inside the grid. A plane value that is
    /// exactly ±farValue marks a point that no edge's search box lowered.
    /// </summary>
    private float farValue;

    private float GetFarValue()
    {
        return this.farValue;
    }

    private void SetFarValue(float value)
    {
        this.farValue = value;
    }

    /// <summary>
    /// Per column and row crossing tallies for the current layer. Summing them along X tells
    /// whether a point is inside.
    /// </summary>
    private short[][] windingCounts;

    public short[][] GetWindingCounts()
    {
        return this.windingCounts;
    }

    public void SetWindingCounts(short[][] value)
    {
        this.windingCounts = value;
    }

    /// <summary>
    /// Distance plane that LoadCell reads as the bottom face of a cell.
    /// </summary>
    private float[][] distanceLow;

    public float[][] GetDistanceLow()
    {
        return this.distanceLow;
    }

    public void SetDistanceLow(float[][] value)
    {
        this.distanceLow = value;
    }

    /// <summary>
    /// Distance plane that LoadCell reads as the top face of a cell.
    /// </summary>
    private float[][] distanceHigh;

    public float[][] GetDistanceHigh()
    {
        return this.distanceHigh;
    }

    public void SetDistanceHigh(float[][] value)
    {
        this.distanceHigh = value;
    }

    /// <summary>
    /// Distance plane for the layer being rasterised. It holds the minimum edge distance, and the
    /// inside pass negates it.
    /// </summary>
    private float[][] distanceMin;

    public float[][] GetDistanceMin()
    {
        return this.distanceMin;
    }

    public void SetDistanceMin(float[][] value)
    {
        this.distanceMin = value;
    }

    /// <summary>
    /// Bounds must be computed before the timer starts, so the timed section covers only meshing.
    /// Counts and planes must exist before either build path runs.
    /// </summary>
    public void Build()
    {
        this.ComputeBounds();
        this.BuildTimer.Start();
        if (this.useParallel)
        {
            this.BuildParallel();
        }
        else
        {
            this.BuildSequential();
        }
        this.BuildTimer.Stop();
        DrawHub.WriteDebugTimed(StringTable.lkx(-1394791838), this.BuildTimer);
    }

    /// <summary>
    /// Computes the bounding box of all lower-curve edges, with Z taken from the layer keys. From
    /// that box it derives the padded grid origin, the point counts, farValue and the layer step.
    /// </summary>
    private void ComputeBounds()
    {
        this.minBounds = new Vector33(float.MaxValue);
        this.maxBounds = new Vector33(float.MinValue);
        foreach (KeyValuePair<float, List<List<Edge2>>> layer in this.GetVolume().GetLowerCurves())
        {
            this.minBounds.Z = Math.Min(layer.Key, this.minBounds.Z);
            this.maxBounds.Z = Math.Max(layer.Key, this.maxBounds.Z);
            foreach (List<Edge2> contour in layer.Value)
            {
                foreach (Edge2 edge in contour)
                {
                    // Each endpoint updates the XY part of both corners. Z is left to the layer
                    // keys.
                    this.minBounds.SetXy(Vector2.Min(edge.A.Xy(), this.minBounds.Xy()));
                    this.minBounds.SetXy(Vector2.Min(edge.B.Xy(), this.minBounds.Xy()));
                    this.maxBounds.SetXy(Vector2.Max(edge.A.Xy(), this.maxBounds.Xy()));
                    this.maxBounds.SetXy(Vector2.Max(edge.B.Xy(), this.maxBounds.Xy()));
                }
            }
        }
        this.SetCenter((this.maxBounds + this.minBounds) / 2f);
        this.SetSize(this.maxBounds - this.minBounds);
        // The step comes from the first two keys in enumeration order, so the code assumes the
        // layers are evenly spaced.
        if (this.GetVolume().GetLowerCurves().Count < 2)
        {
            this.SetLayerHeight(1f);
        }
        else
        {
            float secondKey = this.GetVolume().GetLowerCurves().Skip(1).First<KeyValuePair<float, List<List<Edge2>>>>().Key;
            float firstKey = this.GetVolume().GetLowerCurves().First<KeyValuePair<float, List<List<Edge2>>>>().Key;
            this.SetLayerHeight(secondKey - firstKey);
        }
        // Example: with cellSize 0.5 and margin 10, paddingXY = 2 × 0.5 × 10 = 10 units on each
        // side.
        float paddingXY = 2f * this.GetCellSize() * (float)this.GetMargin();
        float paddingZ = 2f * this.GetLayerHeight() * (float)this.GetMargin();
        this.SetOrigin(this.minBounds - new Vector33(paddingXY, paddingXY, paddingZ));
        Vector33 upper = this.maxBounds + new Vector33(paddingXY, paddingXY, paddingZ);
        // Example: a contour spanning X 0..20 with padding 10 gives origin -10 and upper 30, so
        // countX = (40 / 0.5) + 1 = 81.
        this.SetCountX((int)((upper.X - this.GetOrigin().X) / this.GetCellSize()) + 1);
        this.SetCountY((int)((upper.Y - this.GetOrigin().Y) / this.GetCellSize()) + 1);
        this.SetCountZ((int)((upper.Z - this.GetOrigin().Z) / this.GetLayerHeight()) + 1);
        // Example: with counts 81, 61 and 45 and cellSize 0.5, farValue = 187 × 0.5 = 93.5. That
        // exceeds the grid's XY diagonal, so no real distance can equal it.
        this.SetFarValue((float)(this.GetCountX() + this.GetCountY() + this.GetCountZ()) * this.GetCellSize());
        // Only the sequential path uses these instance planes. The parallel path allocates
        // separate planes inside each Slab instead.
        if (!this.useParallel)
        {
            this.SetWindingCounts(new short[this.GetCountX()][]);
            for (int i = 0; i < this.GetWindingCounts().Length; i++)
            {
                this.GetWindingCounts()[i] = new short[this.GetCountY()];
            }
            this.SetDistanceLow(new float[this.GetCountX()][]);
            for (int j = 0; j < this.GetDistanceLow().Length; j++)
            {
                this.GetDistanceLow()[j] = new float[this.GetCountY()];
            }
            this.SetDistanceHigh(new float[this.GetCountX()][]);
            for (int k = 0; k < this.GetDistanceHigh().Length; k++)
            {
                this.GetDistanceHigh()[k] = new float[this.GetCountY()];
            }
            this.SetDistanceMin(new float[this.GetCountX()][]);
            for (int l = 0; l < this.GetDistanceMin().Length; l++)
            {
                this.GetDistanceMin()[l] = new float[this.GetCountY()];
            }
            ArrayUtil.mjb(this.GetDistanceMin(), this.GetFarValue());
            ArrayUtil.mjb(this.GetDistanceHigh(), this.GetFarValue());
            ArrayUtil.mjb(this.GetDistanceLow(), this.GetFarValue());
        }
    }

    /// <summary>
    /// Handles one layer per iteration. It rasterises distances and winding into distanceMin, signs
    /// them, adjusts boundary cases, and polygonises the cell slab between the two earlier layers.
    /// A closing pass after the loop emits the final slab.
    /// </summary>
    private void BuildSequential()
    {
        double stepZ = (double)this.GetLayerHeight();
        double stepXY = (double)this.GetCellSize();
        double originX = (double)this.GetOrigin().X;
        double originY = (double)this.GetOrigin().Y;
        double originZ = (double)this.GetOrigin().Z;
        ScratchBuffers scratch = new ScratchBuffers();
        Vector34[] edgeVertices = new Vector34[12];
        this.VertexCount = 0;
        this.Triangles = new ConcurrentBag<FaceIndices>();
        this.VertexIndices = new Dictionary<Vector34, int>();
        int layerIndex = 0;
        int lastLayer = -1;
        foreach (KeyValuePair<float, List<List<Edge2>>> entry in this.GetVolume().GetLowerCurves())
        {
            float key = entry.Key;
            // Example: the first key equals minZ, and originZ = minZ - 20 × stepZ, so the first
            // layer maps to grid layer 20.
            int layer = (int)Math.Round(((double)key - originZ) / stepZ);
            lastLayer = layer;
            List<List<Edge2>> contours = entry.Value;
            // Upper curves stored under the same height are treated as extra contours of this
            // layer.
            if (this.GetVolume().GetUpperCurves().ContainsKey(key))
            {
                contours.AddRange(this.GetVolume().GetUpperCurves()[key]);
            }
            foreach (List<Edge2> contour in contours)
            {
                foreach (Edge2 edge in contour)
                {
                    double startX = (edge.A.X - originX) / stepXY;
                    double endX = (edge.B.X - originX) / stepXY;
                    double startY = (edge.A.Y - originY) / stepXY;
                    double endY = (edge.B.Y - originY) / stepXY;
                    // Search box around the edge in grid units, widened by the margin and clamped
                    // to the grid. Example: X from 12.7 to 15.2 with margin 10 gives columns 2 to
                    // 26.
                    int minX = MathHelper.Clamp((int)Math.Min(startX, endX) - this.GetMargin(), 0, this.GetCountX() - 1);
                    int maxX = MathHelper.Clamp((int)Math.Max(startX, endX) + this.GetMargin() + 1, 0, this.GetCountX() - 1);
                    int minY = MathHelper.Clamp((int)Math.Min(startY, endY) - this.GetMargin(), 0, this.GetCountY() - 1);
                    int maxY = MathHelper.Clamp((int)Math.Max(startY, endY) + this.GetMargin() + 1, 0, this.GetCountY() - 1);
                    Vector2 direction = edge.B.Xy() - edge.A.Xy();
                    // Reciprocal of the squared edge length. It lets the projection parameter
                    // below come from one multiply.
                    float inverseLength = 1f / Vector2.Dot(direction, direction);
                    float t = 0f;
                    float distance = float.MaxValue;
                    Vector2 point = Vector2.Zero;
                    for (int row = minY; row <= maxY; row++)
                    {
                        point.Y = (float)row * this.GetCellSize() + this.GetOrigin().Y;
                        for (int col = minX; col <= maxX; col++)
                        {
                            point.X = (float)col * this.GetCellSize() + this.GetOrigin().X;
                            // t is the projection of the grid point onto the edge. Clamping it to
                            // [0,1] makes the distance measured to the nearest point of the
                            // segment, not the infinite line.
                            t = Vector2.Dot(point - edge.A.Xy(), direction) * inverseLength;
                            if (t < 0f)
                            {
                                t = 0f;
                            }
                            if (t > 1f)
                            {
                                t = 1f;
                            }
                            distance = (edge.A.Xy() + direction * t - point).Length();
                            if (distance < this.GetDistanceMin()[col][row])
                            {
                                this.GetDistanceMin()[col][row] = distance;
                            }
                        }
                        // Horizontal edges never cross a row line and add no winding. A vertical
                        // edge keeps crossing equal to startX.
                        if (Math.Abs(endY - startY) != 0.0)
                        {
                            double crossing = startX;
                            if (Math.Abs(endX - startX) > 0.0)
                            {
                                // Example: from (2.3, 1) to (5.7, 4), row 2 gives crossing = 2.3 +
                                // 1 / (3 / 3.4) ≈ 3.43, and Ceiling picks column 4.
                                double slope = (endY - startY) / (endX - startX);
                                crossing = startX + ((double)row - startY) / slope;
                            }
                            int crossingX = (int)Math.Ceiling(crossing);
                            // The half-open Y range counts a shared endpoint once between two
                            // joined edges. Rising edges decrement the tally and falling edges
                            // increment it.
                            if (((double)row >= startY && (double)row < endY) || ((double)row > endY && (double)row <= startY))
                            {
                                // Crossings left of the grid are moved to column 0 so they still
                                // affect the whole row. Crossings at or past countX are dropped.
                                if (crossingX < 0)
                                {
                                    crossingX = 0;
                                }
                                if (crossingX < this.GetCountX())
                                {
                                    if ((double)row >= startY && (double)row < endY)
                                    {
                                        this.GetWindingCounts()[crossingX][row]--;
                                    }
                                    else
                                    {
                                        this.GetWindingCounts()[crossingX][row]++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A running sum along each row gives the winding number. Where it is positive, the
            // point is inside and its distance is negated.
            for (int row = 0; row < this.GetCountY(); row++)
            {
                int winding = 0;
                for (int col = 0; col < this.GetCountX(); col++)
                {
                    winding += this.GetWindingCounts()[col][row];
                    if (winding > 0)
                    {
                        this.GetDistanceMin()[col][row] = -this.GetDistanceMin()[col][row];
                    }
                }
                // When a row still ends inside at its last column, the code scans right to left
                // for the first column whose row above or below is inside. It then flips signs
                // from there to the right edge. Border rows are skipped because they lack a
                // neighbour row.
                if (this.GetDistanceMin()[this.GetCountX() - 1][row] < 0f && row > 0 && row < this.GetCountY() - 1)
                {
                    bool found = false;
                    for (int col = this.GetCountX() - 1; !found && col > 0; col--)
                    {
                        if (this.GetDistanceMin()[col][row + 1] < 0f || this.GetDistanceMin()[col][row - 1] < 0f)
                        {
                            found = true;
                            for (int k = col; k < this.GetCountX(); k++)
                            {
                                this.GetDistanceMin()[k][row] = -this.GetDistanceMin()[k][row];
                            }
                        }
                    }
                }
            }
            // Adjusts the sentinel values for the first, last and middle layers before
            // polygonising, so the surface closes at the stack ends and across regions no edge
            // reached.
            for (int row = 0; row < this.GetCountY(); row++)
            {
                for (int col = 0; col < this.GetCountX(); col++)
                {
                    float low = this.GetDistanceLow()[col][row];
                    float high = this.GetDistanceHigh()[col][row];
                    float min = this.GetDistanceMin()[col][row];
                    // In the first two layers, a point outside below but deep inside above has its
                    // top value set to just below zero.
                    if (layerIndex < 2)
                    {
                        if (low == this.GetFarValue() && high == -this.GetFarValue())
                        {
                            this.GetDistanceHigh()[col][row] = -0.001f;
                        }
                    }
                    else if (layerIndex == this.GetVolume().GetLowerCurves().Count - 1)
                    {
                        // On the last layer every inside or untouched inside value is forced
                        // slightly positive, which caps the surface at the top.
                        if (min == -this.GetFarValue() && high == -this.GetFarValue())
                        {
                            this.GetDistanceMin()[col][row] = 0.001f;
                        }
                        if (this.GetDistanceMin()[col][row] < 0f)
                        {
                            this.GetDistanceMin()[col][row] = 0.001f;
                        }
                    }
                    else
                    {
                        // For middle layers, all-sentinel columns get their boundary plane nudged
                        // to 0.001 so that an iso-crossing stays close to the layer.
                        if (low == -this.GetFarValue() && high == this.GetFarValue() && min == this.GetFarValue())
                        {
                            this.GetDistanceHigh()[col][row] = 0.001f;
                        }
                        if (low == this.GetFarValue() && high == -this.GetFarValue() && min == -this.GetFarValue())
                        {
                            this.GetDistanceLow()[col][row] = 0.001f;
                        }
                    }
                }
            }
            // Nothing is emitted for the first layer. The cells span grid layers layer-2 to
            // layer-1, matching the bottom and top planes.
            if (layerIndex > 0)
            {
                for (int row = 0; row < this.GetCountY() - 1; row++)
                {
                    // Each row starts with LoadCell because AdvanceCell only updates X and reuses
                    // the Y and Z set here. Columns stop at countX - 2 because AdvanceCell reads
                    // column x + 1.
                    this.LoadCell(scratch, 0, row, layer - 2);
                    this.Polygonise(scratch, edgeVertices);
                    for (int col = 1; col < this.GetCountX() - 1; col++)
                    {
                        this.AdvanceCell(scratch, col, row, layer - 2);
                        this.Polygonise(scratch, edgeVertices);
                    }
                }
            }
            // The planes are shifted before the next layer: ArrayUtil.mjc runs on high and low,
            // then on min and high, and ArrayUtil.mjb is then given min with farValue and the
            // winding counts with 0.
            ArrayUtil.mjc(this.GetDistanceHigh(), this.GetDistanceLow());
            ArrayUtil.mjc(this.GetDistanceMin(), this.GetDistanceHigh());
            ArrayUtil.mjb(this.GetDistanceMin(), this.GetFarValue());
            ArrayUtil.mjb(this.GetWindingCounts(), (short)0);
            layerIndex++;
            // Progress is reported as the percentage of layers handled so far, using integer
            // division.
            ProgressReporter.ReportPercent(layerIndex * 100 / this.GetVolume().GetLowerCurves().Count, ResourceStrings.MeshingLayer() + StringTable.lkx(-1394820649) + layerIndex.ToString() + StringTable.lkx(-1394826796) + this.GetVolume().GetLowerCurves().Count.ToString());
        }
        // Closing pass over the cells just below the last layer, so the top of the stack is
        // emitted.
        for (int row = 0; row < this.GetCountY() - 1; row++)
        {
            this.LoadCell(scratch, 0, row, lastLayer - 1);
            this.Polygonise(scratch, edgeVertices);
            for (int col = 1; col < this.GetCountX() - 1; col++)
            {
                this.AdvanceCell(scratch, col, row, lastLayer - 1);
                this.Polygonise(scratch, edgeVertices);
            }
        }
    }

    /// <summary>
    /// Splits the sorted layers into consecutive slabs, adds one layer of overlap at each slab
    /// boundary, and builds the slabs concurrently. All workers share the vertex dictionary, the
    /// triangle bag and the progress counter on this instance.
    /// </summary>
    private void BuildParallel()
    {
        // Slab count target. The group size below is derived from it.
        int chunkCount = 4;
        ChunkWorker worker = new ChunkWorker();
        worker.Owner = this;
        worker.StepZ = (double)this.GetLayerHeight();
        worker.StepXY = (double)this.GetCellSize();
        worker.OriginX = (double)this.GetOrigin().X;
        worker.OriginY = (double)this.GetOrigin().Y;
        worker.OriginZ = (double)this.GetOrigin().Z;
        this.VertexCount = 0;
        this.Triangles = new ConcurrentBag<FaceIndices>();
        this.VertexIndices = new Dictionary<Vector34, int>();
        List<Slab> slabs = new List<Slab>();
        SortedDictionary<float, List<List<Edge2>>> sortedLayers = new SortedDictionary<float, List<List<Edge2>>>(this.GetVolume().GetLowerCurves());
        decimal chunks = (decimal)chunkCount;
        worker.NextGroup = 0;
        // Example: 22 layers gives GroupSize = ceil(22 / 4) = 6, so the groups hold 6, 6, 6 and 4
        // layers.
        worker.GroupSize = Convert.ToInt32(Math.Ceiling((decimal)sortedLayers.Count / chunks));
        // SelectGroup advances a counter on every call, so grouping depends on GroupBy calling it
        // once per layer in the SortedDictionary's ascending key order.
        foreach (IGrouping<int, KeyValuePair<float, List<List<Edge2>>>> group in sortedLayers.GroupBy(new Func<KeyValuePair<float, List<List<Edge2>>>, int>(worker.SelectGroup)))
        {
            // Each slab gets its own planes and winding grid sized to the full XY grid.
            Slab slab = new Slab(this.GetCountX(), this.GetCountY(), this.GetFarValue());
            int index = 0;
            foreach (KeyValuePair<float, List<List<Edge2>>> entry in group)
            {
                slab.GetHeights().Add(entry.Key);
                slab.GetContours().Add(entry.Value);
                // Same upper-curve merge as the sequential path, applied to the contour list just
                // added to this slab.
                if (this.GetVolume().GetUpperCurves().ContainsKey(entry.Key))
                {
                    slab.GetContours()[index].AddRange(this.GetVolume().GetUpperCurves()[entry.Key]);
                }
                index++;
            }
            slabs.Add(slab);
        }
        // Bottom and top decide which boundary rules BuildChunk applies. A single slab would be
        // both.
        slabs.First<Slab>().SetBottom(true);
        slabs.Last<Slab>().SetTop(true);
        foreach (Slab slab in slabs)
        {
            if (!slab.IsTop() && !slab.IsBottom())
            {
                slab.SetMiddle(true);
            }
        }
        // Each slab except the last gains the next slab's first layer, so cells across the
        // boundary can be emitted.
        for (int i = 0; i < slabs.Count - 1; i++)
        {
            slabs[i].GetContours().Add(slabs[i + 1].GetContours().First<List<List<Edge2>>>());
            slabs[i].GetHeights().Add(slabs[i + 1].GetHeights().First<float>());
        }
        // Because this runs after the append loop, the previous slab's Last is the layer just
        // appended to it, which is this slab's own first layer.
        for (int i = 1; i < slabs.Count; i++)
        {
            slabs[i].GetContours().Insert(0, slabs[i - 1].GetContours().Last<List<List<Edge2>>>());
            slabs[i].GetHeights().Insert(0, slabs[i - 1].GetHeights().Last<float>());
        }
        // The same ChunkWorker instance runs every slab. BuildChunk only reads its fields, and
        // NextGroup is used up during grouping, before this point.
        Parallel.ForEach<Slab>(slabs, new Action<Slab>(worker.BuildChunk));
    }

    /// <summary>
    /// Converts the collected vertices and triangles into a SurfaceMesh. It should be called after
    /// Build.
    /// </summary>
    public SurfaceMesh ToMesh()
    {
        SurfaceMesh mesh = new SurfaceMesh(Workspace.NextId(this.Triangles.Count), Workspace.NextPartColor());
        int maxIndex = 0;
        foreach (KeyValuePair<Vector34, int> pair in this.VertexIndices)
        {
            if (pair.Value > maxIndex)
            {
                maxIndex = pair.Value;
            }
        }
        // Indices are handed out consecutively from 0, so each dictionary value is a valid slot in
        // an array of Count entries. The double coordinates are narrowed to float.
        mesh.SetVertices(new Vector33[this.VertexIndices.Count]);
        foreach (KeyValuePair<Vector34, int> pair in this.VertexIndices)
        {
            mesh.GetVertices()[pair.Value].X = (float)pair.Key.X;
            mesh.GetVertices()[pair.Value].Y = (float)pair.Key.Y;
            mesh.GetVertices()[pair.Value].Z = (float)pair.Key.Z;
        }
        // Faces are copied in the bag's enumeration order. ConcurrentBag does not keep insertion
        // order, but vertex references stay correct.
        mesh.SetFaces(new Triangle3[this.Triangles.Count]);
        mesh.InvalidateCaches();
        int triangleIndex = 0;
        foreach (FaceIndices triangle in this.Triangles)
        {
            mesh.GetFaces()[triangleIndex].Vertices[0] = triangle.A;
            mesh.GetFaces()[triangleIndex].Vertices[1] = triangle.B;
            mesh.GetFaces()[triangleIndex].Vertices[2] = triangle.C;
            triangleIndex++;
        }
        // Normals, neighbour links and bounds are computed only after all vertices and faces are
        // in place.
        mesh.RecomputeNormals(null);
        mesh.LinkNeighbours(60, 35, true);
        mesh.UpdateLocalBounds();
        return mesh;
    }

    /// <summary>
    /// Fills the scratch cube for cell (x, y, z) from the grid origin and steps. The bottom-face
    /// corners take weights from distanceLow and the top-face corners from distanceHigh.
    /// </summary>
    private void LoadCell(ScratchBuffers scratch, int x, int y, int z)
    {
        double left = this.GetOrigin().X + this.GetCellSize() * (float)x;
        double front = this.GetOrigin().Y + this.GetCellSize() * (float)y;
        double bottom = this.GetOrigin().Z + this.GetLayerHeight() * (float)z;
        double right = this.GetOrigin().X + this.GetCellSize() * (float)(x + 1);
        double back = this.GetOrigin().Y + this.GetCellSize() * (float)(y + 1);
        double top = this.GetOrigin().Z + this.GetLayerHeight() * (float)(z + 1);
        // Corner order: 0 to 3 lie on the front face (min Y) and run bottom-left, bottom-right,
        // top-right, top-left. Corners 4 to 7 repeat that order on the back face. The
        // marching-cubes edge tables index corners this way.
        scratch.Nodes[0].X = left;
        scratch.Nodes[0].Y = front;
        scratch.Nodes[0].Z = bottom;
        scratch.Nodes[1].X = right;
        scratch.Nodes[1].Y = front;
        scratch.Nodes[1].Z = bottom;
        scratch.Nodes[2].X = right;
        scratch.Nodes[2].Y = front;
        scratch.Nodes[2].Z = top;
        scratch.Nodes[3].X = left;
        scratch.Nodes[3].Y = front;
        scratch.Nodes[3].Z = top;
        scratch.Nodes[4].X = left;
        scratch.Nodes[4].Y = back;
        scratch.Nodes[4].Z = bottom;
        scratch.Nodes[5].X = right;
        scratch.Nodes[5].Y = back;
        scratch.Nodes[5].Z = bottom;
        scratch.Nodes[6].X = right;
        scratch.Nodes[6].Y = back;
        scratch.Nodes[6].Z = top;
        scratch.Nodes[7].X = left;
        scratch.Nodes[7].Y = back;
        scratch.Nodes[7].Z = top;
        // Corners 0, 1, 4 and 5 are at the bottom Z and read the lower plane. Corners 2, 3, 6 and
        // 7 read the upper plane.
        scratch.Weights[0] = this.GetDistanceLow()[x][y];
        scratch.Weights[1] = this.GetDistanceLow()[x][y];
        scratch.Weights[2] = this.GetDistanceHigh()[x][y];
        scratch.Weights[3] = this.GetDistanceHigh()[x][y];
        scratch.Weights[4] = this.GetDistanceLow()[x][y];
        scratch.Weights[5] = this.GetDistanceLow()[x][y];
        scratch.Weights[6] = this.GetDistanceHigh()[x][y];
        scratch.Weights[7] = this.GetDistanceHigh()[x][y];
    }

    /// <summary>
    /// Same as LoadCell, but it reads the bottom and top planes passed in, as used by slab workers.
    /// </summary>
    private void LoadCell(ScratchBuffers scratch, int x, int y, int z, float[][] lower, float[][] upper)
    {
        double left = this.GetOrigin().X + this.GetCellSize() * (float)x;
        double front = this.GetOrigin().Y + this.GetCellSize() * (float)y;
        double bottom = this.GetOrigin().Z + this.GetLayerHeight() * (float)z;
        double right = this.GetOrigin().X + this.GetCellSize() * (float)(x + 1);
        double back = this.GetOrigin().Y + this.GetCellSize() * (float)(y + 1);
        double top = this.GetOrigin().Z + this.GetLayerHeight() * (float)(z + 1);
        scratch.Nodes[0].X = left;
        scratch.Nodes[0].Y = front;
        scratch.Nodes[0].Z = bottom;
        scratch.Nodes[1].X = right;
        scratch.Nodes[1].Y = front;
        scratch.Nodes[1].Z = bottom;
        scratch.Nodes[2].X = right;
        scratch.Nodes[2].Y = front;
        scratch.Nodes[2].Z = top;
        scratch.Nodes[3].X = left;
        scratch.Nodes[3].Y = front;
        scratch.Nodes[3].Z = top;
        scratch.Nodes[4].X = left;
        scratch.Nodes[4].Y = back;
        scratch.Nodes[4].Z = bottom;
        scratch.Nodes[5].X = right;
        scratch.Nodes[5].Y = back;
        scratch.Nodes[5].Z = bottom;
        scratch.Nodes[6].X = right;
        scratch.Nodes[6].Y = back;
        scratch.Nodes[6].Z = top;
        scratch.Nodes[7].X = left;
        scratch.Nodes[7].Y = back;
        scratch.Nodes[7].Z = top;
        scratch.Weights[0] = lower[x][y];
        scratch.Weights[1] = lower[x][y];
        scratch.Weights[2] = upper[x][y];
        scratch.Weights[3] = upper[x][y];
        scratch.Weights[4] = lower[x][y];
        scratch.Weights[5] = lower[x][y];
        scratch.Weights[6] = upper[x][y];
        scratch.Weights[7] = upper[x][y];
    }

    /// <summary>
    /// Moves the scratch cube one column to the right. It must follow a LoadCell or AdvanceCell for
    /// the previous column in the same row, because it keeps Y and Z and takes the new left X from
    /// the old right corner.
    /// </summary>
    private void AdvanceCell(ScratchBuffers scratch, int x, int y, int z)
    {
        double left = scratch.Nodes[1].X;
        double right = this.GetOrigin().X + this.GetCellSize() * (float)(x + 1);
        scratch.Nodes[0].X = left;
        scratch.Nodes[1].X = right;
        scratch.Nodes[2].X = right;
        scratch.Nodes[3].X = left;
        scratch.Nodes[4].X = left;
        scratch.Nodes[5].X = right;
        scratch.Nodes[6].X = right;
        scratch.Nodes[7].X = left;
        // The old right-face weights become the left-face weights, so only the four new right
        // corners read the planes at column x + 1.
        scratch.Weights[0] = scratch.Weights[1];
        scratch.Weights[3] = scratch.Weights[2];
        scratch.Weights[4] = scratch.Weights[5];
        scratch.Weights[7] = scratch.Weights[6];
        scratch.Weights[1] = this.GetDistanceLow()[x + 1][y];
        scratch.Weights[2] = this.GetDistanceHigh()[x + 1][y];
        scratch.Weights[5] = this.GetDistanceLow()[x + 1][y + 1];
        scratch.Weights[6] = this.GetDistanceHigh()[x + 1][y + 1];
    }

    /// <summary>
    /// Same as AdvanceCell, but it reads the bottom and top planes passed in.
    /// </summary>
    private void AdvanceCell(ScratchBuffers scratch, int x, int y, int z, float[][] lower, float[][] upper)
    {
        double left = scratch.Nodes[1].X;
        double right = this.GetOrigin().X + this.GetCellSize() * (float)(x + 1);
        scratch.Nodes[0].X = left;
        scratch.Nodes[1].X = right;
        scratch.Nodes[2].X = right;
        scratch.Nodes[3].X = left;
        scratch.Nodes[4].X = left;
        scratch.Nodes[5].X = right;
        scratch.Nodes[6].X = right;
        scratch.Nodes[7].X = left;
        scratch.Weights[0] = scratch.Weights[1];
        scratch.Weights[3] = scratch.Weights[2];
        scratch.Weights[4] = scratch.Weights[5];
        scratch.Weights[7] = scratch.Weights[6];
        scratch.Weights[1] = lower[x + 1][y];
        scratch.Weights[2] = upper[x + 1][y];
        scratch.Weights[5] = lower[x + 1][y + 1];
        scratch.Weights[6] = upper[x + 1][y + 1];
    }

    /// <summary>
    /// Classifies the scratch cube against IsoLevel and looks up the crossed edges in the shared
    /// marching-cubes tables. It interpolates one vertex per crossed edge and adds the table's
    /// triangles to the shared bag. It returns whether any triangle was added.
    /// </summary>
    private bool Polygonise(ScratchBuffers scratch, Vector34[] edgeVertices)
    {
        int cubeIndex = 0;
        int bit = 1;
        // Bit i is set when corner i is below IsoLevel. Example: only corners 0 and 1 below gives
        // cubeIndex 3.
        for (int i = 0; i < 8; i++)
        {
            if (scratch.Weights[i] < this.IsoLevel)
            {
                cubeIndex |= bit;
            }
            bit <<= 1;
        }
        // A zero mask means all corners are on the same side of the surface, so the cell emits
        // nothing.
        if (MarchingCubesMesher.CubeEdgeMask[cubeIndex] == 0)
        {
            return false;
        }
        bit = 1;
        // edgeVertices is reused between calls. Only the slots for crossed edges are rewritten,
        // and only those slots are read by the triangle table.
        for (int edge = 0; edge <= 11; edge++)
        {
            if ((MarchingCubesMesher.CubeEdgeMask[cubeIndex] & bit) != 0)
            {
                int first = MarchingCubesMesher.CubeEdgePairs[edge, 0];
                int second = MarchingCubesMesher.CubeEdgePairs[edge, 1];
                this.InterpolateVertex(ref scratch.Nodes[first], ref scratch.Nodes[second], scratch.Weights[first], scratch.Weights[second], ref edgeVertices[edge]);
            }
            bit <<= 1;
        }
        int added = 0;
        // Triangle table rows list edge triples and end with -1.
        for (int k = 0; MarchingCubesMesher.TriangleTable[cubeIndex, k] != -1; k += 3)
        {
            int edgeA = MarchingCubesMesher.TriangleTable[cubeIndex, k];
            int indexA = this.GetVertexIndex(edgeVertices[edgeA]);
            int edgeB = MarchingCubesMesher.TriangleTable[cubeIndex, k + 1];
            int indexB = this.GetVertexIndex(edgeVertices[edgeB]);
            int edgeC = MarchingCubesMesher.TriangleTable[cubeIndex, k + 2];
            int indexC = this.GetVertexIndex(edgeVertices[edgeC]);
            // A triangle is skipped when two of its corners resolve to the same dictionary vertex,
            // since it would have no area in index terms.
            if (indexA != indexB && indexA != indexC && indexB != indexC)
            {
                Vector33 pointA = new Vector33((float)edgeVertices[edgeA].X, (float)edgeVertices[edgeA].Y, (float)edgeVertices[edgeA].Z);
                Vector33 pointB = new Vector33((float)edgeVertices[edgeB].X, (float)edgeVertices[edgeB].Y, (float)edgeVertices[edgeB].Z);
                Vector33 pointC = new Vector33((float)edgeVertices[edgeC].X, (float)edgeVertices[edgeC].Y, (float)edgeVertices[edgeC].Z);
                // As written, the triangle is dropped only when all three float points coincide.
                if (!(pointA == pointC) || !(pointA == pointB) || !(pointC == pointB))
                {
                    this.Triangles.Add(new FaceIndices(indexA, indexB, indexC));
                    added++;
                }
            }
        }
        // Every caller in this class ignores the result.
        return added > 0;
    }

    /// <summary>
    /// Places the iso-crossing on the segment between two corners, with three special cases for
    /// near-equal values or a value already at the iso level.
    /// </summary>
    private void InterpolateVertex(ref Vector34 first, ref Vector34 second, double firstValue, double secondValue, ref Vector34 result)
    {
        // When the values are within 1e-5, the ratio below would divide by nearly zero, so the
        // midpoint is used instead.
        if (Math.Abs(firstValue - secondValue) < 1E-05)
        {
            result = (first + second) * 0.5;
        }
        else if (Math.Abs((double)this.IsoLevel - firstValue) < 1E-05)
        {
            // A corner at the iso level yields a point pulled a millionth toward the other corner.
            // Two edges sharing that corner then produce distinct vertices instead of one key.
            result = 0.999999 * first + 1.0000000000287557E-06 * second;
        }
        else if (Math.Abs((double)this.IsoLevel - secondValue) < 1E-05)
        {
            result = 0.999999 * second + 1.0000000000287557E-06 * first;
        }
        else
        {
            // The endpoints are ordered by value, so the same edge interpolates identically from
            // either cube that shares it. Identical dictionary keys then merge the vertex.
            Vector34 lowPoint = first;
            Vector34 highPoint = second;
            double lowValue = firstValue;
            double highValue = secondValue;
            if (secondValue < firstValue)
            {
                lowPoint = second;
                highPoint = first;
                highValue = firstValue;
                lowValue = secondValue;
            }
            // Example: a low value of -0.2 at X 0 and a high value of 0.3 at X 1 with iso 0 give
            // ratio 0.4, so X = 0.4.
            double ratio = ((double)this.IsoLevel - lowValue) / (highValue - lowValue);
            result.X = lowPoint.X + ratio * (highPoint.X - lowPoint.X);
            result.Y = lowPoint.Y + ratio * (highPoint.Y - lowPoint.Y);
            result.Z = lowPoint.Z + ratio * (highPoint.Z - lowPoint.Z);
        }
    }

    /// <summary>
    /// Returns a stable index for a vertex. Exact coordinate matches reuse the existing index, and
    /// new vertices receive the next counter value.
    /// </summary>
    private int GetVertexIndex(Vector34 vertex)
    {
        bool lockTaken = false;
        // The lock is taken only on the parallel path, because there Dictionary and VertexCount
        // are written by several workers at once.
        if (this.useParallel)
        {
            this.spinLock.Enter(ref lockTaken);
        }
        int result = 0;
        // Matching is by exact Vector34 equality, so vertices differing in the last bit get
        // separate indices.
        if (!this.VertexIndices.TryGetValue(vertex, out result))
        {
            this.VertexIndices[vertex] = this.VertexCount;
            this.VertexCount++;
            result = this.VertexCount - 1;
        }
        if (this.useParallel)
        {
            if (lockTaken)
            {
                this.spinLock.Exit();
            }
        }
        return result;
    }

    /// <summary>
    /// ConcurrentBag lets parallel workers add triangles without taking the vertex lock.
    /// </summary>
    public ConcurrentBag<FaceIndices> Triangles = new ConcurrentBag<FaceIndices>();

    /// <summary>
    /// Threshold for the signed distances. It defaults to 0, so the surface lies where the sign
    /// flips between outside (positive) and inside (negative).
    /// </summary>
    public float IsoLevel;

    /// <summary>
    /// Maps each vertex position to its index. Build replaces it with a new dictionary at the start
    /// of each build.
    /// </summary>
    public Dictionary<Vector34, int> VertexIndices;

    /// <summary>
    /// Next free vertex index. It equals the dictionary's Count while the lock discipline holds.
    /// </summary>
    public int VertexCount;

    /// <summary>
    /// Measures only the build phase. ComputeBounds runs before it starts.
    /// </summary>
    public Stopwatch BuildTimer = new Stopwatch();

    private Vector33 minBounds;

    private Vector33 maxBounds;

    private bool useParallel;

    private static readonly object syncRoot = new object();

    /// <summary>
    /// Shared count of slab layers polygonised. Workers update it with Interlocked so progress
    /// reports do not lose increments.
    /// </summary>
    private int processedLayers;

    /// <summary>
    /// Mutable struct field that must be used in place. Copying it would give each copy separate
    /// lock state.
    /// </summary>
    private SpinLock spinLock;

    /// <summary>
    /// Holds the grid parameters, the owner reference and the grouping counter shared by the slab
    /// grouping and the parallel slab builds.
    /// </summary>
    private sealed class ChunkWorker
    {
        public int NextGroup;

        public int GroupSize;

        public double OriginZ;

        public double StepZ;

        public double OriginX;

        public double StepXY;

        public double OriginY;

        public MarchingCubesMesher2 Owner;

        /// <summary>
        /// Example: with GroupSize 6, calls 0 to 5 return group 0, calls 6 to 11 return group 1,
        /// and so on. The counter has to start at 0 before grouping.
        /// </summary>
        internal int SelectGroup(KeyValuePair<float, List<List<Edge2>>> entry)
        {
            return this.NextGroup++ / this.GroupSize;
        }

        /// <summary>
        /// Runs the sequential per-layer algorithm over one slab's layers using the slab's own
        /// planes and winding grid. Emitted geometry goes to the owner's shared collections.
        /// </summary>
        internal void BuildChunk(Slab slab)
        {
            ScratchBuffers scratch = new ScratchBuffers();
            Vector34[] edgeVertices = new Vector34[12];
            int layer = 0;
            int layerIndex = 0;
            int lastLayer = -1;
            int slabIndex = 0;
            foreach (List<List<Edge2>> contours in slab.GetContours())
            {
                // Each slab layer's height maps to a grid layer index the same way as in
                // BuildSequential.
                layer = (int)Math.Round(((double)slab.GetHeights()[slabIndex] - this.OriginZ) / this.StepZ);
                lastLayer = layer;
                // Writes a debug line carrying the grid layer index.
                DrawHub.WriteDebug(StringTable.lkx(-1394791822) + layer.ToString());
                foreach (List<Edge2> contour in contours)
                {
                    foreach (Edge2 edge in contour)
                    {
                        double startX = (edge.A.X - this.OriginX) / this.StepXY;
                        double endX = (edge.B.X - this.OriginX) / this.StepXY;
                        double startY = (edge.A.Y - this.OriginY) / this.StepXY;
                        double endY = (edge.B.Y - this.OriginY) / this.StepXY;
                        int minX = MathHelper.Clamp((int)Math.Min(startX, endX) - this.Owner.GetMargin(), 0, this.Owner.GetCountX() - 1);
                        int maxX = MathHelper.Clamp((int)Math.Max(startX, endX) + this.Owner.GetMargin() + 1, 0, this.Owner.GetCountX() - 1);
                        int minY = MathHelper.Clamp((int)Math.Min(startY, endY) - this.Owner.GetMargin(), 0, this.Owner.GetCountY() - 1);
                        int maxY = MathHelper.Clamp((int)Math.Max(startY, endY) + this.Owner.GetMargin() + 1, 0, this.Owner.GetCountY() - 1);
                        Vector2 direction = edge.B.Xy() - edge.A.Xy();
                        float inverseLength = 1f / Vector2.Dot(direction, direction);
                        float t = 0f;
                        float distance = float.MaxValue;
                        Vector2 point = Vector2.Zero;
                        for (int row = minY; row <= maxY; row++)
                        {
                            point.Y = (float)row * this.Owner.GetCellSize() + this.Owner.GetOrigin().Y;
                            for (int col = minX; col <= maxX; col++)
                            {
                                point.X = (float)col * this.Owner.GetCellSize() + this.Owner.GetOrigin().X;
                                t = Vector2.Dot(point - edge.A.Xy(), direction) * inverseLength;
                                if (t < 0f)
                                {
                                    t = 0f;
                                }
                                if (t > 1f)
                                {
                                    t = 1f;
                                }
                                distance = (edge.A.Xy() + direction * t - point).Length();
                                // Distances accumulate in this slab's current plane, so slabs
                                // never write to each other's distance data.
                                if (distance < slab.GetCurrentDistances()[col][row])
                                {
                                    slab.GetCurrentDistances()[col][row] = distance;
                                }
                            }
                        }
                        // Winding is tallied in a second pass over the same rows. It gives the
                        // same result as the sequential path, which does both in one loop.
                        for (int row = minY; row <= maxY; row++)
                        {
                            if (Math.Abs(endY - startY) != 0.0)
                            {
                                double crossing = startX;
                                if (Math.Abs(endX - startX) > 0.0)
                                {
                                    // Equivalent to dividing by the slope. Example: dx 3.4 and dy
                                    // 3 give 1.133 per row.
                                    double inverseSlope = (endX - startX) / (endY - startY);
                                    crossing = startX + ((double)row - startY) * inverseSlope;
                                }
                                int crossingX = (int)Math.Ceiling(crossing);
                                if (((double)row >= startY && (double)row < endY) || ((double)row > endY && (double)row <= startY))
                                {
                                    if (crossingX < 0)
                                    {
                                        crossingX = 0;
                                    }
                                    if (crossingX < this.Owner.GetCountX())
                                    {
                                        if ((double)row >= startY && (double)row < endY)
                                        {
                                            slab.GetWindingCounts()[crossingX][row]--;
                                        }
                                        else
                                        {
                                            slab.GetWindingCounts()[crossingX][row]++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Same inside-sign and right-edge flip rules as BuildSequential, applied to this
                // slab's plane.
                for (int row = 0; row < this.Owner.GetCountY(); row++)
                {
                    int winding = 0;
                    for (int col = 0; col < this.Owner.GetCountX(); col++)
                    {
                        winding += slab.GetWindingCounts()[col][row];
                        if (winding > 0)
                        {
                            slab.GetCurrentDistances()[col][row] = -slab.GetCurrentDistances()[col][row];
                        }
                    }
                    if (slab.GetCurrentDistances()[this.Owner.GetCountX() - 1][row] < 0f && row > 0 && row < this.Owner.GetCountY() - 1)
                    {
                        bool found = false;
                        for (int col = this.Owner.GetCountX() - 1; !found && col > 0; col--)
                        {
                            if (slab.GetCurrentDistances()[col][row + 1] < 0f || slab.GetCurrentDistances()[col][row - 1] < 0f)
                            {
                                found = true;
                                for (int k = col; k < this.Owner.GetCountX(); k++)
                                {
                                    slab.GetCurrentDistances()[k][row] = -slab.GetCurrentDistances()[k][row];
                                }
                            }
                        }
                    }
                }
                for (int row = 0; row < this.Owner.GetCountY(); row++)
                {
                    for (int col = 0; col < this.Owner.GetCountX(); col++)
                    {
                        float low = slab.GetLowerDistances()[col][row];
                        float high = slab.GetUpperDistances()[col][row];
                        float min = slab.GetCurrentDistances()[col][row];
                        // The first-layer rule runs only in the bottom slab and the last-layer
                        // rule only in the top slab. Every other slab layer uses the middle rules,
                        // which avoids capping surfaces at internal slab boundaries.
                        if (layerIndex < 2 && slab.IsBottom())
                        {
                            if (low == this.Owner.GetFarValue() && high == -this.Owner.GetFarValue())
                            {
                                slab.GetUpperDistances()[col][row] = -0.001f;
                            }
                        }
                        else if (layerIndex == slab.GetContours().Count - 1 && slab.IsTop())
                        {
                            if (min == -this.Owner.GetFarValue() && high == -this.Owner.GetFarValue())
                            {
                                slab.GetCurrentDistances()[col][row] = 0.001f;
                            }
                            if (slab.GetCurrentDistances()[col][row] < 0f)
                            {
                                slab.GetCurrentDistances()[col][row] = 0.001f;
                            }
                        }
                        else
                        {
                            if (low == -this.Owner.GetFarValue() && high == this.Owner.GetFarValue() && min == this.Owner.GetFarValue())
                            {
                                slab.GetUpperDistances()[col][row] = 0.001f;
                            }
                            if (low == this.Owner.GetFarValue() && high == -this.Owner.GetFarValue() && min == -this.Owner.GetFarValue())
                            {
                                slab.GetLowerDistances()[col][row] = 0.001f;
                            }
                        }
                    }
                }
                // The bottom slab emits from its second layer, as the sequential path does. Other
                // slabs wait until their fourth layer, so their leading overlap layers only seed
                // the planes.
                if ((layerIndex > 0 && slab.IsBottom()) || layerIndex > 2)
                {
                    for (int row = 0; row < this.Owner.GetCountY() - 1; row++)
                    {
                        this.Owner.LoadCell(scratch, 0, row, layer - 2, slab.GetLowerDistances(), slab.GetUpperDistances());
                        this.Owner.Polygonise(scratch, edgeVertices);
                        for (int col = 1; col < this.Owner.GetCountX() - 1; col++)
                        {
                            this.Owner.AdvanceCell(scratch, col, row, layer - 2, slab.GetLowerDistances(), slab.GetUpperDistances());
                            this.Owner.Polygonise(scratch, edgeVertices);
                        }
                    }
                    // Progress counts only the layers that emitted cells, so the total across
                    // slabs can differ from the layer count.
                    int done = Interlocked.Increment(ref this.Owner.processedLayers);
                    ProgressReporter.ReportPercent(done * 100 / this.Owner.GetVolume().GetLowerCurves().Count, ResourceStrings.MeshingLayer() + StringTable.lkx(-1394820649) + done.ToString() + StringTable.lkx(-1394826796) + this.Owner.GetVolume().GetLowerCurves().Count.ToString());
                }
                // Same plane shift as the sequential path, applied to this slab's lower, upper and
                // current planes and its winding grid.
                ArrayUtil.mjc(slab.GetUpperDistances(), slab.GetLowerDistances());
                ArrayUtil.mjc(slab.GetCurrentDistances(), slab.GetUpperDistances());
                ArrayUtil.mjb(slab.GetCurrentDistances(), this.Owner.GetFarValue());
                ArrayUtil.mjb(slab.GetWindingCounts(), (short)0);
                layerIndex++;
                slabIndex++;
            }
            // Closing pass over the cells just below this slab's last layer. The next slab's extra
            // leading layers are meant to cover the cells near this overlap.
            for (int row = 0; row < this.Owner.GetCountY() - 1; row++)
            {
                this.Owner.LoadCell(scratch, 0, row, lastLayer - 1, slab.GetLowerDistances(), slab.GetUpperDistances());
                this.Owner.Polygonise(scratch, edgeVertices);
                for (int col = 1; col < this.Owner.GetCountX() - 1; col++)
                {
                    this.Owner.AdvanceCell(scratch, col, row, lastLayer - 1, slab.GetLowerDistances(), slab.GetUpperDistances());
                    this.Owner.Polygonise(scratch, edgeVertices);
                }
            }
        }
    }
}
