/// <summary>
/// Value type holding four Point2D corners in constructor order, with no checks on them.
/// </summary>
internal struct Quad
{
    public Point2D First;
    public Point2D Second;
    public Point2D Third;
    public Point2D Fourth;

    public Quad(Point2D first, Point2D second, Point2D third, Point2D fourth)
    {
        First = first;
        Second = second;
        Third = third;
        Fourth = fourth;
    }
}
