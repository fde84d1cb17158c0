/// <summary>
/// Three integer coordinates as a mutable value type that is copied on each assignment.
/// </summary>
internal struct IntPoint3
{
    public int X;
    public int Y;
    public int Z;
}
