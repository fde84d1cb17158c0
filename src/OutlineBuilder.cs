/*
 * Builds a convex hull with a Graham-style scan: FindPivot picks the lowest point,
 * PivotAngleComparer orders the rest by angle around it, and ComputeHull walks that order keeping
 * a stack of hull points. ComputeHull changes the caller's list by removing the pivot, sorting it
 * and removing its first point. DrawDebug draws the points and the closed hull.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;

internal sealed class OutlineBuilder {
    public static List<Vector2> ComputeHull( List<Vector2> points) {
        PivotAngleComparer comparer = new PivotAngleComparer();
        // Exactly three points come back as the same list, unsorted. Empty or one-point input
        // throws at points[0], since nothing is left once the pivot is removed.
        if (points.Count == 3) {
            return points;
        }
        comparer.Pivot = FindPivot(points);
        points.Remove(comparer.Pivot);
        points.Sort(comparer.Compare);
        
        List<Vector2> list = (new List<Vector2>());
        
        list.Add(comparer.Pivot);
        list.Add(points[0]);
        points.RemoveAt(0);
        for (int i = 0; i < points.Count; i++) {
            // A right turn from the last two kept points pops the last one, and i-- retries the
            // same point against the shorter stack; collinear points are kept.
            if (!Geometry2.IsRightOf(list[list.Count - 2], list[list.Count - 1], points[i])) {
                list.Add(points[i]);
                continue;
            }
            
            list.RemoveAt(list.Count - 1);
            i--;
        }
        
        return list;
    }
    
    /// <summary>
    /// Picks the smallest Y. Ties go to the larger X. The
    /// float.MaxValue seed means any real point replaces it.
    /// </summary>
    private static Vector2 FindPivot( List<Vector2> points) {
        Vector2 current = default(Vector2);
        Vector2 lowest = new Vector2(float.MaxValue);
        foreach (Vector2 point in points)
        {
            current = point;
            if (current.Y < lowest.Y || (current.Y == lowest.Y && current.X > lowest.X)) {
                lowest = current;
            }
        }
        
        return lowest;
    }
    
    private static void DrawDebug( List<Vector2> points,  List<Vector2> hull,  Vector2 pivot) {
        DrawHub.ClearAll();
        Vector33 position = new Vector33(pivot.X, pivot.Y, 0.5f);
        SKColor? sKColor = new SKColor?(SKColors.Red);
        DrawHub.AddPoint(position, false, sKColor, 10f, StringTable.GetString(-1394796830));
        int j;
        // Input points are labelled from 1 in list order.
        for (j = 1; j <= points.Count; j++)
        {
            Vector2 point = points[j - 1];
            position = new Vector33(point.X, point.Y, 0.5f);
            sKColor = new SKColor?(SKColors.DeepSkyBlue);
            string label = j.ToString();
            DrawHub.AddPoint(position, true, sKColor, 10f, label);
        }
        
        // The last hull point connects back to the first, closing the outline.
        for (j = 0; j < hull.Count; j++)
        {
            int current = j;
            int next = j + 1;
            if (next == hull.Count)
            {
                next = 0;
            }
            Vector2 from = hull[current];
            Vector2 to = hull[next];
            position = new Vector33(from.X, from.Y, 0.5f);
            Vector33 position2 = new Vector33(to.X, to.Y, 0.5f);
            DrawHub.AddLine(position, position2);
        }
    }
    
    private sealed class PivotAngleComparer {
        public Vector2 Pivot;
        
        /// <summary>
        /// Returns -1 when second lies left of the ray pivot→first, 1 when it lies right. Points
        /// collinear with the pivot are ordered nearest first.
        /// </summary>
        internal int Compare( Vector2 first,  Vector2 second) {
            Vector2 point = Pivot;
            Vector2 point2 = first;
            Vector2 point3 = second;
            if (Geometry2.IsLeftOf(point, point2, point3)) {
                return -1;
            }
            if (Geometry2.IsRightOf(point, point2, point3)) {
                return 1;
            }
            float dx1 = point2.X - point.X;
            float dy1 = point2.Y - point.Y;
            float dx2 = point3.X - point.X;
            float dy2 = point3.Y - point.Y;
            // Collinear points order by squared distance from the pivot. Example: pivot (0,0) puts
            // (1,0) before (3,0).
            return (dx1 * dx1 + dy1 * dy1).CompareTo(dx2 * dx2 + dy2 * dy2);
        }
    }
}
