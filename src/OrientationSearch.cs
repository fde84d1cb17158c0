/*
 * A background job that finds, for each face group of a mesh, the Z rotation that best matches a
 * reference group. It scores every triangle and totals the scores per group. A group is kept if
 * its total is within tolerance percent of the reference, or only the fixed group is kept when
 * fixedIndex is set. Each kept group is bounded, and then, in parallel, the job rotates the
 * normals through a list of angles, builds a 10×10×10 grid and keeps the angle with the smallest
 * absolute difference from the reference grid. The matched groups and the reference go to
 * Dispatcher. On cancellation the job sends true with no list.
 */
using MiteZa.objects;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

internal sealed class OrientationSearch : JobBase, ISessionScope, IDisposable
{
    private StlModel model;
    /// <summary>
    /// This is a percentage threshold, compared against the relative deviation times 100.
    /// </summary>
    private float tolerance = 1f;
    private int referenceIndex;
    /// <summary>
    /// A value of -1 means no fixed group, so groups are chosen by the tolerance test instead.
    /// </summary>
    private int fixedIndex = -1;
    private int[] faceGroups;
    private int groupCount = -1;
    private Vector33[] points;
    private SearchAccuracy searchMode = SearchAccuracy.Accurate;

    public OrientationSearch(LogMessageHandler logHandler, CompletionCallback completion, SearchAccuracy mode, StlModel stl, Vector33[] vertices, float tolerance, int referenceIndex, int[] faceGroups, int groupCount, int fixedIndex = -1)
      : base(completion, logHandler)
    {
        this.model = stl;
        this.tolerance = tolerance;
        this.referenceIndex = referenceIndex;
        this.fixedIndex = fixedIndex;
        this.groupCount = groupCount;
        this.faceGroups = faceGroups;
        this.points = vertices;
        this.searchMode = mode;
    }

    protected override void Run()
    {
        Progress.Invoke(ResourceStrings.SearchingOrientations(), 0, 10, string.Empty);
        // Only the first mesh item is used. faceGroups, the normals and the scores are all indexed
        // by that mesh's triangle numbers.
        Mesh2 shape = this.model.GetMeshItems().First();
        Vector33[] offsets = shape.GetNormals();
        Vector33[] vertices = this.points;
        float[] scores = new float[shape.GetTriangleCount()];
        for (int i = 0; i < shape.GetTriangleCount(); ++i)
            scores[i] = shape.GetFaces()[i].ComputeArea(vertices, offsets[i]);
        if (this.IsCancelled())
        {
            Dispatcher.Invoke(true, null, null);
        }
        else
        {
            // There is one sampler per group. Every value in faceGroups and referenceIndex must
            // lie in 0 to groupCount-1, or the indexing fails.
            BeamGridSampler[] cells = new BeamGridSampler[this.groupCount];
            for (int i = 0; i < cells.Length; ++i)
                cells[i] = new BeamGridSampler(i);
            BeamGridSampler baseCell = cells[this.referenceIndex];
            // SampleCount counts the faces in each group, and SampleRadius sums their scores. That
            // sum is the total the tolerance test compares.
            for (int i = 0; i < this.faceGroups.Length; ++i)
            {
                int group = this.faceGroups[i];
                ++cells[group].SampleCount;
                cells[group].SampleRadius += scores[i];
            }
            // ticks counts the groups taking part, including the reference. It serves as the
            // progress total.
            int ticks = 0;
            for (int i = 0; i < cells.Length; ++i)
            {
                if (i == this.referenceIndex)
                {
                    cells[i].IsSampled = false;
                    cells[i].IsValid = true;
                    ticks++;
                }
                else if (this.fixedIndex != -1)
                {
                    if (i == this.fixedIndex)
                    {
                        cells[i].IsValid = true;
                        cells[i].IsSampled = true;
                        cells[i].IsFinished = true;
                        ticks++;
                    }
                }
                else
                {
                    cells[i].IsSampled = false;
                    // The deviation is relative to the reference total. For example, with a
                    // reference of 200, a group totalling 203 gives 0.015, or 1.5 percent, which
                    // fails the default tolerance of 1. A group totalling 201 gives 0.5 percent
                    // and passes.
                    float deviation = MathHelper.AbsoluteValue((cells[i].SampleRadius - baseCell.SampleRadius) / baseCell.SampleRadius);
                    if (deviation * 100f < this.tolerance)
                    {
                        cells[i].IsValid = true;
                        cells[i].IsSampled = true;
                        ticks++;
                    }
                    else
                        cells[i].IsValid = false;
                }
            }
            // Each valid group's bounds grow to cover all three vertices of every one of its
            // faces. These bounds become GridSetup, whose center and corners are used when the
            // transform is built.
            for (int i = 0; i < this.faceGroups.Length; ++i)
            {
                int group = this.faceGroups[i];
                if (cells[group].IsValid)
                {
                    for (int k = 0; k < 3; ++k)
                    {
                        Vector33 point = vertices[shape.GetFaces()[i].Vertices[k]];
                        cells[group].MinBounds = Vector33.Min(cells[group].MinBounds, point);
                        cells[group].MaxBounds = Vector33.Max(cells[group].MaxBounds, point);
                    }
                }
            }
            for (int i = 0; i < cells.Length; ++i)
            {
                if (cells[i].IsValid)
                    cells[i].GridSetup = new BoundingBox2(cells[i].MinBounds, cells[i].MaxBounds);
            }
            if (this.IsCancelled())
            {
                Dispatcher.Invoke(true, null, null);
            }
            else
            {
                // A span of 2 split into 10 cells gives cells 0.2 wide, so step, the cells per
                // unit, is 5.
                int gridSize = 10;
                float cellSize = 2f / gridSize;
                float step = 1f / cellSize;
                // The reference grid is built once from the unrotated normals. Every other group
                // is compared against it.
                baseCell.Accumulate(gridSize, this.faceGroups, offsets, scores, step);
                ConcurrentBag<BeamGridSampler> results = new ConcurrentBag<BeamGridSampler>();
                results.Add(baseCell);
                List<float> angles = this.GetAngles();
                int counter = 0;
                // The loop body skips invalid groups and the reference. On cancellation it calls
                // Break, and the partial results are still dispatched.
                ParallelRunner.RunWithoutProgress(true, 0, this.groupCount, (Action<int, ParallelLoopState>)((index, loopState) =>
                {
                    if (this.IsCancelled())
                    {
                        loopState.Break();
                    }
                    else
                    {
                        if (!cells[index].IsValid || index == this.referenceIndex)
                            return;
                        // Interlocked keeps the shared counter correct across threads. The value
                        // printed in the message may already include increments made by other
                        // threads.
                        Interlocked.Add(ref counter, 1);
                        this.Progress.Invoke(ResourceStrings.SearchingOrientations() + StringTable.lkx(-1394820649) + counter.ToString() + StringTable.lkx(-1394826796) + ticks.ToString(), counter, ticks, string.Empty);
                        BeamGridSampler cell = cells[index];
                        // Each group gets its own buffer, so parallel iterations never share
                        // rotated normals.
                        Vector33[] rotated = new Vector33[offsets.Length];
                        foreach (float angle in angles)
                        {
                            Matrix4 rotation = Matrix4.CreateRotationZ(angle * MathHelper.DegreesToRadians);
                            for (int i = 0; i < offsets.Length; ++i)
                                rotated[i] = Vector33.Transform(offsets[i], rotation);
                            cell.Accumulate(gridSize, this.faceGroups, rotated, scores, step);
                            float difference = 0.0f;
                            // The difference is the sum of absolute cell differences over all 1000
                            // cells.
                            for (int x = 0; x < gridSize; ++x)
                            {
                                for (int y = 0; y < gridSize; ++y)
                                {
                                    for (int z = 0; z < gridSize; ++z)
                                        difference += Math.Abs(cell.Grid[x, y, z] - baseCell.Grid[x, y, z]);
                                }
                            }
                            // Only a strictly smaller difference replaces the best angle. On ties,
                            // the earlier angle in the list wins, which is why 0, 90, 180 and 270
                            // come first.
                            if (difference < cell.SearchLimit)
                            {
                                cell.SearchLimit = difference;
                                cell.MaxDistance = angle;
                            }
                        }
                        // The transform combines three steps: a translation by minus the reference
                        // center, a Z rotation by minus the best angle, and a translation to this
                        // group's center. Applied to the reference box's eight corners, it gives
                        // this group's corners.
                        Matrix4 axisX = Matrix4.CreateTranslation(-baseCell.GridSetup.GetCenter());
                        Matrix4 axisY = Matrix4.CreateRotationZ(-cell.MaxDistance * MathHelper.DegreesToRadians);
                        Matrix4 axisZ = Matrix4.CreateTranslation(cell.GridSetup.GetCenter());
                        Matrix4 combinedRotation = axisX * axisY * axisZ;
                        for (int k = 0; k < 8; ++k)
                            cell.Corners[k] = Vector33.Transform(baseCell.GridSetup.GetCorners()[k], combinedRotation);
                        cell.SampleMode = combinedRotation;
                        cell.IsSampled = true;
                        results.Add(cell);
                    }
                }));
                // KeepRunning is cleared before the results go out with the cancel flag. The bag
                // holds the reference and every group this loop finished.
                this.KeepRunning = false;
                this.Dispatcher.Invoke(this.CancelRequested, results.ToList(), null);
            }
        }
    }

    /// <summary>
    /// Fast returns 8 angles and Accurate returns 40. Fine passes each multiple of 5 from 0 to 355
    /// to PointConverter.niy together with the Accurate list, and returns that list.
    /// </summary>
    private List<float> GetAngles()
    {
        if (this.searchMode == SearchAccuracy.Fast)
            return new List<float>() { 0.0f, 90f, 180f, 270f, 45f, 135f, 225f, 315f };
        if (this.searchMode == SearchAccuracy.Accurate)
            return new List<float>() { 0.0f, 90f, 180f, 270f, 45f, 135f, 225f, 315f, 10f, 20f, 30f, 40f, 50f, 60f, 70f, 80f, 100f, 110f, 120f, 130f, 140f, 150f, 160f, 170f, 190f, 200f, 210f, 220f, 230f, 240f, 250f, 260f, 280f, 290f, 300f, 310f, 320f, 330f, 340f, 350f };
        List<float> numList = new List<float>() { 0.0f, 90f, 180f, 270f, 45f, 135f, 225f, 315f, 10f, 20f, 30f, 40f, 50f, 60f, 70f, 80f, 100f, 110f, 120f, 130f, 140f, 150f, 160f, 170f, 190f, 200f, 210f, 220f, 230f, 240f, 250f, 260f, 280f, 290f, 300f, 310f, 320f, 330f, 340f, 350f };
        for (float angle = 0.0f; angle < 360f; angle += 5f)
            PointConverter.niy<float>(numList, angle);
        return numList;
    }
}

/// <summary>
/// How many turn angles OrientationSearch tries: Fast 45° steps, Accurate 10° steps, Fine 5° steps
/// as well.
/// </summary>
internal enum SearchAccuracy
{
    Fast,
    Accurate,
    Fine
}
