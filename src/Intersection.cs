/// <summary>
/// One arc of a cylinder slice: the part of the circle of the given radius that lies inside the
/// part, from AngleStart to AngleEnd (radians, as Atan2 gives them).
/// </summary>
public struct Intersection
{
    public double AngleStart;

    public double AngleEnd;

    public double Radius;

    public Intersection(double angleStart, double angleEnd, double radius)
    {
        AngleStart = angleStart;
        AngleEnd = angleEnd;
        Radius = radius;
    }
}
