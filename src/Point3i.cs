/// <summary>
/// Integer X, Y, Z triple that is copied by value as a struct.
/// </summary>
internal struct Point3i
{
    public int X;

    public int Y;

    public int Z;
}
