/// <summary>
/// Where a slice outline crosses a level's circle (Point: radius, angle): StartIsInside marks the
/// crossings that open an arc inside the part, the others close one.
/// </summary>
public struct PolarCrossing
{
    public DoublePair Point;

    public bool StartIsInside;

    public PolarCrossing(DoublePair point, bool startIsInside)
    {
        Point = point;
        StartIsInside = startIsInside;
    }
}
