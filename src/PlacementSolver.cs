/*
 * Chooses a resting orientation for each part and moves it onto the build plate. Run takes each
 * part's first mesh, builds a list of tilt angles and, for every goal except LargestFlatSurface,
 * scores each tilt in a ParallelRunner loop that fills a shared MeshSettings list with the rotated
 * bounding box, a fit flag and goal-specific scores. LargestFlatSurface instead takes one
 * candidate from PlaceByGrid, built from the normal of the biggest same-facing surface. The
 * winner's transform is applied, then the part is re-centred on its old XY position, pulled back
 * inside the plate and lifted so its lowest point sits at zOffset. FindValleys supplies the
 * MinimizeIslandCount scores, and PlaceByGraph builds a PlaceByGrid-style candidate by
 * flood-filling same-normal face regions.
 */
using MiteZa.fsettings;
using MiteZa.objects;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;

/// <summary>
/// Candidates reuse MeshSettings fields as scores: radius and depth hold the tilt angles, padding
/// the Z height, height the XY footprint, width the downward-facing area, and weights, edges and
/// angle the FindValleys results.
/// </summary>
internal sealed class PlacementSolver : JobBase, ISessionScope, IDisposable
{
    private OptimizationGoal goal;
    private int angleSteps;
    private double overhangAngle;
    private float zOffset;
    /// <summary>
    /// Full build-volume extents. The fit test compares whole box sizes against it, while the clamp
    /// in Run treats the plate as centred on the origin, spanning plus or minus half in X and Y.
    /// </summary>
    private Vector33 machineSize;
    private List<StlModel> meshes;

    /// <summary>
    /// overhangAngle is in degrees, compared against the angle between a face normal and straight
    /// down.
    /// </summary>
    public PlacementSolver(LogMessageHandler log, StatusCallback status, Machine machine, List<StlModel> meshes, int angleSteps, OptimizationGoal goal, float overhangAngle, float zOffset) : base(status, log)
    {
        this.goal = goal;
        this.angleSteps = angleSteps;
        this.zOffset = zOffset;
        this.overhangAngle = overhangAngle;
        this.meshes = meshes;

        this.machineSize = machine.GetBuildVolume();
    }

    protected override void Run()
    {
        // Formatting culture comes from a fixed StringTable entry and UI culture from workspace
        // settings, both set on the running thread.
        Thread.CurrentThread.CurrentCulture = new CultureInfo(StringTable.lkx(-1394819962));
        Thread.CurrentThread.CurrentUICulture = Workspace.GetSettings().GetCultureInfo();
        // Float division: 360 / 7 gives 51.43, so the grid spans a full turn.
        // An angleSteps of zero gives an infinite step, so only angle 0 is taken from the grid.
        float stepAngle = 360f / angleSteps;
        // 180/π, turning the SafeAcos result into degrees for the overhang comparison.
        double degreesPerRadian = 57.29577951308232;
        foreach (StlModel part in meshes)
        {
            // Only the first mesh item is scored; First throws if the part has none.
            Mesh2 mesh = part.GetMeshItems().First();
            // Areas stay zero unless the goal is MinimumCriticalSurface, the only branch that
            // reads them.
            float[] faceAreas = new float[mesh.GetFaces().Length];
            if (goal == OptimizationGoal.MinimumCriticalSurface)
            {
                for (int i = 0; i < mesh.GetFaces().Length; i++)
                {
                    faceAreas[i] = mesh.ComputeFaceArea(i);
                }
            }

            List<MeshSettings> placements = new List<MeshSettings>();

            //Calc Tilt
            var orientations = new List<Vector2>();
            // Seven axis-aligned turns with one angle at zero. The grid below skips pairs where
            // both angles are multiples of 90, so these aren't repeated, while pairs like (90, 90)
            // are in neither list. With angleSteps 8 (45° steps) the grid has 64 pairs, 16
            // skipped, giving 55 orientations; with angleSteps 4 only these seven remain.
            orientations.Add(new Vector2(0f, 0f));
            orientations.Add(new Vector2(90f, 0f));
            orientations.Add(new Vector2(180f, 0f));
            orientations.Add(new Vector2(270f, 0f));
            orientations.Add(new Vector2(0f, 90f));
            orientations.Add(new Vector2(0f, 180f));
            orientations.Add(new Vector2(0f, 270f));
            for (float tiltY = 0f; tiltY < 360f; tiltY += stepAngle)
            {
                for (float tiltX = 0f; tiltX < 360f; tiltX += stepAngle)
                {
                    if (tiltY % 90f != 0f || tiltX % 90f != 0f)
                        orientations.Add(new Vector2(tiltY, tiltX));
                }
            }
            // LargestFlatSurface skips the orientation search, so the list built above goes unused
            // for it.
            if (goal == OptimizationGoal.LargestFlatSurface)
            {
                MeshSettings placement = PlaceByGrid(mesh, part);
                placements.Add(placement);
            }
            else
            {
                int completed = 0;
                int total = orientations.Count;
                // The mesh's current world rotation is combined with each tilt, so bounds are
                // measured for the orientation the part would end up in.
                Matrix4 rotation = Matrix4.CreateFromQuaternion(mesh.GetWorldMatrix(false).ExtractRotation());
                ParallelRunner.RunWithoutProgress(true, 0, total, (index, loopState) =>
                {
                    // A cleared KeepRunning stops the loop and breaks out of the remaining iterations.
                    if (!KeepRunning)
                    {
                        loopState?.Break();
                        return;
                    }
                    // orientation.X drives the X-axis rotation and orientation.Y the Y-axis one;
                    // the inverse carries face normals into the tilted frame below.
                    Vector2 orientation = orientations[index];

                    //Rotate Test
                    Matrix4 rotateX = Matrix4.CreateRotationX(orientation.X * MathHelper.DegreesToRadians);
                    Matrix4 rotateY = Matrix4.CreateRotationY(orientation.Y * MathHelper.DegreesToRadians);
                    Matrix4 tilt = rotateX * rotateY;
                    Matrix4 inverse = Matrix4.Invert(tilt);

                    //Calc AABB
                    var candidate = new MeshSettings();
                    candidate.transform = tilt;
                    candidate.radius = orientation.X;
                    candidate.depth = orientation.Y;
                    // Bounds grow from the MinBounds and MaxBounds a new MeshSettings starts with;
                    // rotated keeps every transformed vertex for FindValleys.
                    Vector33[] rotated = new Vector33[mesh.GetVertices().Length];
                    for (int i = 0; i < mesh.GetVertices().Length; i++)
                    {
                        rotated[i] = Vector33.Transform(mesh.GetVertices()[i], rotation * tilt);
                        candidate.MinBounds = Vector33.Min(rotated[i], candidate.MinBounds);
                        candidate.MaxBounds = Vector33.Max(rotated[i], candidate.MaxBounds);
                    }
                    // Origin holds the box size, not a position. A candidate is enabled only when
                    // it is strictly smaller than the build volume on all three axes, so an exact
                    // fit is rejected.
                    candidate.Origin = candidate.MaxBounds - candidate.MinBounds;
                    if (candidate.Origin.X < machineSize.X &&
                        candidate.Origin.Y < machineSize.Y &&
                        candidate.Origin.Z < machineSize.Z)
                        candidate.isEnabled = true;

                    // padding is the MinimumBuildTime score and height the
                    // MaximumAmountOfObjectsToPrint score, both minimised below: a 20×30×50 box
                    // scores padding 50 and height 600.
                    candidate.padding = candidate.Origin.Z;
                    candidate.height = candidate.Origin.X * candidate.Origin.Y;

                    //Calc worked support area
                    if (goal == OptimizationGoal.MinimumCriticalSurface)
                    {
                        for (int i = 0; i < mesh.GetFaces().Length; i++)
                        {
                            // SafeAcos(-nz) is the angle to straight down: nz −1 gives 0°, nz 0
                            // gives 90°. With overhangAngle 45, faces within 45° of facing down
                            // add their area to width.
                            if (MathHelper.SafeAcos(-Vector33.TransformNormalInverse(mesh.GetFaces()[i].Normal, inverse).Z) * degreesPerRadian <= overhangAngle)
                                candidate.width += faceAreas[i];
                        }
                    }

                    if (goal == OptimizationGoal.MinimizeIslandCount)
                    {
                        // Normals are indexed by face, so GetTriangleCount() must not exceed
                        // GetFaces().Length.
                        var normals = new Vector33[mesh.GetTriangleCount()];
                        for (int i = 0; i < normals.Length; i++)
                        {
                            normals[i] = Vector33.TransformNormalInverse(mesh.GetFaces()[i].Normal, inverse);
                        }
                        FindValleys(mesh, rotated, normals, candidate);
                    }

                    // Iterations share placements, so adds go through the workspace lock. The list
                    // may end in completion order rather than index order, and that order decides
                    // ties in the stable OrderBy calls below.
                    lock (Workspace.lockObject)
                    {
                        placements.Add(candidate);
                    }

                    // Interlocked keeps the shared counter exact when iterations finish together;
                    // it only feeds the progress report.
                    Interlocked.Add(ref completed, 1);
                    Progress.Invoke(ResourceStrings.PlacingParts(), completed, total, part.GetObjectName());
                });
            }
            // Results are applied only when CancelRequested is false and KeepRunning is still true.
            if (!CancelRequested && KeepRunning)
            {
                // If no candidate fits, all stay in play and a could-not-be-placed message is
                // logged with the part name after a StringTable separator, but the part is still
                // moved.
                List<MeshSettings> valid = placements.Where(p => p.isEnabled).ToList();
                if (valid.Count > 0)
                {
                    placements = valid;
                }
                else
                {
                    ResultMessages.Add(ResourceStrings.CouldNotBePlaced() + StringTable.lkx(-1394825670) + part.GetObjectName());
                }

                // Each goal takes the lowest score, and the earlier candidate wins a tie.
                // MinimumCriticalSurface and any goal not named here fall to the width branch.
                MeshSettings best = null;
                if (goal == OptimizationGoal.MaximumAmountOfObjectsToPrint)
                {
                    best = placements.OrderBy(p => p.height).First();
                }
                else if (goal == OptimizationGoal.MinimumBuildTime)
                {
                    best = placements.OrderBy(p => p.padding).First();
                }
                else if (goal == OptimizationGoal.LargestFlatSurface)
                {
                    best = placements.First();
                }
                else if (goal == OptimizationGoal.MinimizeIslandCount)
                {
                    // Fewest support regions plus open valleys first, then the least total
                    // supported area.
                    best = placements.OrderBy(p => p.weights.Count + p.edges.Count).ThenBy(p => p.angle).First();
                }
                else
                {
                    best = placements.OrderBy(p => p.width).First();
                }

                Workspace.RecordsTransformChanges = true;
                Vector33 center = part.GetCachedBounds().GetCenter();
                // transform cancels the world matrix, reapplies its rotation and adds the winning
                // tilt, matching the rotation * tilt product the bounds were measured with.
                Matrix4 baseTransform = mesh.GetWorldMatrix(false).Inverted();
                Matrix4 transform = baseTransform * Matrix4.CreateFromQuaternion(mesh.GetWorldMatrix(false).ExtractRotation()) * best.transform;
                Vector33 boundsCenter = (best.MaxBounds + best.MinBounds) / 2f;
                // offset moves the box centre in XY onto the part's cached centre, so the part
                // turns in place.
                Vector2 offset = center.Xy() - boundsCenter.Xy();
                Vector2 max = best.MaxBounds.Xy() + offset;
                Vector2 min = best.MinBounds.Xy() + offset;

                // If the shifted box passes a plate edge, the shift pulls it back: plate 200 wide,
                // max.X 120 gives shiftX −20. If both sides overflow, the min test runs last and
                // wins.
                float shiftX = 0f;
                if (max.X > machineSize.X / 2f)
                    shiftX = machineSize.X / 2f - max.X;
                if (min.X < -machineSize.X / 2f)
                    shiftX = -machineSize.X / 2f - min.X;

                float shiftY = 0f;
                if (max.Y > machineSize.Y / 2f)
                    shiftY = machineSize.Y / 2f - max.Y;
                if (min.Y < -machineSize.Y / 2f)
                    shiftY = -machineSize.Y / 2f - min.Y;

                // The turn found for the first mesh turns the whole part, with what is attached to it.
                part.ApplyMatrix(transform);
                // Z moves the lowest rotated point to zOffset.
                part.Transform(offset.X + shiftX, offset.Y + shiftY, -best.MinBounds.Z + zOffset);
                // Recording is on only around the two transform calls, and the scene is rebuilt
                // after each placed part.
                Workspace.RecordsTransformChanges = false;
                Workspace.RebuildScene();
            }
        }
        // Cleared after all parts whether or not the run was cancelled; Finished always gets false
        // and null.
        KeepRunning = false;
        Finished.Invoke(false, null);
    }

    /// <summary>
    /// Flood-fills connected faces whose normals match their region's seed within 0.001 per
    /// component, keeps the region with the largest area, and returns a candidate whose transform
    /// comes from Mate.AxisRotation on that normal and −Z about the part centre, with bounds
    /// measured as in Run.
    /// </summary>
    public MeshSettings PlaceByGraph(Mesh2 mesh, StlModel part)
    {
        Matrix4 rotation = Matrix4.CreateFromQuaternion(mesh.GetWorldMatrix(false).ExtractRotation());
        int faceCount = mesh.GetTriangleCount();
        bool[] visited = new bool[faceCount];
        int visitedCount = 0;
        var queue = new Queue<int>();
        int progressStep = faceCount / 100;
        int progress = 0;
        var watch = new Stopwatch();
        watch.Start();
        float[] faceAreas = new float[faceCount];
        for (int i = 0; i < faceCount; i++)
        {
            // GetDoubleArea gives twice the area; only comparisons use these, so the factor
            // doesn't change the result.
            faceAreas[i] = mesh.GetFaces()[i].GetDoubleArea(mesh.GetVertices());
        }
        watch.Stop();
        DrawHub.WriteDebug(StringTable.lkx(-1394830051) + watch.Elapsed.ToString());

        Cluster best = null;
        while (visitedCount < visited.Length)
        {
            int seed = -1;
            // The seed is the highest-index unvisited face, found by a full scan each time.
            for (int i = 0; i < visited.Length; i++)
            {
                if (!visited[i])
                    seed = i;
            }
            if (seed == -1)
                break;

            queue.Enqueue(seed);
            visitedCount++;
            visited[seed] = true;
            Vector33 normal = mesh.GetFaces()[seed].Normal;
            float area = faceAreas[seed];
            // Progress is checked once per region, against faces visited so far.
            if (progress * progressStep < visitedCount)
            {
                progress++;
                Progress.Invoke(ResourceStrings.PlacingParts(), progress, 100, part.GetObjectName());
            }

            while (queue.Count > 0)
            {
                int face = queue.Dequeue();
                for (int k = 0; k < 3; k++)
                {
                    int neighbour = mesh.GetFaces()[face].Neighbors[k];
                    if (neighbour != -1 && !visited[neighbour])
                    {
                        Vector33 diff = mesh.GetFaces()[neighbour].Normal - normal;
                        // Neighbours are compared with the seed's normal, not their parent's, so a
                        // gently curving surface doesn't chain into one region.
                        if (Math.Abs(diff.X) < 0.001f && Math.Abs(diff.Y) < 0.001f && Math.Abs(diff.Z) < 0.001f)
                        {
                            queue.Enqueue(neighbour);
                            visitedCount++;
                            visited[neighbour] = true;
                            area += faceAreas[neighbour];
                        }
                    }
                }
            }

            // Strict > keeps the earlier region on equal area.
            if (best == null)
            {
                best = new Cluster { Seed = seed, Normal = normal, Area = area };
            }
            else if (area > best.Area)
            {
                best.Seed = seed;
                best.Area = area;
                best.Normal = normal;
            }
            // Cancelling stops after the current region; the best region so far is still used.
            if (CancelRequested)
                break;
        }

        var placement = new MeshSettings();
        placement.isEnabled = true;
        placement.transform = Mate.AxisRotation(best.Normal, new Vector33(0f, 0f, -1f), part.GetCachedBounds().GetCenter());
        for (int i = 0; i < mesh.GetVertices().Length; i++)
        {
            Vector33 v = Vector33.Transform(mesh.GetVertices()[i], rotation * placement.transform);
            placement.MinBounds = Vector33.Min(v, placement.MinBounds);
            placement.MaxBounds = Vector33.Max(v, placement.MaxBounds);
        }
        return placement;
    }

    /// <summary>
    /// Bins face normals into a 10×10×10 grid over −1 to 1 per component, takes the cell holding
    /// the most area, groups that cell's faces by near-equal normal (within 0.0001), and builds the
    /// candidate from the largest group's normal.
    /// </summary>
    public MeshSettings PlaceByGrid(Mesh2 mesh, StlModel part)
    {
        Matrix4 rotation = Matrix4.CreateFromQuaternion(mesh.GetWorldMatrix(false).ExtractRotation());
        int faceCount = mesh.GetTriangleCount();
        int progressStep = faceCount / 100;
        int progress = 0;
        float[] faceAreas = new float[faceCount];
        for (int i = 0; i < faceCount; i++)
        {
            faceAreas[i] = mesh.GetFaces()[i].GetDoubleArea(mesh.GetVertices());
        }

        int cells = 10;
        // cellSize 0.2 and scale 5: normal (0, 0, −1) lands in cell (5, 5, 0), and a component of
        // exactly 1 gives index 10, clamped to 9.
        float cellSize = 2f / cells;
        float scale = 1f / cellSize;
        float[,,] cellAreas = new float[cells, cells, cells];
        List<int>[,,] cellFaces = new List<int>[cells, cells, cells];
        for (int x = 0; x < cells; x++)
        {
            for (int y = 0; y < cells; y++)
            {
                for (int z = 0; z < cells; z++)
                {
                    cellFaces[x, y, z] = new List<int>();
                }
            }
        }

        for (int i = 0; i < faceCount; i++)
        {
            Vector33 normal = mesh.GetFaces()[i].Normal;
            // Faces with a NaN normal component go into no cell.
            if (!float.IsNaN(normal.Z) && !float.IsNaN(normal.X) && !float.IsNaN(normal.Y))
            {
                int ix = Math.Min((int)((normal.X + 1f) * scale), cells - 1);
                int iy = Math.Min((int)((normal.Y + 1f) * scale), cells - 1);
                int iz = Math.Min((int)((normal.Z + 1f) * scale), cells - 1);
                cellAreas[ix, iy, iz] += faceAreas[i];
                cellFaces[ix, iy, iz].Add(i);
                if (progress * progressStep < i)
                {
                    progress++;
                    Progress.Invoke(ResourceStrings.PlacingParts(), progress, 100, part.GetObjectName());
                }
            }
        }

        List<int> bestFaces = null;
        // Starting below zero means some cell is chosen even if every area is zero; strict > keeps
        // the first cell in x, y, z order on ties.
        float bestArea = -1f;
        for (int x = 0; x < cells; x++)
        {
            for (int y = 0; y < cells; y++)
            {
                for (int z = 0; z < cells; z++)
                {
                    if (cellAreas[x, y, z] > bestArea)
                    {
                        bestArea = cellAreas[x, y, z];
                        bestFaces = cellFaces[x, y, z];
                    }
                }
            }
        }

        var clusters = new List<Cluster>();
        foreach (int face in bestFaces)
        {
            bool found = false;
            Vector33 normal = mesh.GetFaces()[face].Normal;
            foreach (Cluster cluster in clusters)
            {
                Vector33 diff = cluster.Normal - normal;
                // A face is added to every group whose normal matches, not only the first.
                if (Math.Abs(diff.X) < 0.0001f && Math.Abs(diff.Y) < 0.0001f && Math.Abs(diff.Z) < 0.0001f)
                {
                    cluster.Area += faceAreas[face];
                    found = true;
                    // Seed tracks the largest face in the group.
                    if (faceAreas[face] > faceAreas[cluster.Seed])
                        cluster.Seed = face;
                }
            }
            if (!found)
            {
                var cluster = new Cluster();
                cluster.Area = faceAreas[face];
                cluster.Normal = normal;
                cluster.Seed = face;
                clusters.Add(cluster);
            }
        }

        var placement = new MeshSettings();
        Cluster largest = clusters.OrderByDescending(c => c.Area).FirstOrDefault();
        placement.isEnabled = true;
        placement.transform = Mate.AxisRotation(largest.Normal, new Vector33(0f, 0f, -1f), part.GetCachedBounds().GetCenter());
        for (int i = 0; i < mesh.GetVertices().Length; i++)
        {
            Vector33 v = Vector33.Transform(mesh.GetVertices()[i], rotation * placement.transform);
            placement.MinBounds = Vector33.Min(v, placement.MinBounds);
            placement.MaxBounds = Vector33.Max(v, placement.MaxBounds);
        }
        return placement;
    }

    /// <summary>
    /// Scores support islands for one tilt. From each vertex FindLowestVertices returns, it
    /// flood-fills connected faces within overhangAngle of straight down; each new region's area is
    /// one weights entry. A vertex with no such face and none already claimed is an open valley,
    /// and those that reach a downward-tilted (Z &lt; 0) region in a second pass go into edges.
    /// </summary>
    private void FindValleys(Mesh2 mesh, Vector33[] vertices, Vector33[] normals, MeshSettings placement)
    {
        List<int> valleys = mesh.FindLowestVertices(vertices, normals);
        var supportAreas = new List<float>();
        var openValleys = new List<int>();
        // Per face: 0 unseen, 1 accepted, 2 rejected. Shared across valleys, so a region reached
        // from an earlier valley isn't counted again.
        byte[] state = new byte[mesh.GetTriangleCount()];
        foreach (int valley in valleys)
        {
            var queue = new Queue<int>();
            float area = 0f;
            int touched = 0;
            foreach (int face in mesh.vertexFaces[valley])
            {
                bool supported = MathHelper.SafeAcos(-normals[face].Z) * MathHelper.RadiansToDegrees <= overhangAngle;
                if (state[face] == 0)
                {
                    if (supported)
                    {
                        state[face] = 1;
                        area += mesh.GetFaceArea(face);
                        queue.Enqueue(face);
                    }
                    else
                    {
                        state[face] = 2;
                    }
                }
                else if (supported)
                {
                    // A supported face already accepted means this valley joins an earlier region;
                    // touched keeps it off the open list.
                    touched++;
                }
            }
            while (queue.Count > 0)
            {
                int current = queue.Dequeue();
                for (int k = 0; k < 3; k++)
                {
                    int neighbour = mesh.GetFaces()[current].Neighbors[k];
                    if (neighbour != -1 && state[neighbour] == 0)
                    {
                        if (MathHelper.SafeAcos(-normals[neighbour].Z) * MathHelper.RadiansToDegrees <= overhangAngle)
                        {
                            state[neighbour] = 1;
                            area += mesh.GetFaceArea(neighbour);
                            queue.Enqueue(neighbour);
                        }
                        else
                        {
                            state[neighbour] = 2;
                        }
                    }
                }
            }
            // area is above zero only when this valley started a new region.
            if (area > 0f)
                supportAreas.Add(area);
            else if (touched == 0)
                openValleys.Add(valley);
        }

        placement.edges = new List<int>();
        if (openValleys.Count > 0)
        {
            // Cleared so the looser Z < 0 test starts fresh instead of being blocked by first-pass
            // marks.
            Array.Clear(state, 0, state.Length);
            foreach (int valley in openValleys)
            {
                var queue = new Queue<int>();
                float area = 0f;
                foreach (int face in mesh.vertexFaces[valley])
                {
                    if (state[face] == 0)
                    {
                        // Any downward tilt qualifies here, unlike the overhang test above.
                        if (normals[face].Z < 0f)
                        {
                            state[face] = 1;
                            area += mesh.GetFaceArea(face);
                            queue.Enqueue(face);
                        }
                        else
                        {
                            state[face] = 2;
                        }
                    }
                }
                while (queue.Count > 0)
                {
                    int current = queue.Dequeue();
                    for (int k = 0; k < 3; k++)
                    {
                        int neighbour = mesh.GetFaces()[current].Neighbors[k];
                        if (neighbour != -1 && state[neighbour] == 0)
                        {
                            if (normals[neighbour].Z < 0f)
                            {
                                state[neighbour] = 1;
                                area += mesh.GetFaceArea(neighbour);
                                queue.Enqueue(neighbour);
                            }
                            else
                            {
                                state[neighbour] = 2;
                            }
                        }
                    }
                }
                // The valley counts as an edge once it reaches any downward-facing area.
                if (area > 0f)
                    placement.edges.Add(valley);
            }
        }
        // weights.Count is the region count Run adds to edges.Count, and angle, the total
        // supported area, is its tie-break.
        placement.indices = valleys;
        placement.weights = supportAreas;
        placement.angle = supportAreas.Sum();
    }
}
