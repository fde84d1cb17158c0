/// <summary>
/// A straight piece of a support pole or bridge, from Start to End. Two segments are equal when
/// both ends are (the lattice splitter keeps used segments in a set).
/// </summary>
public struct PoleSegment
{
    public Vector33 Start;

    public Vector33 End;

    public PoleSegment(Vector33 start, Vector33 end)
    {
        Start = start;
        End = end;
    }
}
