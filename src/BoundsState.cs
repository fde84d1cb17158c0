/// <summary>
/// Holds a locked flag, a min and a max point and a tolerance, each with a plain getter and setter;
/// nothing here checks min against max or limits the tolerance.
/// </summary>
internal sealed class BoundsState
{
    private bool locked;
    private Point2D min;
    private Point2D max;
    private double tolerance;

    public bool GetLocked()
    {
        return locked;
    }

    public void SetLocked(bool value) => locked = value;

    public Point2D GetMin()
    {
        return min;
    }

    public void SetMin(Point2D value) => min = value;

    public Point2D GetMax()
    {
        return max;
    }

    public void SetMax(Point2D value) => max = value;

    public double GetTolerance()
    {
        return tolerance;
    }

    public void SetTolerance(double value) => tolerance = value;
}
