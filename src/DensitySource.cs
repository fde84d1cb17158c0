/*
 * Builds a signed distance field on a regular grid padded around a mesh's world bounds, then
 * reports whether a segment passes through cells where the sampled field, minus a threshold, goes
 * negative. Build runs the stages in a fixed order: AllocateGrids sizes the grids,
 * ComputeDistances writes each node's smallest distance to nearby triangles, ComputeWindingCounts
 * records signed surface crossings along X, and ApplySigns negates distances where the crossing
 * parity is odd. The two triangle stages run in parallel and share the grids through eight spin
 * locks keyed by grid region. IntersectSegment clips a segment to the grid and tests each cell it
 * crosses, and the drawing methods send the field to DrawHub for debugging.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using SkiaSharp;

/// <summary>
/// Grid geometry and both grids are state shared between Build's stages and the later queries;
/// cancelRequested_ is polled between and inside the stages, so a cancelled build leaves the grids
/// partly filled.
/// </summary>
public sealed class DensitySource {

    /// <summary>
    /// Edge length of one cell in world units; every world-to-cell conversion divides by it, so it
    /// must be nonzero.
    /// </summary>
    private float cellSize_;

    /// <summary>
    /// Cells a triangle's reach extends past its bounding box, and the padding around the mesh
    /// bounds; AllocateGrids recomputes it from maxDistance_.
    /// </summary>
    private int bandWidth_;

    /// <summary>
    /// When set, IntersectSegment draws each hit cell with its entry and exit values.
    /// </summary>
    private bool debugEnabled_;

    /// <summary>
    /// Mesh whose world-space triangles, normals and bounds feed every stage.
    /// </summary>
    private Mesh2 mesh_;

    private bool keepIntermediates_;

    /// <summary>
    /// World position of node (0,0,0); node (i,j,k) sits at origin_ + cellSize_ * (i,j,k).
    /// </summary>
    private Vector33 origin_;

    /// <summary>
    /// Far corner of the grid box, origin_ plus count * cellSize_ on each axis; IntersectSegment
    /// clips segments to the box between origin_ and this corner.
    /// </summary>
    private Vector33 maxCorner_;

    // # of cells in X axis
    private int countX_;

    // # of cells in Y axis
    private int countY_;

    // # of cells in Z axis
    private int countZ_;

    // value of cells that no triangle is near to
    private float farValue_;

    /// <summary>
    /// Equals 2 / cellSize_ and is kept in step by SetCellSize; InterpolateOffset uses it to scale
    /// a position inside a cell.
    /// </summary>
    private float inverseHalfCell_;

    /// <summary>
    /// Per-node signed crossing counts written by ComputeWindingCounts and summed along each X
    /// column by ApplySigns.
    /// </summary>
    private short[][][] windingCounts_;

    // distance field storage
    private float[][][] distances_;

    private bool cancelRequested_;

    /// <summary>
    /// Distance in world units the band must cover; zero keeps the band at one cell, and its sign
    /// is ignored.
    /// </summary>
    private float maxDistance_;

    public DensitySource(Mesh2 mesh, float cellSize, bool keepIntermediates, float maxDistance = 0f) {
        SetCellSize(cellSize);
        // Derived from the cell size; SetCellSize recomputes it too.
        inverseHalfCell_ = 2f / GetCellSize();
        keepIntermediates_ = keepIntermediates;
        mesh_ = mesh;
        // Replaced when AllocateGrids runs.
        SetBandWidth(1);
        SetMaxDistance(maxDistance);
    }

    public float GetCellSize() => cellSize_;

    /// <summary>
    /// Grid counts and origin are computed for the size in effect when Build ran, so changing it
    /// afterwards needs another Build before querying.
    /// </summary>
    public void SetCellSize(float value) {
        cellSize_ = value;
        inverseHalfCell_ = 2f / value;
    }

    public int GetBandWidth() => bandWidth_;

    public void SetBandWidth(int value) => bandWidth_ = value;

    public bool GetDebugEnabled() => debugEnabled_;

    public void SetDebugEnabled(bool value) => debugEnabled_ = value;

    public Vector33 GetOrigin() => origin_;

    public void SetOrigin(Vector33 value) => origin_ = value;

    public int GetCountX() => countX_;

    public void SetCountX(int value) => countX_ = value;

    public int GetCountY() => countY_;

    public void SetCountY(int value) => countY_ = value;

    public int GetCountZ() => countZ_;

    public void SetCountZ(int value) => countZ_ = value;

    public float[][][] GetDistances() => distances_;

    public void SetDistances(float[][][] value) => distances_ = value;

    public bool GetCancelRequested() => cancelRequested_;

    public void SetCancelRequested(bool value) => cancelRequested_ = value;

    public float GetMaxDistance() => maxDistance_;

    public void SetMaxDistance(float value) => maxDistance_ = value;

    /// <summary>
    /// After this, IntersectSegment, DrawDistanceField and DrawCell index null arrays, so Build
    /// must run again before they are used.
    /// </summary>
    public void ReleaseGrids() {
        SetDistances(null);
        windingCounts_ = null;
    }

    /// <summary>
    /// Each stage needs the previous one: distances need allocated grids, and ApplySigns negates
    /// the finished distances using the completed crossing counts. A cancel between stages returns
    /// with the grids as they stand; each compute stage's elapsed time is logged.
    /// </summary>
    public void Build() {
        var stopWatch = new Stopwatch();

        AllocateGrids();
        if (GetCancelRequested()) {
            return;
        }

        stopWatch.Restart();
        ComputeDistances();
        stopWatch.Stop();
        DrawHub.WriteDebug(StringTable.GetString(-1394850773) + stopWatch.ElapsedMilliseconds.ToString());
        if (GetCancelRequested()) {
            return;
        }

        stopWatch.Restart();
        ComputeWindingCounts();
        stopWatch.Stop();
        DrawHub.WriteDebug(StringTable.GetString(-1394850808) + stopWatch.ElapsedMilliseconds.ToString());
        if (GetCancelRequested()) {
            return;
        }

        stopWatch.Restart();
        ApplySigns();
        stopWatch.Stop();
        DrawHub.WriteDebug(StringTable.GetString(-1394850351) + stopWatch.ElapsedMilliseconds.ToString());
    }

    private void AllocateGrids() {
        BoundingBox2 bounds = mesh_.GetWorldBounds();

        // Band example: maxDistance 2.5 with cellSize 1 gives (int)2.5 + 1 = 3 cells; maxDistance
        // 0 keeps 1.
        SetBandWidth(1);
        if (GetMaxDistance() != 0f) {
            SetBandWidth((int)(Math.Abs(GetMaxDistance()) / cellSize_) + 1);
        }

        // Example: X bounds 0..10, cellSize 1 and band 3 give origin -3, max 13 and countX = 16 +
        // 2 = 18, so maxCorner_.X = 15.
        float padding = cellSize_ * bandWidth_;
        SetOrigin(bounds.GetMin() - new Vector33(padding));
        Vector33 max = bounds.GetMax() + new Vector33(padding);

        SetCountX((int)((max.X - origin_.X) / cellSize_) + 2);
        SetCountY((int)((max.Y - origin_.Y) / cellSize_) + 2);
        SetCountZ((int)((max.Z - origin_.Z) / cellSize_) + 2);

        // The sum of the grid's side lengths is at least its diagonal, so no distance between two
        // points in the grid box exceeds farValue_; nodes still holding it were reached by no
        // triangle.
        farValue_ = (countX_ + countY_ + countZ_) * cellSize_;
        maxCorner_ = origin_ + new Vector33(countX_ * cellSize_, countY_ * cellSize_, countZ_ * cellSize_);

        // Jagged arrays indexed [x][y][z]; the new winding arrays start at zero.
        distances_ = new float[countX_][][];
        windingCounts_ = new short[countX_][][];

        for (int i = 0; i < distances_.Length; ++i) {
            distances_[i] = new float[countY_][];
            windingCounts_[i] = new short[countY_][];

            for (int j = 0; j < distances_[i].Length; ++j) {
                distances_[i][j] = new float[countZ_];
                windingCounts_[i][j] = new short[countZ_];
            }
        }

        // ComputeDistances only overwrites a node when the new distance is smaller than the value
        // it holds.
        ArrayUtil.mjb(distances_, farValue_);
    }

    /// <summary>
    /// Distances are exact point-to-triangle values, but each triangle visits only nodes in its
    /// cell-space bounding box widened by bandWidth_, so farther nodes keep farValue_.
    /// </summary>
    private void ComputeDistances() {
        double cellSize = cellSize_;
        double originX = origin_.X;
        double originY = origin_.Y;
        double originZ = origin_.Z;
        // Half counts split the grid into eight regions, each with its own lock, so threads
        // updating nodes in different regions do not wait on each other.
        int halfCountX = countX_ / 2;
        int halfCountY = countY_ / 2;
        int halfCountZ = countZ_ / 2;

        // SpinLock for each 8-block of Distance Field
        var locks = new SpinLock[8];

        // Triangles run in parallel and their bands can overlap, so two threads may write the same
        // node.
        Parallel.For(0, mesh_.GetFaces().Length, triangle => {
            if (GetCancelRequested()) {
                return;
            }

            Vector33[] vertices = mesh_.GetWorldVertices(triangle);

            var cornerA = new Vector34((double)vertices[0].X, (double)vertices[0].Y, (double)vertices[0].Z);
            var cornerB = new Vector34((double)vertices[1].X, (double)vertices[1].Y, (double)vertices[1].Z);
            var cornerC = new Vector34((double)vertices[2].X, (double)vertices[2].Y, (double)vertices[2].Z);

            // Vertex positions in cell units relative to origin_, so node indices come from
            // truncation.
            double ax = (cornerA[0] - originX) / cellSize;
            double ay = (cornerA[1] - originY) / cellSize;
            double az = (cornerA[2] - originZ) / cellSize;

            double bx = (cornerB[0] - originX) / cellSize;
            double by = (cornerB[1] - originY) / cellSize;
            double bz = (cornerB[2] - originZ) / cellSize;

            double cx = (cornerC[0] - originX) / cellSize;
            double cy = (cornerC[1] - originY) / cellSize;
            double cz = (cornerC[2] - originZ) / cellSize;

            // Truncated vertex extent widened by the band, with one more node on the high side,
            // then clamped to the grid. Example: x extent 4.3..6.8 with band 1 gives i0 = 3 and i1
            // = 8.
            int i0 = g3.MathUtil.Clamp((int)g3.MathUtil.Min(ax, bx, cx) - bandWidth_, 0, countX_ - 1);
            int i1 = g3.MathUtil.Clamp((int)g3.MathUtil.Max(ax, bx, cx) + bandWidth_ + 1, 0, countX_ - 1);
            int j0 = g3.MathUtil.Clamp((int)g3.MathUtil.Min(ay, by, cy) - bandWidth_, 0, countY_ - 1);
            int j1 = g3.MathUtil.Clamp((int)g3.MathUtil.Max(ay, by, cy) + bandWidth_ + 1, 0, countY_ - 1);
            int k0 = g3.MathUtil.Clamp((int)g3.MathUtil.Min(az, bz, cz) - bandWidth_, 0, countZ_ - 1);
            int k1 = g3.MathUtil.Clamp((int)g3.MathUtil.Max(az, bz, cz) + bandWidth_ + 1, 0, countZ_ - 1);

            for (int k = k0; k <= k1; k++) {
                for (int j = j0; j <= j1; j++) {
                    // The y and z halves are fixed for the whole row, so only the x half is added
                    // in the inner loop.
                    int quadrant = (j < halfCountY ? 0 : 1) | (k < halfCountZ ? 0 : 2);

                    for (int i = i0; i <= i1; i++) {
                        Vector33 point = new Vector33(i * cellSize_, j * cellSize_, k * cellSize_) + origin_;
                        float distance = PointTriangleDistance(ref point, ref vertices[0], ref vertices[1], ref vertices[2]);
                        // Unlocked read as a quick reject; the value is checked again under the
                        // lock because another thread may have stored a smaller distance in
                        // between.
                        if (distance < distances_[i][j][k]) {
                            int section = quadrant | (i < halfCountX ? 0 : 4);
                            bool lockTaken = false;
                            // The lock is used in place in the array: SpinLock is a struct, so
                            // copying an element to a local would lock only the copy.
                            locks[section].Enter(ref lockTaken);
                            if (distance < distances_[i][j][k]) {
                                distances_[i][j][k] = distance;
                            }
                            locks[section].Exit();
                        }
                    }
                }
            }
        });
    }

    /// <summary>
    /// Casts a ray along +X through each (j,k) node column and records where each triangle's
    /// projection onto the YZ plane covers that column.
    /// </summary>
    private void ComputeWindingCounts() {
        double originX = origin_.X;
        double originY = origin_.Y;
        double originZ = origin_.Z;
        double inverseCellSize = 1d / cellSize_;
        int halfCountY = countY_ / 2;
        int halfCountZ = countZ_ / 2;
        var locks = new SpinLock[8];

        Parallel.For(0, mesh_.GetFaces().Length, triangle => {
            // Cancellation is polled only on every hundredth triangle index.
            if (triangle % 100 == 0 && GetCancelRequested()) {
                return;
            }

            Vector33[] vertices = mesh_.GetWorldVertices(triangle);
            Vector33 normal = mesh_.GetWorldNormal(triangle);

            // A face whose normal has X <= 0 adds +1 and one with X > 0 adds -1; a column crossing
            // a closed surface through a -X facing face and then a +X facing one gets +1 then -1.
            short sign = 1;
            if (normal.X > 0f) {
                sign = -1;
            }

            var cornerA = new Vector34((double)vertices[0].X, (double)vertices[0].Y, (double)vertices[0].Z);
            var cornerB = new Vector34((double)vertices[1].X, (double)vertices[1].Y, (double)vertices[1].Z);
            var cornerC = new Vector34((double)vertices[2].X, (double)vertices[2].Y, (double)vertices[2].Z);

            double ax = (cornerA[0] - originX) * inverseCellSize;
            double ay = (cornerA[1] - originY) * inverseCellSize;
            double az = (cornerA[2] - originZ) * inverseCellSize;

            double bx = (cornerB[0] - originX) * inverseCellSize;
            double by = (cornerB[1] - originY) * inverseCellSize;
            double bz = (cornerB[2] - originZ) * inverseCellSize;

            double cx = (cornerC[0] - originX) * inverseCellSize;
            double cy = (cornerC[1] - originY) * inverseCellSize;
            double cz = (cornerC[2] - originZ) * inverseCellSize;

            // Only integer (j,k) positions inside the projected extent can lie in the triangle,
            // hence the ceiling of the minimum and floor of the maximum. Example: y extent
            // 2.3..5.9 gives j from 3 to 5.
            int j0 = MathHelper.Clamp((int)Math.Ceiling(MathHelper.MinOf3(ay, by, cy)), 0, countY_ - 1);
            int j1 = MathHelper.Clamp((int)Math.Floor(MathHelper.MaxOf3(ay, by, cy)), 0, countY_ - 1);
            int k0 = MathHelper.Clamp((int)Math.Ceiling(MathHelper.MinOf3(az, bz, cz)), 0, countZ_ - 1);
            int k1 = MathHelper.Clamp((int)Math.Floor(MathHelper.MaxOf3(az, bz, cz)), 0, countZ_ - 1);

            for (int k = k0; k <= k1; k++) {
                for (int j = j0; j <= j1; j++) {
                    // Locks are keyed only by the y and z halves because every write for this
                    // column stays at this (j,k).
                    int section = (j < halfCountY ? 0 : 1) | (k < halfCountZ ? 0 : 2);

                    // The 2D test runs in cell units with (j,k) as the query point; its weights
                    // interpolate the vertices' x to find where the column meets the triangle.
                    if (PointInTriangle2D(j, k, ay, az, by, bz, cy, cz, out double weightA, out double weightB, out double weightC)) {
                        // The crossing goes to the first node at or past it. Example: a crossing
                        // at x = 3.4 lands on node 4, so nodes 4 onward count it.
                        int i = (int)Math.Ceiling(weightA * ax + weightB * bx + weightC * cx);
                        // A crossing before the grid affects every node of the column, so it is
                        // stored on node 0; one at or past countX_ affects none and is dropped.
                        if (i < 0) {
                            bool lockTaken = false;
                            locks[section].Enter(ref lockTaken);
                            windingCounts_[0][j][k] += sign;
                            locks[section].Exit();
                        } else if (i < countX_) {
                            bool lockTaken = false;
                            locks[section].Enter(ref lockTaken);
                            windingCounts_[i][j][k] += sign;
                            locks[section].Exit();
                        }
                    }
                }
            }
        });
    }

    /// <summary>
    /// Walks each X column in order with a running sum of crossings and negates distances where the
    /// sum leaves remainder 1. Example: +1 at node 3 and -1 at node 7 give sums 0,0,0,1,1,1,1,0, so
    /// nodes 3 to 6 become negative. Runs on one thread and polls cancellation at every node.
    /// </summary>
    private void ApplySigns() {
        for (int k = 0; k < countZ_; k++) {
            for (int j = 0; j < countY_; j++) {
                short total = 0;
                for (int i = 0; i < countX_; i++) {
                    if (GetCancelRequested()) {
                        return;
                    }

                    total += windingCounts_[i][j][k];
                    if (total % 2 == 1) {
                        distances_[i][j][k] = -distances_[i][j][k];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Projects the point onto the triangle's plane by solving the 2x2 normal equations in the edge
    /// vectors a-c and b-c, giving weights for a and b with c's weight as the remainder.
    /// </summary>
    private float PointTriangleDistance(ref Vector33 point, ref Vector33 a, ref Vector33 b, ref Vector33 c) {
        Vector33 ac = a - c;
        Vector33 bc = b - c;
        Vector33 pc = point - c;

        float acLengthSquared = ac.LengthSquared();
        float bcLengthSquared = bc.LengthSquared();
        float acDotBc = Vector33.Dot(ac, bc);
        // The determinant is zero for a degenerate triangle; the 1e-30 floor keeps the division
        // finite.
        float inverseDeterminant = 1f / Math.Max(acLengthSquared * bcLengthSquared - acDotBc * acDotBc, 1e-30f);

        float acDotPc = Vector33.Dot(ac, pc);
        float bcDotPc = Vector33.Dot(bc, pc);

        float weightA = inverseDeterminant * (bcLengthSquared * acDotPc - acDotBc * bcDotPc);
        float weightB = inverseDeterminant * (acLengthSquared * bcDotPc - acDotBc * acDotPc);
        float weightC = 1f - weightA - weightB;

        // All weights non-negative means the projection lies on the triangle, so the distance is
        // to that point.
        if (weightA >= 0f && weightB >= 0f && weightC >= 0f) {
            return (weightA * a + weightB * b + weightC * c - point).Length();
        }

        // Otherwise the nearest point is on an edge: a positive weight on a picks the two edges
        // meeting at a, a positive weight on b the two at b, and otherwise the two at c.
        if (weightA > 0f) {
            return (float)Math.Min(PointSegmentDistance(ref point, ref a, ref b), PointSegmentDistance(ref point, ref a, ref c));
        }

        if (weightB > 0f) {
            return (float)Math.Min(PointSegmentDistance(ref point, ref a, ref b), PointSegmentDistance(ref point, ref b, ref c));
        }

        return (float)Math.Min(PointSegmentDistance(ref point, ref a, ref c), PointSegmentDistance(ref point, ref b, ref c));
    }

    /// <summary>
    /// s measures the projection from end back toward start, so s = 1 is start and s = 0 is end;
    /// clamping keeps the point on the segment. Example: start (0,0,0), end (2,0,0) and point
    /// (0.5,1,0) give s = 3/4, closest (0.5,0,0) and distance 1.
    /// </summary>
    private static double PointSegmentDistance(ref Vector33 point, ref Vector33 start, ref Vector33 end) {
        Vector33 direction = end - start;
        float lengthSquared = direction.LengthSquared();

        float s = Vector33.Dot(direction, end - point) / lengthSquared;
        if (s < 0f) {
            s = 0f;
        } else if (s > 1f) {
            s = 1f;
        }

        Vector33 closest = s * start + (1f - s) * end;
        return (point - closest).Length();
    }

    /// <summary>
    /// Returns the sign of y1*x2 - x1*y2, twice the signed area of the triangle formed with the
    /// origin. When the area is exactly zero, it compares y and then x, so 0 comes back only for
    /// identical points. Example: (1,0),(2,0) has area 0 and equal y, and x1 &lt; x2 gives -1.
    /// </summary>
    private static int Orientation(double x1, double y1, double x2, double y2, out double twiceSignedArea) {
        twiceSignedArea = y1 * x2 - x1 * y2;

        if (twiceSignedArea > 0d) {
            return 1;
        }
        if (twiceSignedArea < 0d) {
            return -1;
        }
        if (y2 > y1) {
            return 1;
        }
        if (y2 < y1) {
            return -1;
        }
        if (x1 > x2) {
            return 1;
        }
        if (x1 < x2) {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Moves the query point to the origin and requires the three edges, as seen from it, to share
    /// one nonzero orientation. Each twice-area belongs to the edge opposite a vertex, so dividing
    /// by their sum gives that vertex's weight. Example: query (0,0) with triangle
    /// (1,0),(0,1),(-1,-1) gives three areas of -1, so each weight is 1/3.
    /// </summary>
    private static bool PointInTriangle2D(double x0, double y0, double x1, double y1, double x2, double y2, double x3, double y3, out double weightA, out double weightB, out double weightC) {
        weightA = 0d;
        weightB = 0d;
        weightC = 0d;

        x1 -= x0;
        x2 -= x0;
        x3 -= x0;
        y1 -= y0;
        y2 -= y0;
        y3 -= y0;

        int signA = Orientation(x2, y2, x3, y3, out weightA);
        // Zero happens only when vertices 2 and 3 coincide; the later checks also reject zero,
        // since it cannot equal a nonzero signA.
        if (signA == 0) {
            return false;
        }

        if (Orientation(x3, y3, x1, y1, out weightB) != signA) {
            return false;
        }

        if (Orientation(x1, y1, x2, y2, out weightC) != signA) {
            return false;
        }

        double sum = weightA + weightB + weightC;
        // The sum can be zero when all three areas are zero and only the tie-break set the signs;
        // the weights would be undefined.
        if (sum == 0d) {
            throw new Exception(StringTable.GetString(-1394850382));
        }

        weightA = weightA / sum;
        weightB = weightB / sum;
        weightC = weightC / sum;
        return true;
    }

    /// <summary>
    /// Clips the segment to the grid box, then scans each cell in the clipped segment's index range
    /// and samples the field where the segment enters and leaves that cell. A cell is a hit when
    /// either sample, minus threshold, is negative; the scan does not stop at the first hit, so
    /// debug drawing covers every hit cell.
    /// </summary>
    public bool IntersectSegment(Edge2 edge, float threshold) {
        var ray = new Frame(edge.first, edge.second - edge.first);
        Vector33 delta = edge.second - edge.first;
        float length = delta.Length();

        float gridEnter = 0f;
        float gridExit = 0f;
        // A miss, or an entry beyond the segment's length, means the segment never reaches the
        // grid.
        if (!RayBoxIntersect(ray, GetOrigin(), maxCorner_, out gridEnter, out gridExit)) {
            return false;
        }
        if (gridEnter > length) {
            return false;
        }

        Vector33 start = edge.first;
        Vector33 end = edge.second;
        // Endpoints outside the box are moved onto it and nudged inward along the ray by a small
        // fraction of ray.GetSize().
        if (gridEnter > 0f) {
            start = ray.PointAt(gridEnter) + ray.GetSize() * 0.0001f;
        }
        if (length > gridExit) {
            end = ray.PointAt(gridExit) - ray.GetSize() * 0.0001f;
        }

        delta = end - start;
        length = delta.Length();

        Vector33 startCell = (start - origin_) / cellSize_;
        Vector33 endCell = (end - origin_) / cellSize_;

        // The floor of the low end and the ceiling of the high end bracket every cell that the
        // clipped segment touches.
        int i0 = MathHelper.Clamp((int)Math.Floor((double)Math.Min(startCell.X, endCell.X)), 0, countX_ - 1);
        int i1 = MathHelper.Clamp((int)Math.Ceiling((double)Math.Max(startCell.X, endCell.X)), 0, countX_ - 1);
        int j0 = MathHelper.Clamp((int)Math.Floor((double)Math.Min(startCell.Y, endCell.Y)), 0, countY_ - 1);
        int j1 = MathHelper.Clamp((int)Math.Ceiling((double)Math.Max(startCell.Y, endCell.Y)), 0, countY_ - 1);
        int k0 = MathHelper.Clamp((int)Math.Floor((double)Math.Min(startCell.Z, endCell.Z)), 0, countZ_ - 1);
        int k1 = MathHelper.Clamp((int)Math.Ceiling((double)Math.Max(startCell.Z, endCell.Z)), 0, countZ_ - 1);

        var cellExtent = new Vector33(cellSize_);
        float cellEnter = 0f;
        float cellExit = 0f;
        var segment = new Frame(start, end - start);
        bool hit = false;

        // Upper bounds are exclusive, so i+1, j+1 and k+1 stay inside the grid, which
        // InterpolateOffset and DrawCell rely on when they read the far corners.
        for (int k = k0; k < k1; k++) {
            for (int j = j0; j < j1; j++) {
                for (int i = i0; i < i1; i++) {
                    Vector33 cellMin = new Vector33(i * cellSize_, j * cellSize_, k * cellSize_) + origin_;
                    Vector33 cellMax = cellMin + cellExtent;

                    if (!RayBoxIntersect(segment, cellMin, cellMax, out cellEnter, out cellExit)) {
                        continue;
                    }
                    // Entry and exit are clamped to the part of the cell inside the segment before
                    // sampling.
                    if (!(cellEnter < length)) {
                        continue;
                    }

                    if (length < cellExit) {
                        cellExit = length;
                    }
                    if (cellEnter < 0f) {
                        cellEnter = 0f;
                    }

                    Vector33 enterPoint = segment.PointAt(cellEnter);
                    Vector33 exitPoint = segment.PointAt(cellExit);
                    float enterValue = InterpolateOffset(enterPoint, i, j, k, cellMin, threshold);
                    float exitValue = InterpolateOffset(exitPoint, i, j, k, cellMin, threshold);

                    if (enterValue < 0f || exitValue < 0f) {
                        if (GetDebugEnabled()) {
                            DrawCell(cellMin, cellMax, SKColors.Red, 2f, i, j, k);
                            DrawHub.AddPoint(enterPoint, true, SKColors.DarkGreen, 5f, enterValue.ToString(StringTable.GetString(-1394850442)));
                            DrawHub.AddPoint(exitPoint, true, SKColors.DodgerBlue, 5f, exitValue.ToString(StringTable.GetString(-1394850442)));
                        }
                        hit = true;
                    }
                }
            }
        }

        return hit;
    }

    /// <summary>
    /// Wraps the endpoints in an Edge2 so both overloads share one implementation.
    /// </summary>
    public bool IntersectSegment(Vector33 start, Vector33 end, float threshold) {
        var edge = default(Edge2);
        edge.first = start;
        edge.second = end;
        return IntersectSegment(edge, threshold);
    }

    // trilinear interpolation of the cell's corner distances, minus the offset
    private float InterpolateOffset(Vector33 point, int i, int j, int k, Vector33 cellMin, float offset) {
        // Scaling by 2 / cellSize_ maps cellMin to 0 and the opposite corner to 2 on each axis;
        // with cellSize 0.5, a point 0.25 past cellMin in x gets x = 1. The eight reads need i+1,
        // j+1 and k+1 inside the grid.
        Vector33 local = (point - cellMin) * inverseHalfCell_ - Vector33.Zero;
        float x = local.X;
        float y = local.Y;
        float z = local.Z;

        return 0f
            + 0.125f * (1f - x) * (1f - y) * (1f - z) * distances_[i][j][k]
            + 0.125f * (1f + x) * (1f - y) * (1f - z) * distances_[i + 1][j][k]
            + 0.125f * (1f + x) * (1f + y) * (1f - z) * distances_[i + 1][j + 1][k]
            + 0.125f * (1f - x) * (1f + y) * (1f - z) * distances_[i][j + 1][k]
            + 0.125f * (1f - x) * (1f - y) * (1f + z) * distances_[i][j][k + 1]
            + 0.125f * (1f + x) * (1f - y) * (1f + z) * distances_[i + 1][j][k + 1]
            + 0.125f * (1f + x) * (1f + y) * (1f + z) * distances_[i + 1][j + 1][k + 1]
            + 0.125f * (1f - x) * (1f + y) * (1f + z) * distances_[i][j + 1][k + 1]
            - offset;
    }

    /// <summary>
    /// Per axis, scales the distance from the ray's start to the two box faces by ray.GetScale();
    /// entry is the largest per-axis minimum and exit the smallest maximum. A negative exit puts
    /// the box behind the start, and entry past exit is a miss.
    /// </summary>
    private bool RayBoxIntersect(Frame ray, Vector33 boxMin, Vector33 boxMax, out float tEnter, out float tExit) {
        float tx0 = (boxMin.X - ray.GetStart().X) * ray.GetScale().X;
        float tx1 = (boxMax.X - ray.GetStart().X) * ray.GetScale().X;
        float ty0 = (boxMin.Y - ray.GetStart().Y) * ray.GetScale().Y;
        float ty1 = (boxMax.Y - ray.GetStart().Y) * ray.GetScale().Y;
        float tz0 = (boxMin.Z - ray.GetStart().Z) * ray.GetScale().Z;
        float tz1 = (boxMax.Z - ray.GetStart().Z) * ray.GetScale().Z;

        // Math.Min and Math.Max return NaN if either float input is NaN, so a NaN here would spoil
        // both results; float.MinValue keeps the ordering usable.
        if (float.IsNaN(tx0)) {
            tx0 = float.MinValue;
        }
        if (float.IsNaN(tx1)) {
            tx1 = float.MinValue;
        }
        if (float.IsNaN(ty0)) {
            ty0 = float.MinValue;
        }
        if (float.IsNaN(ty1)) {
            ty1 = float.MinValue;
        }
        if (float.IsNaN(tz0)) {
            tz0 = float.MinValue;
        }
        if (float.IsNaN(tz1)) {
            tz1 = float.MinValue;
        }

        tEnter = Math.Max(Math.Max(Math.Min(tx0, tx1), Math.Min(ty0, ty1)), Math.Min(tz0, tz1));
        tExit = Math.Min(Math.Min(Math.Max(tx0, tx1), Math.Max(ty0, ty1)), Math.Max(tz0, tz1));

        if (tExit < 0f) {
            return false;
        }
        if (tEnter > tExit) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Draws only the first ten Z slices, or fewer if the grid is shallower. Nodes below farValue_
    /// in magnitude are shaded by magnitude over maxNear, the largest signed near value, and nodes
    /// at exactly -farValue_ or farValue_ get fixed colours.
    /// </summary>
    public void DrawDistanceField() {
        DrawHub.ClearAll();

        float maxNear = float.MinValue;
        for (int i = 0; i < distances_.Length; i++) {
            for (int j = 0; j < distances_[i].Length; j++) {
                for (int k = 0; k < distances_[i][j].Length; k++) {
                    if (Math.Abs(distances_[i][j][k]) < farValue_) {
                        maxNear = Math.Max(distances_[i][j][k], maxNear);
                    }
                }
            }
        }

        int sliceCount = Math.Min(10, countZ_);
        for (int k = 0; k < sliceCount; k++) {
            for (int j = 0; j < countY_; j++) {
                for (int i = 0; i < countX_; i++) {
                    Vector33 point = new Vector33(i * cellSize_, j * cellSize_, k * cellSize_) + origin_;
                    float magnitude = Math.Abs(distances_[i][j][k]);

                    if (magnitude < farValue_) {
                        SKColor color = DrawingHelpers.ColorFromRatio(magnitude / maxNear);
                        DrawHub.AddPoint(point, false, color, 3f, null);
                    } else if (distances_[i][j][k] == -farValue_) {
                        DrawHub.AddPoint(point, false, SKColors.DarkGreen, 3f, null);
                    } else if (distances_[i][j][k] == farValue_) {
                        DrawHub.AddPoint(point, false, SKColors.DodgerBlue, 3f, null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Labels the cell's eight corner nodes with their stored distances; indices run to i+1, j+1
    /// and k+1, so the caller must pass a cell below the grid's last layer on each axis.
    /// </summary>
    private void DrawCell(Vector33 cellMin, Vector33 cellMax, SKColor color, float lineWidth, int i, int j, int k) {
        new BoundingBox3(cellMin, cellMax).LineWidth = lineWidth;

        for (int x = i; x <= i + 1; x++) {
            for (int y = j; y <= j + 1; y++) {
                for (int z = k; z <= k + 1; z++) {
                    Vector33 corner = new Vector33(x * cellSize_, y * cellSize_, z * cellSize_) + origin_;
                    string label = distances_[x][y][z].ToString(StringTable.GetString(-1394850442));
                    DrawHub.AddPoint(corner, true, SKColors.Black, 5f, label);
                }
            }
        }
    }
}
