/*
 * Cuts a triangle mesh with planes of constant Z and turns each cut into closed 2D contours, kept
 * as one list per level. Configure spaces the planes evenly, while ConfigureFromSamples takes
 * plane heights from a slice list and a lookup indexed by Z times 1000. Both transform the
 * vertices, nudge any vertex lying on a plane, work out the level range and bucket triangles by
 * the levels they span, then call SliceLevels. Per level, SliceLevel cuts triangles into segments,
 * ChainEdges links and orients them, JoinChains bridges open chains, and AddContour stores the
 * results. PostProcess then links each level to its neighbors using the sliced vertices, so
 * ClearCaches, which drops those vertices, belongs after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;

sealed class ContourBuilder
{
    /// <summary>
    /// Passed to every Contour that AddContour builds.
    /// </summary>
    public Guid                                 Id;

    private int                                 jobIndex;
    private int                                 versionIndex;
                                                
    /// <summary>
    /// The mesh is read for its vertices, triangles, neighbor indices, transform and 2D face
    /// normals; a clone made by CloneWithOffset shares the same instance.
    /// </summary>
    private Mesh2                               mesh;
    /// <summary>
    /// Holds one entry per mesh vertex, in the mesh's vertex order: the transformed position in
    /// double precision, possibly nudged off a plane. Triangle corner indices point into this
    /// array.
    /// </summary>
    private Vector34[]                          slicedVertices;
    /// <summary>
    /// Read with an edge's firstFaceIndex when orienting chains, and handed whole to
    /// SliceEdge.IsIntersectedBy.
    /// </summary>
    private Vector2[]                           faceNormals;
                                                
    /// <summary>
    /// Starts at double.MinValue and is combined with Vector34.Max, so after a transform pass it
    /// holds the component-wise maximum of the valid vertices.
    /// </summary>
    private Vector34                            minBound;
    /// <summary>
    /// Starts at double.MaxValue and is combined with Vector34.Min, so it ends up holding the
    /// component-wise minimum. Its Z is therefore the lowest vertex height.
    /// </summary>
    private Vector34                            maxBound;
    /// <summary>
    /// Built from maxBound as the low corner and minBound as the high corner.
    /// </summary>
    private BoundingBox2                        bounds;
                                                
    /// <summary>
    /// In uniform mode this is the lowest plane number and maxLevel the highest. In sample mode
    /// both are indexes into layerSlices. Contour array index i always stands for level minLevel +
    /// i.
    /// </summary>
    private int                                 minLevel;
    private int                                 maxLevel;
    private double                              minValue;
    private double                              maxValue;
    /// <summary>
    /// Plane spacing in uniform mode. Planes lie at k * layerHeight + layerOffset for integer k.
    /// </summary>
    private double                              layerHeight;
    private double                              layerOffset;
    /// <summary>
    /// One thousandth of the layer height, or of the thinnest slice in sample mode. It is both the
    /// band in which a vertex counts as lying on a plane and the distance it is pushed.
    /// </summary>
    private double                              epsilon;

    private int                                 levelCount;
                                                
    private bool                                loadBackup;
    private bool                                useBackup;
    private float                               simplifyTolerance;

    /// <summary>
    /// The default of -1 means no override; only a positive value below the computed level count
    /// takes effect.
    /// </summary>
    public int                                  levelCountOverride = -1;
    /// <summary>
    /// When set, AddContour records on each contour the set of triangle indices its edges came
    /// from.
    /// </summary>
    public bool                                 trimIndices;

    private List<LayerSlice>                    layerSlices;
    /// <summary>
    /// Chooses between spaced planes and layerSlices heights in SliceLevels and SliceLevel. It also
    /// decides how levelTriangles is indexed.
    /// </summary>
    private bool                                uniformLayers;

    /// <summary>
    /// In uniform mode it has levelCount lists indexed by level - minLevel. In sample mode it has
    /// one list per slice, indexed by absolute slice index. SliceLevel picks the index to match.
    /// </summary>
    private List<int>[]                         levelTriangles;
    /// <summary>
    /// Indexed from 0 to levelCount - 1. Each list is written only by the slicing of its own level.
    /// </summary>
    private List<Contour>[]                     contours;

    private bool                                auxiliary;
    private bool                                simplify;

    /// <summary>
    /// These timers are started and stopped around stages and are never reset here, so they
    /// accumulate across calls and across levels.
    /// </summary>
    public Stopwatch                            sampleTimer = new Stopwatch();
    public Stopwatch                            traceTimer = new Stopwatch();
    public Stopwatch                            closeTimer = new Stopwatch();
    public Stopwatch                            idleTimer = new Stopwatch();
    public Stopwatch                            buildTimer = new Stopwatch();
    public Stopwatch                            cellTimer = new Stopwatch();
                                                
                                                
    /// <summary>
    /// Bounds start at opposite extremes so the first valid vertex replaces them in the Max and Min
    /// passes.
    /// </summary>
    public                                      ContourBuilder(Guid id, Mesh2 sourceMesh, bool isAuxiliary = false)
    {
        Id = id;

        SetMinBound(new Vector34(double.MinValue));
        SetMaxBound(new Vector34(double.MaxValue));
        SetAuxiliary(isAuxiliary);
        SetMesh(sourceMesh);
    }



    private Mesh2                               GetMesh()
    {
        return mesh;
    }
    private void                                SetMesh(Mesh2 value)
    {
        mesh = value;
    }
    private Vector34[]                          GetSlicedVertices()
    {
        return slicedVertices;
    }
    private void                                SetSlicedVertices(Vector34[] value)
    {
        slicedVertices     = value;
    }
    private Vector2[]                           GetFaceNormals()
    {
        return faceNormals;
    }
    private void                                SetFaceNormals(Vector2[] value)
    {
        faceNormals     = value;
    }
    public Vector34                             GetMinBound()
    {
        return minBound;
    }
    public void                                 SetMinBound(Vector34 value)
    {
        minBound     = value;
    }
    public Vector34                             GetMaxBound()
    {
        return maxBound;
    }
    public void                                 SetMaxBound(Vector34 value)
    {
        maxBound     = value;
    }
    public BoundingBox2                         GetBounds()
    {
        return bounds;
    }
    public void                                 SetBounds(BoundingBox2 value)
    {
        bounds     = value;
    }
    public int                                  GetMinLevel()
    {
        return minLevel;
    }
    public void                                 SetMinLevel(int value)
    {
        minLevel     = value;
    }
    public int                                  GetMaxLevel()
    {
        return maxLevel;
    }
    public void                                 SetMaxLevel(int value)
    {
        maxLevel     = value;
    }
    public double                               GetMinValue()
    {
        return minValue;
    }
    public void                                 SetMinValue(double value)
    {
        minValue     = value;
    }
    public double                               GetMaxValue()
    {
        return maxValue;
    }
    public void                                 SetMaxValue(double value)
    {
        maxValue     = value;
    }
    private double                              GetLayerHeight()
    {
        return layerHeight;
    }
    private void                                SetLayerHeight(double value)
    {
        layerHeight     = value;
    }
    private double                              GetLayerOffset()
    {
        return layerOffset;
    }
    private void                                SetLayerOffset(double value)
    {
        layerOffset     = value;
    }
    private double                              GetEpsilon()
    {
        return epsilon;
    }
    private void                                SetEpsilon(double value)
    {
        epsilon     = value;
    }
    public int                                  GetLevelCount()
    {
        return levelCount;
    }
    public void                                 SetLevelCount(int value)
    {
        levelCount     = value;
    }
    private List<int>[]                         GetLevelTriangles()
    {
        return levelTriangles;
    }
    private void                                SetLevelTriangles(List<int>[] value)
    {
        levelTriangles     = value;
    }
    public List<Contour>[]                      GetContours()
    {
        return contours;
    }
    public void                                 SetContours(List<Contour>[] value)
    {
        contours     = value;
    }
    private bool                                GetAuxiliary()
    {
        return auxiliary;
    }
    private void                                SetAuxiliary(bool value)
    {
        auxiliary     = value;
    }
    public bool                                 GetSimplify()
    {
        return simplify;
    }
    public void                                 SetSimplify(bool value)
    {
        simplify     = value;
    }

    /// <summary>
    /// Sums the point counts over every contour of every level. Before Configure or
    /// ConfigureFromSamples has run, contours is null and the foreach throws
    /// NullReferenceException.
    /// </summary>
    public int                                  CountVertices()
    {
        int total = 0;

        foreach (var level in GetContours())
        {
            foreach (var contour in level)
            {
                total += contour.Points.Count;
            }
        }

        return total;
    }
    /// <summary>
    /// Turns a contour array index into an absolute level number; with minLevel 3, index 0 gives
    /// level 3.
    /// </summary>
    public int                                  GetLevelOffset(int level)
    {
        return level + GetMinLevel();
    }
        
    /// <summary>
    /// MemberwiseClone is shallow, so the clone shares the mesh, sliced vertices, level triangles,
    /// slices and stopwatches with this builder. The bounds box is cloned before Translate so this
    /// builder's box does not move, and its Z shift is zero. The contour arrays and lists are
    /// rebuilt, with each contour replaced by its CloneOffset copy under the new id.
    /// </summary>
    public ContourBuilder                       CloneWithOffset(Guid id, Point2D offset)
    {
        ContourBuilder clone = (ContourBuilder)MemberwiseClone();

        clone.SetMinBound       (GetMinBound() + new Vector34(offset));
        clone.SetMaxBound       (GetMaxBound() + new Vector34(offset));
        clone.SetBounds         (GetBounds().Clone());
        clone.GetBounds().      Translate(new Vector33((float)(offset.X), (float)(offset.Y), 0));

        clone.SetContours(new List<Contour>[GetContours().Length]);
        for (int i = 0; i < GetContours().Length; i++)
        {
            clone.GetContours()[i] = new List<Contour>(GetContours()[i].Count);

            foreach (var contour in GetContours()[i])
            {
                var moved  = contour.CloneOffset(id, offset);
                clone.GetContours()[i].Add(moved);
            }
        }

        return clone;
    }

    /// <summary>
    /// The order of steps matters. Spacing, offset and epsilon are set before TransformVertices,
    /// which reads them. The level range is computed after TransformVertices, which fills the
    /// bounds. The per-level lists are created before FillLevelTriangles and SliceLevels write into
    /// them. Example: height 1 and Z from 0.2 to 3.1 give planes at 0.5, 1.5 and 2.5, so minLevel
    /// 0, maxLevel 2 and three levels.
    /// </summary>
    public void                                 Configure(bool backup, bool restore, float tolerance, Func<bool> cancel, int job, int version, float height)
    {
        uniformLayers       = true;
        loadBackup          = restore;
        useBackup           = backup;
        simplifyTolerance   = tolerance;
        jobIndex            = job;
        versionIndex        = version;

        SetEpsilon(height / 1000);
        SetLayerHeight(height);
        // The half-spacing offset puts planes at 0.5h, 1.5h, 2.5h and so on; with h = 0.2, the
        // planes lie at 0.1, 0.3 and 0.5.
        SetLayerOffset(height / 2);

        TransformVertices();

        // Ceiling over the lowest Z and Floor over the highest Z keep only planes inside the
        // model's height. With h = 1 and Z in [0.2, 3.1], this gives Ceiling(-0.3) = 0 and
        // Floor(2.6) = 2.
        SetMinLevel((int)Math.Ceiling((GetMaxBound().Z - GetLayerOffset()) / GetLayerHeight()));
        SetMaxLevel((int)Math.Floor((GetMinBound().Z - GetLayerOffset()) / GetLayerHeight()));
        SetLevelCount(GetMaxLevel() - GetMinLevel() + 1);

        // These are the heights of the first and last planes; SliceLevels derives every plane
        // height as minValue + i * layerHeight.
        SetMinValue(GetMinLevel() * GetLayerHeight() + GetLayerOffset());
        SetMaxValue(GetMaxLevel() * GetLayerHeight() + GetLayerOffset());

        // When no plane falls inside the model's height, an empty contour array is set, so later
        // callers such as CountVertices and SetStrokeWidth see no levels rather than null.
        if (GetLevelCount() < 1)
        {
            SetContours(new List<Contour>[0]);
            return;
        }

        // The override shortens the arrays after minLevel and maxLevel are fixed. Levels beyond the
        // override are never sliced; an override above the level count is not applied.
        if (levelCountOverride > 0 && levelCountOverride < GetLevelCount())
        {
            SetLevelCount(levelCountOverride);
        }

        SetContours(new List<Contour>[GetLevelCount()]);
        SetLevelTriangles(new List<int>[GetLevelCount()]);

        for (int i = 0; i < GetLevelCount(); i++)
        {
            GetLevelTriangles()[i] = new List<int>();

            GetContours()[i] = new List<Contour>();
        }

        FillLevelTriangles();


        var watch = new Stopwatch();
        watch.Start();

        // This runs the per-level slicing; contours are complete once it returns.
        SliceLevels(cancel);

        watch.Start();
        DrawHub.WriteDebug("Meshing took: " + watch.ElapsedMilliseconds.ToString() + " milliseconds");
    }

        
    /// <summary>
    /// Moves every vertex by the mesh transform into double precision and pushes vertices within
    /// epsilon of a plane off it. SliceLevel uses strict comparisons, so a corner exactly at a
    /// plane height would not register a crossing on its edges. The bounds and the 2D face normals
    /// are also gathered here.
    /// </summary>
    private void                                TransformVertices()
    {
        SetSlicedVertices(new Vector34[GetMesh().GetVertices().Length]);

        Vector34 vertex;

        int index;

        List<int> invalid = new List<int>();

        Matrix4 transform = GetMesh().GetTransform(false);

        int calculated = 0;
        int missed = 0;

        double level;

        for (index = 0; index < GetMesh().GetVertices().Length; index++)
        {
            vertex      = PointConverter.ToDouble(Vector33.Transform(GetMesh().GetVertices()[index], transform));
            
            // Example with h = 1, offset 0.5 and epsilon 0.001: Z = 1.5 leaves remainder 0, the
            // nearest plane is 1.5, and Z is not above it, so Z becomes 1.499. Z = 1.5004 leaves
            // remainder 0.0004 and is above the plane, so it becomes 1.5014.
            if (Math.Abs((vertex.Z - GetLayerOffset()) % GetLayerHeight()) < GetEpsilon())
            {
                level   = (int)Math.Round((vertex.Z - GetLayerOffset()) / GetLayerHeight()) * GetLayerHeight() + GetLayerOffset();

                if (vertex.Z > level)
                {
                    vertex = new Vector34(vertex.X, vertex.Y, vertex.Z + GetEpsilon());
                }
                else
                {
                    vertex = new Vector34(vertex.X, vertex.Y, vertex.Z - GetEpsilon());
                }
                
            }
            
            GetSlicedVertices()[index] = vertex;
            
            // Vertices whose Z is NaN are still stored but are kept out of the bounds.
            if (!double.IsNaN(vertex.Z))
            {
                SetMinBound(Vector34.Max(GetMinBound(), vertex));
                SetMaxBound(Vector34.Min(GetMaxBound(), vertex));
            }
            else
            {
                invalid.Add(index);
            }
        }
        
        cellTimer.Start();
        SetFaceNormals(GetMesh().GetFaceNormals2D());
        cellTimer.Stop();

        DrawHub.WriteDebug("I have calculated " + calculated.ToString());
        DrawHub.WriteDebug("We did not intersect " + missed.ToString());

        // The 2D box spans from the lowest corner (maxBound) to the highest (minBound).
        SetBounds(new BoundingBox2(( PointConverter.ToFloat(GetMaxBound()) ),
                                   ( PointConverter.ToFloat(GetMinBound()) )));
    }
    /// <summary>
    /// Adds each triangle to every level whose plane lies between its lowest and highest corner Z.
    /// Example with h = 1 and offset 0.5: corners spanning 0.7 to 2.2 give Ceiling(0.2) = 1 and
    /// Floor(1.7) = 1, so only the plane at 1.5. A triangle lying between two planes gets a first
    /// level above its last, and no level at all.
    /// </summary>
    private void                                FillLevelTriangles()
    {
        int                     triangle;

        double                  lowest;
        double                  highest;

        int                     level;
        int                     corner;

        double                  height;

        int                     index;

        double                  inverseHeight = 1 / GetLayerHeight();

        double                  minZ          = GetMaxBound().Z;
        double                  maxZ          = GetMinBound().Z;

        for (triangle = 0; triangle < GetMesh().GetTriangles().Length; triangle++)
        {
            lowest      = double.MaxValue;
            highest     = double.MinValue;

            for (corner = 0; corner < 3; corner++)
            {
                height = GetSlicedVertices()[GetMesh().GetTriangles()[triangle].Vertices[corner]].Z;

                if (height < lowest)
                {
                    lowest      = height;
                }

                if (height > highest)
                {
                    highest     = height;
                }
            }

            if (lowest < minZ)
            {
                minZ            = lowest;
            }

            if (highest > maxZ)
            {
                maxZ            = highest;
            }

            int firstLevel      = (int)Math.Ceiling((lowest - GetLayerOffset()) * inverseHeight);
            int lastLevel       = (int)Math.Floor((highest - GetLayerOffset()) * inverseHeight);

            for (level = firstLevel; level <= lastLevel; level++)
            {
                int id = level - GetMinLevel();

                // Levels past the end of the array are skipped; the array is shorter than the full
                // range when levelCountOverride has cut it.
                if (GetLevelTriangles().Length > id)
                {
                    GetLevelTriangles()[level - GetMinLevel()].Add(triangle);
                }
            }
        }

        for (index = 0; index < GetLevelCount(); index++)
        {
            GetLevelTriangles()[index].TrimExcess();
        }
    }

    /// <summary>
    /// Works like Configure, but plane heights come from slices, and slice indexes stand in for
    /// plane numbers. lookup is indexed by Z * 1000 truncated. Its X, Y and Z fields are read as a
    /// slice index, a following slice and a preceding slice, each -1 when absent. levelTriangles is
    /// sized by slice count before FillSampleTriangles, because that method indexes it by absolute
    /// slice. FillSampleTriangles also sets minLevel, maxLevel and levelCount, which the checks
    /// below rely on.
    /// </summary>
    public void                                 ConfigureFromSamples(bool backup, bool restore, float tolerance, Func<bool> cancel, int job, int version, float height, List<LayerSlice> slices, IntPoint3[] lookup)
    {
        uniformLayers       = false;
        
        layerSlices         = slices;
        // The thinnest slice sets epsilon, so the nudge never exceeds a thousandth of any slice's
        // thickness.
        SetEpsilon(slices.Min(vs => vs.SizeZ) / 1000);

        loadBackup          = restore;
        useBackup           = backup;
        simplifyTolerance   = tolerance;
        jobIndex            = job;
        versionIndex        = version;

        SetLevelTriangles(new List<int>[slices.Count]);

        for (int i = 0; i < slices.Count; i++)
        {
            GetLevelTriangles()[i] = new List<int>();
        }

        TransformVerticesToSamples(lookup);
        FillSampleTriangles(lookup);

        if (GetLevelCount() < 1)
        {
            SetContours(new List<Contour>[0]);
            return;
        }

        // Only a shorter override is applied: the level triangles and slices end at maxLevel.
        if (levelCountOverride > 0 && levelCountOverride < GetLevelCount())
        {
            SetLevelCount(levelCountOverride);
        }

        SetContours(new List<Contour>[GetLevelCount()]);
        
        for (int i = 0; i < GetLevelCount(); i++)
        {
            GetContours()[i] = new List<Contour>();
        }
                
        var watch = new Stopwatch(); watch.Start();

        SliceLevels(cancel);

        watch.Start();
        DrawHub.WriteDebug("Meshing took: " + watch.ElapsedMilliseconds.ToString() + " milliseconds");
    }
    /// <summary>
    /// Same pass as TransformVertices, except that the plane a vertex is tested against is found
    /// through the lookup. Example: Z = 2.3456 gives sample 2345. The slice stored at sample 2346
    /// is preferred when present; otherwise the one at 2345 is used.
    /// </summary>
    private void                                TransformVerticesToSamples(IntPoint3[] lookup)
    {
        SetSlicedVertices(new Vector34[GetMesh().GetVertices().Length]);

        Vector34                                vertex;
        int                                     index;
        int                                     sample;
        int                                     slice;
        int                                     nextSlice;
        float                                   sliceHeight;

        List<int> invalid                       = new List<int>();

        Matrix4                                 transform = GetMesh().GetTransform(false);

        int                                     nextSample;
        int                                     calculated = 0;
        int                                     missed = 0;

        for (index = 0; index < GetMesh().GetVertices().Length; index++)
        {
            vertex      = PointConverter.ToDouble(Vector33.Transform(GetMesh().GetVertices()[index], transform));
            
            sample      = (int)(vertex.Z * 1000);
            nextSample  = sample + 1;

            slice       = -1;
            nextSlice   = -1;

            // Samples outside the lookup leave both slices at -1, so the vertex is stored without
            // any nudge.
            if (lookup.Length > sample && sample > -1)
            {
                slice   = lookup[sample].X;

                if (lookup.Length > nextSample)
                {
                    nextSlice = lookup[sample + 1].X;
                }
            }

            if (slice > -1 || nextSlice > -1)
            {
                if (nextSlice > -1)
                {
                    slice       = nextSlice;
                }

                sliceHeight = layerSlices[slice].Height;

                // Only a vertex within epsilon of the chosen slice's height is pushed, upward when
                // above it and downward otherwise.
                if (Math.Abs(sliceHeight - vertex.Z) < GetEpsilon())
                {
                    if (vertex.Z > sliceHeight)
                    {
                        vertex = new Vector34(vertex.X, vertex.Y, vertex.Z + GetEpsilon());
                    }
                    else
                    {
                        vertex = new Vector34(vertex.X, vertex.Y, vertex.Z - GetEpsilon());
                    }
                }
            }
            
            GetSlicedVertices()[index] = vertex;
            
            if (!double.IsNaN(vertex.Z))
            {
                SetMinBound(Vector34.Max(GetMinBound(), vertex));
                SetMaxBound(Vector34.Min(GetMaxBound(), vertex));
            }
            else
            {
                invalid.Add(index);
            }
        }

        cellTimer.Start();
        SetFaceNormals(GetMesh().GetFaceNormals2D());
        cellTimer.Stop();

        DrawHub.WriteDebug("I have calculated " + calculated.ToString());
        DrawHub.WriteDebug("We did not intersect " + missed.ToString());

        SetBounds(new BoundingBox2(( PointConverter.ToFloat(GetMaxBound()) ),
                                   ( PointConverter.ToFloat(GetMinBound()))));
    }
    /// <summary>
    /// Finds, for each triangle, the first slice above its lowest corner and the last slice below
    /// its highest corner. It adds the triangle to every slice between them and widens minLevel and
    /// maxLevel to the slices touched. The sentinels below let the first triangle set both.
    /// </summary>
    private void                                FillSampleTriangles(IntPoint3[] lookup)
    {
        SetMinLevel(int.MaxValue);
        SetMaxLevel(int.MinValue);

        int                     slice, triangle, lowSample, highSample;

        double                  lowest, highest;
        int                     corner;
        double                  height;

        for (triangle = 0; triangle < GetMesh().GetTriangles().Length; triangle++)
        {
            lowest = double.MaxValue;
            highest = double.MinValue;

            for (corner = 0; corner < 3; corner++)
            {
                height = GetSlicedVertices()[GetMesh().GetTriangles()[triangle].Vertices[corner]].Z;

                if (height < lowest)
                {
                    lowest      = height;
                }

                if (height > highest)
                {
                    highest     = height;
                }
            }

            // The corner heights are mapped to lookup samples the same way as vertices. Example:
            // corners 4.8 to 5.3 with a 5000-entry lookup give samples 4800 and 5300, and the
            // upper one is clamped to 4999.
            lowSample = (int)(lowest * 1000);
            highSample = (int)(highest * 1000);

            if (lowSample < 0)
            {
                lowSample = 0;
            }

            // Only triangles whose sample range overlaps the lookup are bucketed; the rest reach
            // no slice.
            if (highSample >= 0 && lowSample <= lookup.Length - 1)
            {
                if (highSample > lookup.Length - 1)
                {
                    highSample = lookup.Length - 1;
                }

                int firstSlice = -1;
                int lastSlice = -1;

                slice = lookup[lowSample].X;

                // The slice recorded at the low sample counts only if it lies above the lowest
                // corner; otherwise the following slice (Y) is taken. With no following slice the
                // triangle is skipped.
                if (slice != -1 && layerSlices[slice].Height > lowest)
                {
                    firstSlice = slice;
                }
                else
                {
                    int next = lookup[lowSample].Y;

                    if (next == -1)
                    {
                        continue;
                    }

                    firstSlice = next;
                }

                slice = lookup[highSample].X;

                // The slice at the high sample counts only if it lies below the highest corner;
                // otherwise the preceding slice (Z) is taken. With none, the triangle is skipped.
                if (slice != -1 && layerSlices[slice].Height < highest)
                {
                    lastSlice = slice;
                }
                else
                {
                    int previous = lookup[highSample].Z;

                    if (previous == -1)
                    {
                        continue;
                    }

                    lastSlice = previous;
                }

                for (int i = firstSlice; i <= lastSlice; i++)
                {
                    GetLevelTriangles()[i].Add(triangle);
                }

                SetMinLevel(Math.Min(GetMinLevel(), firstSlice));
                SetMaxLevel(Math.Max(GetMaxLevel(), lastSlice));
            }
        }

        // When no triangle reached any slice, the level count is left untouched. On a fresh
        // builder it is 0, so ConfigureFromSamples then sets an empty contour array.
        if (GetMinLevel() == int.MaxValue && GetMaxLevel() == int.MinValue)
        {
            return;
        }

        SetLevelCount(GetMaxLevel() - GetMinLevel() + 1);

        SetMinValue(layerSlices[GetMinLevel()].Height);
        SetMaxValue(layerSlices[GetMaxLevel()].Height);

        for (int i = 0; i < GetLevelCount(); i++)
        {
            GetLevelTriangles()[i]?.TrimExcess();
        }
    }

    /// <summary>
    /// Builds the backup path only when backups are on, then hands ParallelRunner a body for level
    /// indexes 0 to levelCount - 1. Each body computes its plane height and slices that level. When
    /// a tolerance is set, it also simplifies that level's contours. Each body appends only to its
    /// own level's contour list.
    /// </summary>
    private void                                SliceLevels(Func<bool> cancel)
    {
        string path = ResourceStrings.GetDataFolder();

        if (useBackup)
        {
            // The suffix comes from the string table. Job and version numbers keep separate runs
            // in separate folders.
            path = path + "Backup/Meshing/" + jobIndex.ToString() + "/V" + versionIndex.ToString() + StringTable.GetString(-1394820685);
        }

        ParallelRunner.Run(
            useBackup, loadBackup,
            path, cancel, 0, GetLevelCount(),
            (level, state) =>
               {
                   double height = 0;

                   if (uniformLayers)
                   {
                        // The uniform plane height is minValue + level * layerHeight. In sample
                        // mode the height is that of slice minLevel + level.
                        height = GetMinValue() + level * GetLayerHeight();
                   }
                   else
                   {
                        height = layerSlices[GetMinLevel() + level].Height;
                   }

                   SliceLevel(height, level);

                   // Douglas-Peucker replaces each contour's points with a reduced polyline within
                   // simplifyTolerance; a zero or negative tolerance keeps every point.
                   if (simplifyTolerance > 0)
                   {
                       foreach (var contour in GetContours()[level])
                       {
                           contour.Points = PolylineTools.SimplifyDouglasPeucker(contour.Points, simplifyTolerance);
                       }
                   }
               });
    }

    /// <summary>
    /// Assigns the given width to the Layer member of every contour on every level; this needs the
    /// contour array to be set.
    /// </summary>
    public void                                 SetStrokeWidth(int width)
    {
        foreach (var level in GetContours())
        {
            foreach (var contour in level)
            {
                contour.Layer = width;
            }
        }
    }

    /// <summary>
    /// Cuts every triangle bucketed for this level with the plane at the given height, giving one
    /// segment per triangle that crosses it. Corner edges are tested in the order 0-1, 1-2 and 2-0,
    /// and the first crossing found becomes the start. Each crossing records the neighbor stored at
    /// that edge's position in Neighbors. The segments are trimmed to those found and passed to
    /// ChainEdges.
    /// </summary>
    private void                                SliceLevel(double height, int level)
    {
        sampleTimer.Start();

        Vector34 first, second, third;
        int count;
        
        SliceEdge[] edges;
        int triangle;


        bool hasStart = false;
        bool hasEnd = false;

        int startNeighbor = -1;
        int endNeighbor = -1;
        Vector34 start = Vector34.Origin;
        Vector34 end = Vector34.Origin;
        first = Vector34.Origin;
        second = Vector34.Origin;
        third = Vector34.Origin;

        // In sample mode levelTriangles is indexed by absolute slice, so the level number is used.
        // In uniform mode it is indexed relative to minLevel, so the array index is used.
        int index           = GetLevelOffset(level);

        if (uniformLayers)
        {
            index = level;
        }

        int total           = GetLevelTriangles()[index].Count;
        count               = 0;
        edges               = new SliceEdge[total];

        for (int i = 0; i < total; i++)
        {
            triangle    = GetLevelTriangles()[index][i];
            first       = GetSlicedVertices()[GetMesh().GetTriangles()[triangle].Vertices[0]];
            second      = GetSlicedVertices()[GetMesh().GetTriangles()[triangle].Vertices[1]];
            third       = GetSlicedVertices()[GetMesh().GetTriangles()[triangle].Vertices[2]];

            hasStart    = false;
            hasEnd      = false;

            // Both comparisons are strict, so an edge touching the plane only at a corner does not
            // count. The nudging in the transform passes keeps corners off the plane.
            if (first.Z > height && second.Z < height ||
                second.Z > height && first.Z < height)
            {
                // Linear interpolation along the edge. With first.Z = 0, second.Z = 2 and height
                // 0.5, the factor is 0.25, so the point lies a quarter of the way from first to
                // second.
                start           = first + (second - first) * (height - first.Z) / (second.Z - first.Z);
                hasStart        = true;
                startNeighbor   = GetMesh().GetTriangles()[triangle].Neighbors[0];
            }

            if (second.Z > height && third.Z < height ||
                third.Z > height && second.Z < height)
            {
                // When edge 0-1 already gave the start, edge 1-2 gives the end. Otherwise edge 1-2
                // gives the start and edge 2-0 may give the end.
                if (hasStart)
                {
                    hasEnd          = true;
                    end             = second + (third - second) * (height - second.Z) / (third.Z - second.Z);
                    endNeighbor     = GetMesh().GetTriangles()[triangle].Neighbors[1];
                }
                else
                {
                    hasStart        = true;
                    start           = second + (third - second) * (height - second.Z) / (third.Z - second.Z);
                    startNeighbor   = GetMesh().GetTriangles()[triangle].Neighbors[1];
                }
            }

            if (!hasEnd)
            {
                if (third.Z > height && first.Z < height ||
                    first.Z > height && third.Z < height)
                {
                    end             = third + (first - third) * (height - third.Z) / (first.Z - third.Z);
                    hasEnd          = true;
                    endNeighbor     = GetMesh().GetTriangles()[triangle].Neighbors[2];
                }
            }

            // A triangle crossing the plane yields exactly two crossings. A triangle with fewer
            // yields no segment and is not counted.
            if (hasStart && hasEnd)
            {
                edges[count].Set(start.ToPoint2D(), end.ToPoint2D(), triangle, startNeighbor, endNeighbor);

                // The segment's direction is checked against the 2D face normals through
                // IsIntersectedBy, and Reverse is called on the stored segment when the check
                // fails.
                if (!edges[count].IsIntersectedBy(GetFaceNormals()))
                {
                    edges[count].Reverse();
                }

                count++;
            }
        }

        sampleTimer.Stop();

        // Copies only the filled part so that ChainEdges sees no default entries.
        if (count < edges.Length)
        {
            if (edges.Length != 0)
            {
                SliceEdge[] trimmed = new SliceEdge[count];

                System.Array.Copy(edges, 0, trimmed, 0, count);

                edges = trimmed;
            }
        }

        ChainEdges(edges, height, level);
    }

    /// <summary>
    /// Links segments into chains by walking from triangle to neighbor. Edges are looked up by
    /// firstFaceIndex. A walk goes forward through thirdFaceIndex, and backward through
    /// secondFaceIndex from the seed once the forward walk ends. Chains that close on themselves
    /// become contours at once. Longer open chains go to JoinChains. Chains of one or two edges are
    /// not turned into contours.
    /// </summary>
    private void                                ChainEdges(SliceEdge[] edges, double height, int level)
    {
        traceTimer.Start();

        List<SliceEdge>                         chain;
        int                                     next;
        SliceEdge                               edge;
        Dictionary<int, SliceEdge>              byTriangle = new Dictionary<int, SliceEdge>();

        int                                     previous;
        SliceEdge                               current;
        SliceEdge                               seed;
        int                                     winding;
        int                                     seedTriangle;
        bool                                    backwards;

        List<List<SliceEdge>>                   openChains = new List<List<SliceEdge>>();

        List<SliceEdge>                         leftovers  = new List<SliceEdge>();


        // Edges with neither neighbor link cannot be chained and are set aside. Dictionary.Add
        // throws on a repeated key. Each triangle gives at most one segment per level, so keys
        // stay unique as long as the level's triangle list has no repeats.
        for (int i = 0; i < edges.Length; i++)
        {
            if (edges[i].secondFaceIndex != -1 ||
                edges[i].thirdFaceIndex != -1)
            {
                byTriangle.Add(edges[i].firstFaceIndex, edges[i]);
            }
            else
            {
                leftovers.Add(edges[i]);
            }
        }
            
        while (byTriangle.Count > 0)
        {
            chain       = new List<SliceEdge>();
            // The seed is whichever entry the dictionary enumerates first; Reverse is called on it
            // when it has no forward link.
            seed        = byTriangle.First().Value;
            if (seed.thirdFaceIndex == -1)
            {
                seed.Reverse();
            }
            seedTriangle    = seed.firstFaceIndex;
            previous        = seedTriangle;
            int other       = seed.secondFaceIndex;
            next            = seed.thirdFaceIndex;

            byTriangle.Remove(seedTriangle);
            chain.Add(seed);
                       
            backwards   = false;
            
            while (true)
            {
                // When the forward walk runs out, it restarts once from the seed through the
                // seed's backward link. A second dead end, or a seed with no backward link, ends
                // the chain.
                if (next == -1 ||
                    !byTriangle.ContainsKey(next))
                {
                    if (backwards || other == -1)
                    {
                        break;
                    }
                    else
                    {
                        next = other;
                        previous = seedTriangle;
                        backwards = true;
                    }
                }
                else
                {
                    edge = byTriangle[next];
                    // An edge whose links point the wrong way for the current direction ends the
                    // chain. Going forward, the next edge must point back to the current triangle
                    // through secondFaceIndex; going backward, through thirdFaceIndex.
                    if (edge.secondFaceIndex == previous && backwards ||
                        edge.thirdFaceIndex == previous && !backwards)
                    {
                        break;
                    }

                    byTriangle.Remove(next);

                    // Forward steps append to the chain and backward steps insert at its front, so
                    // the chain stays in end-to-start order.
                    if (edge.secondFaceIndex == previous)
                    {
                        previous = next;
                        next = edge.thirdFaceIndex;
                        chain.Add(edge);
                    }
                    else if (edge.thirdFaceIndex == previous)
                    {
                        previous = next;
                        next = edge.secondFaceIndex;
                        chain.Insert(0, edge);
                    }
                    else
                    {
                        // An edge that links back by neither field is taken out without being
                        // added. On the next pass its key is missing, which ends the walk or turns
                        // it backward.
                        leftovers.Add(edge);
                    }

                    // The seed is already out of the dictionary, so reaching it again marks a
                    // closed loop and ends the walk.
                    if (next == seedTriangle)
                    {
                        break;
                    }
                }
            }

            closeTimer.Start();
            // Each edge with a face index of zero or more votes on orientation, using the cross
            // product of the face's 2D normal with the edge direction. Example: normal (1, 0) and
            // direction (0, 1) give 1 * 1 - 0 * 0 = 1, a positive vote. So a normal lying to the
            // right of travel counts as positive.
            if (chain.Count > 2)
            {
                winding = 0;

                foreach (var item in chain)
                {
                    current = item;

                    if (current.firstFaceIndex >= 0)
                    {
                        var normal = GetFaceNormals()[current.firstFaceIndex];

                        if (normal.X * (current.EndPoint.Y - current.StartPoint.Y) - normal.Y * (current.EndPoint.X - current.StartPoint.X) > 0)
                        {
                            winding++;
                        }
                        else
                        {
                            winding--;
                        }
                    }
                }

                // A negative total means most edges run the other way; both the order and each
                // edge's direction are flipped.
                if (winding < 0)
                {
                    chain.Reverse();

                    for (int k = 0; k < chain.Count; k++)
                    {
                        chain[k] = chain[k].Reverse();
                    }

                }

                // The chain is closed when the last edge leads into the first edge's triangle and
                // the first edge leads back into the last edge's triangle.
                if (chain[0].firstFaceIndex == chain[chain.Count - 1].thirdFaceIndex &&
                    chain[chain.Count - 1].firstFaceIndex == chain[0].secondFaceIndex)
                {
                    AddContour(chain, height, level);
                }
                else
                {
                    openChains.Add(chain);
                }
            }
            else
            {
                leftovers.Add(chain[0]);
            }
            closeTimer.Stop();
        }

        // Open chains are stitched together or closed with bridging edges only after the whole
        // level has been walked.
        JoinChains(openChains, level, height);

        traceTimer.Stop();

        edges = null;

    }

    /// <summary>
    /// Closes open chains by adding straight edges across gaps. A single chain is closed onto
    /// itself. With several, any chain whose own gap is shorter than the distance from its end to
    /// any other chain's start is closed first. The rest are merged greedily by shortest
    /// end-to-start gap until at most one remains, and that one is then closed.
    /// </summary>
    public void                                 JoinChains(List<List<SliceEdge>> chains, int level, double height)
    {
        if (chains.Count == 1)
        {
            var single = chains.First();

            single.Add(new SliceEdge(single.Last().EndPoint,
                                     single.First().StartPoint,
                                     -2,
                                     single.Last().thirdFaceIndex,
                                     single.First().secondFaceIndex));

            AddContour(single, height, level);

            return;
        }

        if (chains.Count > 1)
        {
            var ranges = new List<ValueRange>(chains.Count);

            foreach (var chain in chains)
            {
                ValueRange range = new ValueRange();

                range.Upper         = double.MaxValue;
                // Lower is the gap from the chain's end back to its own start; Upper is the
                // smallest gap from its end to another chain's start.
                range.Lower         = (chain.First().StartPoint - chain.Last().EndPoint).Length();

                var end             = chain[chain.Count - 1].EndPoint;

                foreach (var other in chains)
                {
                    if (other != chain)
                    {
                        var gap = other.First().StartPoint - end;
                        var distance = gap.Length();

                        if (distance < range.Upper)
                        {
                            range.Upper = distance;
                        }
                    }
                }

                ranges.Add(range);
            }

            var remaining = new List<List<SliceEdge>>();

            for (int i = 0; i < ranges.Count; i++)
            {
                // Example: an own gap of 0.1 against a nearest other start 0.5 away closes the
                // chain here. An own gap of 0.6 against 0.5 leaves the chain for merging.
                if (ranges[i].Lower < ranges[i].Upper)
                {
                    var closed = chains[i];

                    closed.Add(new SliceEdge(closed.Last().EndPoint,
                                             closed.First().StartPoint,
                                             -2,
                                             closed.Last().thirdFaceIndex,
                                             closed.First().secondFaceIndex));
                    
                    AddContour(closed, height, level);
                }
                else
                {
                    remaining.Add(chains[i]);
                }
            }

            chains = remaining;
        }


        while (chains.Count > 1)
        {
            List<SliceEdge> head        = null,
                            tail        = null;

            double shortest      = double.MaxValue;

            // The pair search includes a chain paired with itself. A chain whose own closing gap
            // is the shortest of all gaps is therefore closed rather than merged.
            foreach (var from in chains)
            {
                foreach (var to in chains)
                {
                    var gap         = to.First().StartPoint - from.Last().EndPoint;
                    var distance    = gap.Length();

                    if (distance < shortest)
                    {
                        shortest    = distance;
                        head        = from;
                        tail        = to;
                    }
                }
            }


            if (head == tail)
            {
                head.Add(new SliceEdge(head.Last().EndPoint,
                                       tail.First().StartPoint,
                                       -2,
                                       head.Last().thirdFaceIndex,
                                       tail.First().secondFaceIndex));

                chains.Remove(head);

                AddContour(head, height, level);
            }
            else
            {
                // A bridging edge joins head's end to tail's start, and tail's edges follow it.
                // The merged chain ends where tail ended, and the next round measures from there.
                head.Add(new SliceEdge(head.Last().EndPoint,
                                       tail.First().StartPoint,
                                       -2,
                                       head.Last().thirdFaceIndex,
                                       tail.First().secondFaceIndex));

                head.AddRange(tail);
                chains.Remove(tail);
            }
        }


        // At most one chain is left here. Any exception while closing or adding it is caught, and
        // that chain then yields no contour.
        foreach (var item in chains)
        {
            try
            {
                item.Add(new SliceEdge(item.Last().EndPoint,
                                       item.First().StartPoint,
                                       -2,
                                       item.Last().thirdFaceIndex,
                                       item.First().secondFaceIndex));

                AddContour(item, height, level);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// The contour's points are the start point of each edge in chain order. Consecutive edges meet
    /// end to start, and the closing edge's start supplies the last corner. The level passed to
    /// Contour is the absolute number from GetLevelOffset, while storage uses the array index.
    /// </summary>
    public void                                 AddContour(List<SliceEdge> chain, double height, int level)
    {
        List<Point2D> points = new List<Point2D>(chain.Count);

        for (int i = 0; i < chain.Count; i++)
        {
            points.Add(chain[i].StartPoint);
        }

        buildTimer.Start();

        Contour contour = new Contour(points, height, 0, GetAuxiliary(), GetLevelOffset(level), GetSimplify(), Id);

        if (trimIndices)
        {
            // Edges from the same triangle collapse to one entry in the set.
            contour.SetIndices(new HashSet<int>(chain.Select(vs => vs.firstFaceIndex)));
        }

        GetContours()[level].Add(contour);

        buildTimer.Stop();
    }

    /// <summary>
    /// Does nothing until a contour array exists. Otherwise it runs LinkLevel for every level
    /// through ParallelRunner, with restore off and a path from the string table.
    /// </summary>
    public void                                 PostProcess(Func<bool> cancel, bool backup)
    {
        if (GetContours() == null)
        {
            return;
        }

        bool useCache           = backup;
        bool restore            = false;
        string path             = StringTable.GetString(-1394802034);
        Func<bool> isCancelled  = cancel;

        ParallelRunner.Run(useCache, restore, path, isCancelled, 0, GetContours().Length, LinkLevel);
    }

    /// <summary>
    /// Releases the per-level triangle lists, sliced vertices and face normals. LinkLevel passes
    /// the sliced vertices on, so this must follow PostProcess.
    /// </summary>
    public void                                 ClearCaches()
    {
        SetLevelTriangles(null);
        SetSlicedVertices(null);
        SetFaceNormals(null);
    }

    /// <summary>
    /// For every contour of the level, holes are resolved against the level below and shells
    /// against the level above. Each call gets the mesh and the sliced vertices. The bottom level
    /// gets an empty hole list and the top level an empty shell list. Neighboring levels are only
    /// read here, so every level must already be sliced.
    /// </summary>
    private void                                LinkLevel(int level, ParallelLoopState state)
    {
        Contour current = default;

        var levelContours = GetContours()[level];

        foreach (var contour in levelContours)
        {
            current = contour;

            if (level > 0)
            {
                current.ResolveHoles(GetContours()[level - 1], GetMesh(), GetSlicedVertices());
            }
            else
            {
                current.SetHoles(new List<Contour>());
            }

            if (level < GetContours().Length - 1)
            {
                current.ResolveShells(GetContours()[level + 1], GetMesh(), GetSlicedVertices());
            }
            else
            {
                current.SetShells(new List<Contour>());
            }
        }
    }

    /// <summary>
    /// Holds one open chain's gap measures in JoinChains. Lower is the gap to close the chain on
    /// itself, and Upper is the gap to the nearest other chain's start.
    /// </summary>
    public struct ValueRange
    {
        public double                           Lower;
        public double                           Upper;
    }
}
