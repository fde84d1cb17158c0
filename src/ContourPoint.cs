/// <summary>
/// One step of an edge loop of a critical surface: the grid key's two ends and its level and index;
/// placed on a mesh (Mesh2.PlaceOn) it holds its ends Start and End and its normal Normal in world coordinates.
/// </summary>
public sealed class ContourPoint
{
    public Vector33 Start;
    public Vector33 End;
    public Vector33 Normal;

    public int Column;
    public int Row;
    public int Level;
    public int Index;

    public ContourPoint(int column, int row, int level, int index)
    {
        Column = column;
        Row = row;
        Level = level;
        Index = index;
    }

    public ContourPoint(GridKey key) : this(key.Column, key.Row, key.Level, key.Index)
    {
    }
}
