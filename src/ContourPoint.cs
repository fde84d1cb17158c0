/// <summary>
/// One step of an edge loop of a critical surface: the grid key's two ends and its level and index.
/// </summary>
public struct ContourPoint
{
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
