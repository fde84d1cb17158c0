/// <summary>
/// Start and end vectors with an index array and a validity flag.
/// </summary>
internal struct SliceBounds
{
    public Vector33 Start;

    public Vector33 End;

    public int[] Indices;

    public bool IsValid;
}
