using System;

public sealed class CellEventArgs : EventArgs
{
    private int row;

    private int column;

    private int layer;

    private MouseButton owner;

    public CellEventArgs(int row, int column, int layer, MouseButton owner)
    {
        this.row = row;
        this.column = column;
        this.layer = layer;
        this.owner = owner;
    }

    public int GetRow()
    {
        return row;
    }

    public int GetColumn()
    {
        return column;
    }

    public int GetLayer()
    {
        return layer;
    }

    public MouseButton GetOwner()
    {
        return owner;
    }
}
