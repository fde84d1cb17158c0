/*
 * Models a closed 2D polygon at a fixed height: its vertex list, bounding box, winding flag, area,
 * and links to related contours. Each constructor derives bounds, winding and area from the
 * points, and optionally reverses the points so that clockwise input becomes the other winding.
 * Bounds, area and winding are cached fields, so code that edits Points must call Refresh or the
 * matching Update method, or the cached values go stale. Once triangle indices are set,
 * FindConnected compares this contour with others by bounding-box overlap, shared triangles and a
 * short walk across mesh neighbours, and fills the holes or shells list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SkiaSharp;

sealed public class Contour {
    /// <summary>
    /// Each constructor stores the caller's list itself, not a copy, so Reverse and Scale also
    /// change the caller's list.
    /// </summary>
    public List<Point2D> Points;
    public Point2D BoundsMax, BoundsMin;
    public List<DoublePair> PolarPoints;
    public DoublePair PolarMax, PolarMin;
    public Guid Id;
    public int Layer;
    public bool IsSelected;
    /// <summary>
    /// Cached winding that only the constructors, Refresh, UpdateOrientation, Reverse and
    /// SetClockwise change.
    /// </summary>
    bool isClockwise;

    public double Height;
    public int Category;

    public bool Normalize, IsHole;
    /// <summary>
    /// Triangle indices into the mesh passed to FindConnected; negative entries are skipped there.
    /// </summary>
    HashSet<int> indices;
    List<Contour> holes;
    List<Contour> shells;
    bool isSplit, isTriangulated, isLocked, isMarked, isConvex, isDirty;
    /// <summary>
    /// Holds whatever the last area setter stored; the first constructor stores twice the enclosed
    /// area.
    /// </summary>
    double area;

    public Contour(List<Point2D> points, double height, int layer, bool normalize, int category, bool isHole, Guid id) {
        Layer = layer;
        Points = points;
        Normalize = normalize;
        Id = id;
        IsHole = isHole;
        Height = height;
        Category = category;
        // Accumulates the shoelace sum over every edge, wrapping the last vertex back to the
        // first. For the square (0,0),(1,0),(1,1),(0,1) the terms are 0, 1, 1, 0, so the sum is 2.
        var doubleArea = 0d;

        // Bounds start inverted, so an empty list keeps them inverted, and OverlapsWith then
        // returns false for every other contour.
        BoundsMin = new Point2D(double.MaxValue);
        BoundsMax = new Point2D(double.MinValue);
        for (var current = 0; current < points.Count; current++) {
            var next = current + 1;
            if (current == points.Count - 1)
                next = 0;
            BoundsMin.X = Math.Min(points[current].X, BoundsMin.X);
            BoundsMin.Y = Math.Min(points[current].Y, BoundsMin.Y);
            BoundsMax.X = Math.Max(points[current].X, BoundsMax.X);
            BoundsMax.Y = Math.Max(points[current].Y, BoundsMax.Y);
            doubleArea += points[current].X * points[next].Y
                - points[next].X * points[current].Y;
        }

        // A positive sum sets the clockwise flag, so the square above is flagged clockwise and
        // stores area 2.
        SetClockwise(doubleArea > 0d);
        SetArea(Math.Abs(doubleArea));
        if (normalize && IsClockwise())
            Reverse();
    }

    /// <summary>
    /// Takes identity, layer, height and category from the source, but works out winding, bounds
    /// and area again from the new points.
    /// </summary>
    public Contour(List<Point2D> points, Contour source) {
        Id = source.Id;
        Layer = source.Layer;
        Points = points;
        // Refresh runs before Normalize is copied, but the reversal check below uses only the
        // copied value.
        Refresh();
        Normalize = source.Normalize;
        IsHole = source.IsHole;
        Height = source.Height;
        Category = source.Category;
        if (Normalize)
            if (IsClockwise())
                Reverse();
    }

    /// <summary>
    /// These stopwatches are static, so every contour shares them.
    /// </summary>
    public static Stopwatch ClipTimer = new Stopwatch(), MergeTimer = new Stopwatch(), HoleTimer = new Stopwatch(), DrawTimer = new Stopwatch();
    public bool IsClockwise() {
        return isClockwise;
    }

    public void SetClockwise(bool value) {
        isClockwise = value;
    }

    public bool IsCounterClockwise() {
        return !IsClockwise();
    }

    public bool IsSolid() {
        return !IsHole;
    }

    public HashSet<int> GetIndices() {
        return indices;
    }

    public void SetIndices(HashSet<int> value) {
        indices = value;
    }

    public List<Contour> GetHoles() {
        return holes;
    }

    public void SetHoles(List<Contour> value) {
        holes = value;
    }

    public List<Contour> GetShells() {
        return shells;
    }

    public void SetShells(List<Contour> value) {
        shells = value;
    }

    public bool GetIsSplit() {
        return isSplit;
    }

    public void SetIsSplit(bool value) {
        isSplit = value;
    }

    public bool GetIsTriangulated() {
        return isTriangulated;
    }

    public void SetIsTriangulated(bool value) {
        isTriangulated = value;
    }

    public bool GetIsLocked() {
        return isLocked;
    }

    public void SetIsLocked(bool value) {
        isLocked = value;
    }

    public bool GetIsMarked() {
        return isMarked;
    }

    public void SetIsMarked(bool value) {
        isMarked = value;
    }

    public bool GetIsConvex() {
        return isConvex;
    }

    public void SetIsConvex(bool value) {
        isConvex = value;
    }

    public bool GetIsDirty() {
        return isDirty;
    }

    public void SetIsDirty(bool value) {
        isDirty = value;
    }

    public double GetArea() {
        return area;
    }

    public void SetArea(double value) {
        area = value;
    }
    /// <summary>
    /// MemberwiseClone is shallow: the clone shares the holes, shells and polar lists with this
    /// contour, and its polar values are not offset. Only the points and bounds are moved. Indices
    /// are cleared, so SetIndices must run before FindConnected is used on the clone.
    /// </summary>
    public Contour CloneOffset(Guid id, Point2D offset) {
        var clone = (Contour) MemberwiseClone();
        clone.Id = id;
        clone.SetIndices(null);
        clone.BoundsMin = BoundsMin + offset;
        clone.BoundsMax = BoundsMax + offset;
        clone.Points = new List<Point2D>(Points.Count);
        for (var i = 0; i < Points.Count; i++)
            clone.Points.Add(Points[i] + offset);
        return clone;
    }

    public void Refresh() {
        UpdateOrientation();
        UpdateBounds();
        UpdateArea();
    }
    /// <summary>
    /// Writes the result of Geometry2.IsCounterClockwise straight into the clockwise flag.
    /// </summary>
    public void UpdateOrientation() {
        SetClockwise(Geometry2.IsCounterClockwise(Points));
    }
    public void UpdateArea() {
        SetArea(Math.Abs(2d * Geometry2.SignedArea(Points)));
    }

    public void UpdateBounds() {
        BoundsMin = new Point2D(double.MaxValue);
        BoundsMax = new Point2D(double.MinValue);
        for (var i = 0; i < Points.Count; i++) {
            BoundsMin.X = Math.Min(Points[i].X, BoundsMin.X);
            BoundsMin.Y = Math.Min(Points[i].Y, BoundsMin.Y);
            BoundsMax.X = Math.Max(Points[i].X, BoundsMax.X);
            BoundsMax.Y = Math.Max(Points[i].Y, BoundsMax.Y);
        }
    }

    /// <summary>
    /// Converts each vertex to a (radius, angle) pair about the origin, using Atan2, and tracks the
    /// running minimum and maximum pairs.
    /// </summary>
    public void UpdatePolar() {
        PolarPoints = new List<DoublePair>(Points.Count);
        PolarMin = new DoublePair(double.MaxValue);
        PolarMax = new DoublePair(double.MinValue);

        foreach (var point in Points) {
            var polar = new DoublePair(point.Length(), Math.Atan2(point.Y, point.X));
            PolarMin = DoublePair.Min(PolarMin, polar);
            PolarMax = DoublePair.Max(PolarMax, polar);
            PolarPoints.Add(polar);
        }
    }

    /// <summary>
    /// True only for contours on the same layer whose bounding boxes intersect. Boxes that just
    /// touch count as overlapping because the comparisons are strict.
    /// </summary>
    public bool OverlapsWith(Contour other) {
        if (other.Layer != Layer)
            return false;

        if (other.BoundsMin.X > BoundsMax.X || BoundsMin.X > other.BoundsMax.X ||
            BoundsMin.Y > other.BoundsMax.Y ||
            other.BoundsMin.Y > BoundsMax.Y)
            return false;

        return true;
    }

    /// <summary>
    /// True when the point lies outside the bounding box on any side. A point on the box edge
    /// returns false.
    /// </summary>
    public bool PrecedesInSweep(Point2D point) {
        return point.X < BoundsMin.X || point.X > BoundsMax.X ||
               point.Y > BoundsMax.Y || point.Y < BoundsMin.Y;
    }

    /// <summary>
    /// Flips the cached flag instead of computing it again, which keeps it consistent only if it
    /// was correct before.
    /// </summary>
    public void Reverse() {
        Points.Reverse();
        SetClockwise(!IsClockwise());
    }

    /// <summary>
    /// Scales each vertex and rebuilds the bounds in the same pass.
    /// </summary>
    public void Scale(double scaleX, double scaleY) {
        BoundsMin = new Point2D(double.MaxValue);
        BoundsMax = new Point2D(double.MinValue);
        for (var i = 0; i < Points.Count; i++) {
            var scaled = new Point2D(Points[i].X * scaleX, Points[i].Y * scaleY);
            BoundsMin.X = Math.Min(scaled.X, BoundsMin.X);
            BoundsMin.Y = Math.Min(scaled.Y, BoundsMin.Y);
            BoundsMax.X = Math.Max(scaled.X, BoundsMax.X);
            BoundsMax.Y = Math.Max(scaled.Y, BoundsMax.Y);
            Points[i] = scaled;
        }

        // A scale with one negative factor mirrors the polygon, which reverses its winding.
        // Reversing the points restores the original winding, so the cached flag stays valid.
        if (scaleX * scaleY < 0d)
            Points.Reverse();
        // The stored area scales by the absolute product; for example, scales 2 and -3 multiply it
        // by 6.
        SetArea(GetArea() * Math.Abs(scaleX * scaleY));
    }

    public Point2D GetCentroid() {
        return GetCentroid3D().ToPoint2D();
    }
    /// <summary>
    /// Plain mean of the vertices, not the area centroid, with Z taken from Height. An empty
    /// contour gives Vector34.Zero.
    /// </summary>
    public Vector34 GetCentroid3D() {
        if (Points.Count == 0)
            return Vector34.Zero;

        var x = Points.Average(p => p.X);
        var y = Points.Average(p => p.Y);
        return new Vector34(x, y, Height);
    }

    /// <summary>
    /// Draws one line per edge, wrapping the last vertex back to the first to close the loop. Lines
    /// are blue by default and red for counterclockwise contours, and an explicit color overrides
    /// both.
    /// </summary>
    public void DrawOutline(int pass, float offsetX, SKColor? color, bool selected) {
        var offsetZ = 0d;
        var lineColor = SKColors.Blue;
        if (IsCounterClockwise()) lineColor = SKColors.Red;
        if (color.HasValue) lineColor = color.Value;

        for (var i = 0; i < Points.Count; i++) {
            var next = i == Points.Count - 1 ? 0 : i + 1;
            var start = PointConverter.Convert(new Vector34(Points[i].X + offsetX, Points[i].Y, Height + offsetZ));
            var end = PointConverter.Convert(new Vector34(Points[next].X + offsetX, Points[next].Y, Height + offsetZ));
            DrawHub.AddLine(new LineSegment2(start, end, lineColor, null, 1f, false, false));
        }
    }

    public void ResolveHoles(List<Contour> contours, Mesh2 mesh, Vector34[] vertices) {
        SetHoles(FindConnected(contours, mesh, vertices, false));
    }

    public void ResolveShells(List<Contour> contours, Mesh2 mesh, Vector34[] vertices) {
        SetShells(FindConnected(contours, mesh, vertices, true));
    }

    /// <summary>
    /// Requires indices on this contour and on every candidate. The level comes from the first
    /// contour in the list, cast to float.
    /// </summary>
    List<Contour> FindConnected(List<Contour> contours, Mesh2 mesh, Vector34[] vertices, bool upward) {
        var connected = new List<Contour>();
        if (contours.Count == 0)
            return connected;

        var height = (float) contours.First().Height;
        // Candidates are the contours whose bounding box overlaps this one on the same layer.
        var candidates = contours.Where(IsOverlappedBy).ToList();
        var unmatched = new List<Contour>();

        // First pass: a candidate that shares any non-negative triangle index with this contour is
        // connected at once.
        foreach (var candidate in candidates) {
            var shared = false;
            foreach (var index in candidate.GetIndices()) {
                if (index < 0)
                    continue;

                if (GetIndices().Contains(index)) {
                    shared = true;
                    break;
                }
            }

            if (shared)
                connected.Add(candidate);
            else
                unmatched.Add(candidate);
        }

        // Second pass: starting from each triangle of this contour, walk across the mesh to reach
        // the level and match the triangle found there to a remaining candidate. The pass stops
        // early once no candidates are left.
        foreach (var index in GetIndices()) {
            if (index < 0)
                continue;
            if (unmatched.Count == 0)
                break;

            var corners = new[] {
                vertices[mesh.GetTriangles()[index].Vertices[0]],
                vertices[mesh.GetTriangles()[index].Vertices[1]],
                vertices[mesh.GetTriangles()[index].Vertices[2]]
            };

            var maxZ = corners.Max(v => v.Z);
            var minZ = corners.Min(v => v.Z);

            // Triangles whose Z range straddles the level are skipped; only triangles wholly on
            // one side start a walk.
            if (maxZ > height && minZ < height)
                continue;

            var found = -1;

            var current = index;
            // Greedy walk of at most 10 steps. Upward, each step moves to the neighbour with the
            // highest top corner; downward, to the one with the lowest bottom corner. The walk
            // ends when a neighbour rises above the level (upward) or drops below it (downward).
            for (var step = 0; step < 10; step++) {
                var bestMax = -3.4028234663852886E+38;
                var bestMin = 3.4028234663852886E+38;
                var next = -1;

                for (var side = 0; side < 3; side++) {
                    var neighbor = mesh.GetTriangles()[current].Neighbors[side];
                    if (neighbor < 0)
                        continue;

                    var neighborCorners = new[] {
                        vertices[mesh.GetTriangles()[neighbor].Vertices[0]],
                        vertices[mesh.GetTriangles()[neighbor].Vertices[1]],
                        vertices[mesh.GetTriangles()[neighbor].Vertices[2]]
                    };
                    if (upward) {
                        var top = neighborCorners.Max(v => v.Z);
                        if (top > bestMax) {
                            next = neighbor;
                            bestMax = top;
                        }

                        if (top <= height)
                            continue;

                        found = neighbor;
                        // Setting step to 10 also ends the outer loop after this break.
                        step = 10;
                        break;
                    }

                    var bottom = neighborCorners.Min(v => v.Z);
                    if (bottom < bestMin) {
                        next = neighbor;
                        bestMin = bottom;
                    }

                    if (bottom >= height)
                        continue;

                    found = neighbor;
                    step = 10;
                    break;
                }

                // A triangle with no neighbours ends the walk with nothing found.
                if (next < 0)
                    break;
                current = next;
            }

            if (found == -1)
                continue;

            // Only the first unmatched candidate that holds the found triangle is connected, and
            // it is removed so it cannot match again.
            for (var i = 0; i < unmatched.Count; i++) {
                if (unmatched[i].GetIndices().Contains(found)) {
                    connected.Add(unmatched[i]);
                    unmatched.RemoveAt(i);
                    break;
                }
            }
        }

        return connected;
    }

    /// <summary>
    /// Method-group form of OverlapsWith used by the candidate filter.
    /// </summary>
    bool IsOverlappedBy(Contour other) {
        return other.OverlapsWith(this);
    }
}
