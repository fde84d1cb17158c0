/*
 * Holds a coloured segment that may carry an arrowhead at End, whose corner points are fixed in
 * the constructor from the endpoints, the up axis and Workspace.snapDistance. Point queries
 * project onto the segment by a parameter t, with 0 at Start and 1 at End. The remaining members
 * are alternate names for those queries or endpoints.
 */
using System;
using SkiaSharp;

public struct LineSegment2 {
    public Vector33 Start;
    public Vector33 End;
    public SKColor Color;
    public float Thickness;
    public bool HasHead;
    public float Spread;
    public SKColor LabelColor;
    public Vector33 HeadLeft;
    public Vector33 HeadRight;
    public Vector33 HeadTip;
    public LineSegment2(Vector33 start, Vector33 end, SKColor color, string label = null, float thickness = 1f, bool hasHead = false, bool labelAtStart = false) {
        Start = start;
        End = end;
        Color = color;
        Thickness = thickness;
        HasHead = hasHead;
        Spread = 0f;
        LabelColor = SKColors.Black;
        // Back points from End toward Start, and side is perpendicular to back and the up axis.
        // With snapDistance 10, the two corners lie 10 back along the shaft and 4 to either side.
        if (hasHead) {
            var toStart = start - end;
            var back = toStart.Normalized();
            toStart = Vector33.Cross(ArrayUtil.GetUpAxis(), back);
            var side = toStart.Normalized();
            HeadLeft = end + Workspace.snapDistance * back + Workspace.snapDistance * side * 0.4f;
            HeadRight = end + Workspace.snapDistance * back + Workspace.snapDistance * side * -0.4f;
            HeadTip = 1.0f * Vector33.Cross(HeadRight - HeadLeft, end - HeadLeft);
        } else {
            // The struct constructor must assign every field, so the head points get
            // Vector33.Empty2.
            HeadLeft = Vector33.Empty2;
            HeadRight = Vector33.Empty2;
            HeadTip = Vector33.Empty2;
            HasHead = false;
        }
    }

    /// <summary>
    /// Widens both points with new Vector33, then builds the head from the converted Start and End.
    /// </summary>
    public LineSegment2(Vector2 start, Vector2 end, SKColor color, string label = null, float thickness = 1f, bool hasHead = false, bool labelAtStart = false) {
        Start = new Vector33(start);
        End = new Vector33(end);
        Color = color;
        Thickness = thickness;
        HasHead = hasHead;
        Spread = 0f;
        LabelColor = SKColors.Black;
        if (hasHead) {
            var toStart = Start - End;
            var back = toStart.Normalized();
            toStart = Vector33.Cross(ArrayUtil.GetUpAxis(), back);
            var side = toStart.Normalized();
            HeadLeft = End + Workspace.snapDistance * back + Workspace.snapDistance * side * 0.4f;
            HeadRight = End + Workspace.snapDistance * back + Workspace.snapDistance * side * -0.4f;
            HeadTip = 1.0f * Vector33.Cross(HeadRight - HeadLeft, End - HeadLeft);
        } else {
            HeadLeft = Vector33.Empty2;
            HeadRight = Vector33.Empty2;
            HeadTip = Vector33.Empty2;
            HasHead = false;
        }
    }
    /// <summary>
    /// A plain segment for geometry and for batches drawn in one colour of their own: black, no
    /// head.
    /// </summary>
    public LineSegment2(Vector33 start, Vector33 end) : this(start, end, SKColors.Black) {
    }

    public Vector33 ClosestPoint(Vector33 point) {
        var direction = End - Start;
        // Example: Start (0,0,0), End (2,0,0) and point (3,1,0) give t = 6/4 = 1.5, which is
        // clamped to 1, so End is returned.
        var t = Vector33.Dot(point - Start, direction) / Vector33.Dot(direction, direction);
        t = Math.Max(t, 0.0f);
        t = Math.Min(t, 1.0f);
        return Start + t * direction;
    }

    /// <summary>
    /// Unlike ClosestPoint, t is not clamped, so this tests only whether the perpendicular foot
    /// falls between the endpoints, however far the point is from the line.
    /// </summary>
    public bool ContainsProjection(Vector33 point) {
        var direction = End - Start;
        var t = Vector33.Dot(point - Start, direction) / Vector33.Dot(direction, direction);
        return t >= 0f && t <= 1f;
    }

    public Vector33 P1 { get => Start; set => Start = value; }

    public Vector33 P2 { get => End; set => End = value; }

    public Vector33 ComputeClosestPoint(Vector33 point) => ClosestPoint(point);

    /// <summary>
    /// Contains and its aliases test the projection, not whether the point lies on the segment.
    /// </summary>
    public bool Contains(Vector33 point) => ContainsProjection(point);

    public bool Online(Vector33 point) => ContainsProjection(point);

    public bool IsInSegment(Vector33 point) => ContainsProjection(point);

    /// <summary>
    /// On a struct copy, such as a value read from a list, Move changes only that copy.
    /// </summary>
    public void Move(Vector33 offset) {
        Start += offset;
        End += offset;
    }
}
