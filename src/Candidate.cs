/*
 * Pairs a start edge and an end edge with the intersection record that links them, and turns that
 * record into a move: a Mode, an IsBlocked flag, an Offset and a Target. The constructor copies
 * four hit flags and takes the hit's Schedule point as the anchor. UpdateMode derives the move
 * from those flags. ResolveOverlaps and ClampOffset read Offset and Mode, so UpdateMode must run
 * first, and both can only clear IsBlocked, never set it.
 */
using System.Collections.Generic;
using SkiaSharp;
using System.Diagnostics;

internal sealed class Candidate {
    private Edge start;
    
    private Edge end;
    
    private ExposureSchedule intersection;
    
    private Point2D anchor;
    
    public int StartIndex;
    
    public int EndIndex;
    
    /// <summary>
    /// TargetIndex and SourceIndex stay -1 until a blocked mode records one; start-based modes fill
    /// TargetIndex and end-based ones fill SourceIndex.
    /// </summary>
    public int TargetIndex = -1;
    
    public int SourceIndex = -1;
    
    public bool HasLeftHit;
    
    public bool HasRightHit;
    
    public bool HasTopHit;
    
    public bool HasBottomHit;
    
    public int StartId;
    
    public int EndId;
    
    public bool Crossed;
    
    public int Mode;
    
    public bool IsBlocked;
    
    /// <summary>
    /// Offset and Target are written only in blocked branches of UpdateMode, so unblocked modes
    /// keep whatever was there before, and the no-flag branch leaves Mode unchanged too.
    /// </summary>
    public Point2D Offset;
    
    public Point2D Target;
    
    /// <summary>
    /// Inverted, Smooth, Flipped and Locked become left, right, top and bottom. StartId and EndId
    /// come from the edges' Index, while StartIndex and EndIndex come from the caller, so the two
    /// pairs can differ.
    /// </summary>
    public Candidate( Edge startEdge,  Edge endEdge,  ExposureSchedule hit,  int startIndex,  int endIndex) {
        SetStart(startEdge);
        SetEnd(endEdge);
        StartId = startEdge.Index;
        EndId = endEdge.Index;
        SetAnchor(hit.Schedule);
        SetIntersection(hit);
        HasLeftHit = hit.Inverted;
        HasRightHit = hit.Smooth;
        HasTopHit = hit.Flipped;
        HasBottomHit = hit.Locked;
        StartIndex = startIndex;
        EndIndex = endIndex;
    }
    
    public Edge GetStart() {
        return start;
    }
    
    public void SetStart( Edge value) {
        start = value;
    }
    
    public Edge GetEnd() {
        return end;
    }
    
    public void SetEnd( Edge value) {
        end = value;
    }
    
    public ExposureSchedule GetIntersection() {
        return intersection;
    }
    
    public void SetIntersection( ExposureSchedule value) {
        intersection = value;
    }
    
    public Point2D GetAnchor() {
        return anchor;
    }
    
    public void SetAnchor( Point2D value) {
        anchor = value;
    }
    
    /// <summary>
    /// Branches are tried in order and the first match wins: a mirrored hit first, then the
    /// two-side pairs, then any single side. Left and top together always lead to Mode 1 or 2 for a
    /// non-mirrored hit, whatever the other flags hold.
    /// </summary>
    public void UpdateMode( int layer) {
        // For a mirrored hit only left-and-top blocks, using a start-based Offset under Mode 8;
        // the rest are Mode 9 and unblocked, so Modes 8 and 9 each cover two different cases.
        if (GetIntersection().Mirrored) {
            if (HasLeftHit && HasTopHit) {
                IsBlocked = true;
                Offset = GetStart().Direction();
                Target = GetStart().StartPoint;
                TargetIndex = StartIndex;
                Mode = 8;
            }
            else {
                IsBlocked = false;
                Mode = 9;
            }
        }
        else if (HasLeftHit && HasTopHit) {
            // Crossed tells whether the end edge's end point lies left of the start edge's line;
            // that side selects end-based Mode 1 over start-based Mode 2.
            Crossed = Geometry2.IsLeftOf(GetStart().StartPoint, GetStart().EndPoint, GetEnd().EndPoint);
            if (Crossed) {
                IsBlocked = true;
                // End-based modes negate the end edge's Direction() and record SourceIndex. Start-based
                // modes use Direction() as is and record TargetIndex.
                Offset = -GetEnd().Direction();
                Target = GetEnd().EndPoint;
                SourceIndex = EndIndex;
                Mode = 1;
            }
            else {
                IsBlocked = true;
                Offset = GetStart().Direction();
                Target = GetStart().StartPoint;
                TargetIndex = StartIndex;
                Mode = 2;
            }
        }
        else if (HasLeftHit && HasBottomHit) {
            // This pair tests the end edge's start point instead; lying left of the start edge
            // needs no move (Mode 3).
            Crossed = Geometry2.IsLeftOf(GetStart().StartPoint, GetStart().EndPoint, GetEnd().StartPoint);
            if (Crossed) {
                IsBlocked = false;
                Mode = 3;
            }
            else {
                IsBlocked = true;
                Offset = GetStart().Direction();
                Target = GetStart().StartPoint;
                TargetIndex = StartIndex;
                Mode = 4;
            }
        }
        else if (HasRightHit && HasTopHit) {
            Crossed = Geometry2.IsLeftOf(GetStart().StartPoint, GetStart().EndPoint, GetEnd().EndPoint);
            if (Crossed) {
                IsBlocked = false;
                Mode = 5;
            }
            else {
                IsBlocked = true;
                Offset = -GetEnd().Direction();
                Target = GetEnd().EndPoint;
                SourceIndex = EndIndex;
                Mode = 6;
            }
        }
        else if (HasRightHit && HasBottomHit) {
            IsBlocked = false;
            Mode = 7;
        }
        else if (HasLeftHit || HasRightHit) {
            IsBlocked = true;
            Offset = -(GetEnd().EndPoint - GetAnchor());
            Target = GetEnd().EndPoint;
            SourceIndex = EndIndex;
            Mode = 8;
        }
        else if (HasTopHit || HasBottomHit) {
            IsBlocked = true;
            Offset = GetStart().EndPoint - GetAnchor();
            Target = GetAnchor();
            TargetIndex = StartIndex;
            Mode = 9;
        }
        else {
            IsBlocked = false;
        }
    }
    
    /// <summary>
    /// Unblocks when shifting another candidate's anchor by this Offset would clear that
    /// candidate's edges. Only other candidates with a non-mirrored hit and Mode 1, 2, 4 or 6 are
    /// tested.
    /// </summary>
    public void ResolveOverlaps( List<Candidate> others,  Point2D opposite,  int index) {
        foreach (Candidate item in others) {
            Edge itemStart = item.GetStart();
            Edge itemEnd = item.GetEnd();
            // Skips a candidate whose start and end edges both match this one's by HasSameEnds.
            if (itemStart.HasSameEnds(GetStart())) {
                if (itemEnd.HasSameEnds(GetEnd())) {
                    continue;
                }
            }
            Point2D shifted = item.GetAnchor() + Offset;
            if (!item.GetIntersection().Mirrored) {
                switch (item.Mode)
                {
                    // Mode 1 clears only when the shifted point is neither left of nor on either
                    // edge; Mode 2 below is the same test for the right side.
                    case 1:
                        if (!Geometry2.IsLeftOrOnEdge(item.GetStart(), shifted) && !Geometry2.IsLeftOrOnEdge(item.GetEnd(), shifted)) {
                            IsBlocked = false;
                        }
                        break;
                    case 2:
                        if (!Geometry2.IsRightOrOnEdge(item.GetStart(), shifted) && !Geometry2.IsRightOrOnEdge(item.GetEnd(), shifted)) {
                            IsBlocked = false;
                        }
                        break;
                    // Modes 4 and 6 need opposite sides: neither right of nor on the start edge,
                    // and neither left of nor on the end edge.
                    case 4:
                        if (!Geometry2.IsRightOrOnEdge(item.GetStart(), shifted) && !Geometry2.IsLeftOrOnEdge(item.GetEnd(), shifted)) {
                            IsBlocked = false;
                        }
                        break;
                    case 6:
                        Geometry2.IsRightOrOnEdge(item.GetStart(), shifted);
                        Geometry2.IsLeftOrOnEdge(item.GetEnd(), shifted);
                        if (!Geometry2.IsRightOrOnEdge(item.GetStart(), shifted) && !Geometry2.IsLeftOrOnEdge(item.GetEnd(), shifted)) {
                            IsBlocked = false;
                        }
                        break;
                }
            }
        }
        // An Offset equal to the negated opposite also unblocks. Example: opposite (2,0) and
        // Offset (-2,0).
        if (Offset == -opposite) {
            IsBlocked = false;
        }
    }
    
    /// <summary>
    /// Shortens Offset so no vertex of either polygon passes through an edge of the other. A
    /// zero-length Offset, checked by LengthSquared, unblocks at once.
    /// </summary>
    public void ClampOffset( Polygon first,  Polygon second,  int level,  Point2D snapPoint) {
        if (Offset.LengthSquared() == 0d) {
            IsBlocked = false;
            return;
        }
        ExposureSchedule hit = default(ExposureSchedule);
        // First pass: a probe from each vertex of second along Offset is tested against every edge
        // of first. Edges touching that vertex are skipped so the probe's own origin is not a hit.
        foreach (Point2D item in second.GetPoints()) {
            Point2D point = item;
            Edge probe = new Edge(point, point + Offset, SKColors.Black, 10000);
            for (int i = 0; i < first.GetEdges().Count; i++)
            {
                Edge edge = first.GetEdges()[i];
                if (edge.StartPoint == point || edge.EndPoint == point) {
                    continue;
                }
                hit = Geometry2.IntersectEdges(edge, probe, level);
                if (!hit.Enabled || hit.Mirrored) {
                    continue;
                }
                // A hit with no flags set shortens Offset when it is shorter by Length. Example:
                // Offset (10,0) from a vertex at (0,0) that hits at (4,0) becomes (4,0). Offset
                // only shrinks here.
                if (!hit.Smooth && !hit.Inverted && !hit.Flipped && !hit.Locked) {
                    Point2D shift = hit.Schedule - point;
                    if (shift.Length() < Offset.Length()) {
                        Offset = shift;
                    }
                    if (Offset.LengthSquared() == 0d) {
                        IsBlocked = false;
                        return;
                    }
                    continue;
                }
                // A hit that is Flipped but neither Inverted nor Smooth, with the probe end left
                // of the edge, unblocks at once and leaves Offset as it stands.
                if (hit.Flipped && !hit.Inverted && !hit.Smooth && Geometry2.IsLeftOf(edge.StartPoint, edge.EndPoint, probe.EndPoint)) {
                    IsBlocked = false;
                    return;
                }
            }
        }
        // Second pass runs the other way, probing from vertices of first along -Offset against
        // edges of second and negating the hit distance. Example: vertex (5,0), Offset (10,0), hit
        // at (2,0) gives (3,0), which becomes Offset.
        foreach (Point2D item2 in first.GetPoints()) {
            Point2D point = item2;
            Edge probe = new Edge(point, point - Offset, SKColors.Black, 10000);
            for (int j = 0; j < second.GetEdges().Count; j++)
            {
                Edge edge = second.GetEdges()[j];
                if (edge.StartPoint == point || edge.EndPoint == point) {
                    continue;
                }
                hit = Geometry2.IntersectEdges(edge, probe, level);
                if (!hit.Enabled || hit.Mirrored) {
                    continue;
                }
                if (!hit.Smooth && !hit.Inverted && !hit.Flipped && !hit.Locked) {
                    Point2D shift = -(hit.Schedule - point);
                    if (shift.Length() < Offset.Length()) {
                        Offset = shift;
                    }
                    if (Offset.LengthSquared() == 0d) {
                        IsBlocked = false;
                        return;
                    }
                    continue;
                }
                if (hit.Flipped && !hit.Inverted && !hit.Smooth && Geometry2.IsLeftOf(edge.StartPoint, edge.EndPoint, probe.EndPoint)) {
                    IsBlocked = false;
                    return;
                }
            }
        }
        // An Offset shortened to nearly zero, judged by MathHelper.IsZero rather than exact zero,
        // also unblocks.
        if (MathHelper.IsZero(Offset.LengthSquared())) {
            IsBlocked = false;
        }
        // When still blocked with level above 2, a snapPoint apart from the anchor and near the
        // span Target to Target + Offset replaces Offset so the move ends on it. Example: Target
        // (0,0), Offset (10,0), snapPoint (6,0) give Offset (6,0).
        if (Offset.LengthSquared() > 0d && IsBlocked && level > 2 && !MathHelper.ApproxEqual(snapPoint, GetAnchor()) && Geometry2.IsNearEdgeSpan(new Edge(Target, Target + Offset, SKColors.AliceBlue, 2000), snapPoint)) {
            Offset = snapPoint - Target;
        }
    }
    
    /// <summary>
    /// Returns unless a debugger is attached. Draws the start and end edges labelled with edge
    /// Index and Mode, the anchor in red, and a blocked candidate's Offset from the anchor at depth
    /// 0.65, just above the edges.
    /// </summary>
    public void Draw() {
        if (!Debugger.IsAttached) {
            return;
        }
        Vector33 from = new Vector33((float)GetStart().StartPoint.X, (float)GetStart().StartPoint.Y, 0.6f);
        Vector33 to = new Vector33((float)GetStart().EndPoint.X, (float)GetStart().EndPoint.Y, 0.6f);
        SKColor lightPink = SKColors.LightPink;
        Edge startEdge = GetStart();
        LineSegment2 startSegment = new LineSegment2(from, to, lightPink, startEdge.Index + StringTable.GetString(-1394795283) + Mode);
        from = new Vector33((float)GetEnd().StartPoint.X, (float)GetEnd().StartPoint.Y, 0.6f);
        to = new Vector33((float)GetEnd().EndPoint.X, (float)GetEnd().EndPoint.Y, 0.6f);
        SKColor hotPink = SKColors.HotPink;
        Edge endEdge = GetEnd();
        LineSegment2 endSegment = new LineSegment2(from, to, hotPink, endEdge.Index + StringTable.GetString(-1394795283) + Mode);
        DrawHub.AddLine(startSegment);
        DrawHub.AddLine(endSegment);
        DrawHub.AddPoint(new Vector33((float)GetAnchor().X, (float)GetAnchor().Y, 0.6f), false, new SKColor?(SKColors.Red), 4f, null);
        if (IsBlocked) {
            from = new Vector33((float)GetAnchor().X, (float)GetAnchor().Y, 0.65f);
            to = new Vector33((float)(GetAnchor().X + Offset.X), (float)(GetAnchor().Y + Offset.Y), 0.65f);
            DrawHub.AddLine(new LineSegment2(from, to, SKColors.GreenYellow, StringTable.GetString(-1394795297) + Mode, 2f, true));
        }
    }

    // The names RoutePlanner calls these by. A candidate is active while it holds a move.
    public bool Active { get => IsBlocked; set => IsBlocked = value; }

    public void SetStep(int step) => UpdateMode(step);

    public void Evaluate(List<Candidate> others, Point2D opposite, int index) => ResolveOverlaps(others, opposite, index);

    public void Check(Polygon first, Polygon second, int level, Point2D snapPoint) => ClampOffset(first, second, level, snapPoint);

    public void DebugDraw() => Draw();
}
