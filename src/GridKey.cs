using System;

/// <summary>
/// Cell key: equality and hashing use only Column and Row, so two keys with different position,
/// level or flags still count as the same cell.
/// </summary>
public struct GridKey : IEquatable<GridKey>
{
    public float OffsetX;
    public float OffsetY;

    public int Column;
    public int Row;
    public int Level;
    public int Index;
    public bool IsLocked;
    public bool IsVisible;
    public bool IsSelected;

    private Vector33 position;
    private Vector33 extent;
    private Vector33 anchor;
    private Vector33 scale;

    public GridKey(int column, int row)
    {
        this.Column = column;
        this.Row = row;
        this.SetAnchor(default(Vector33));
        this.Level = 0;
        this.Index = 0;
        this.IsLocked = false;
        this.IsVisible = false;
        this.IsSelected = false;
        this.SetPosition(default(Vector33));
        this.SetExtent(default(Vector33));
        this.SetScale(default(Vector33));
        this.OffsetX = 0f;
        this.OffsetY = 0f;
    }
    public readonly Vector33 GetPosition()
    {
        GridKey self = this;
        Vector33 result = self.position;
        return result;
    }
    public void SetPosition(Vector33 value)
    {
        this.position = value;
    }
    public readonly Vector33 GetExtent()
    {
        GridKey self = this;
        Vector33 result = self.extent;
        return result;
    }
    public void SetExtent(Vector33 value)
    {
        this.extent = value;
    }
    public readonly Vector33 GetAnchor()
    {
        GridKey self = this;
        Vector33 result = self.anchor;
        return result;
    }
    public void SetAnchor(Vector33 value)
    {
        this.anchor = value;
    }
    public readonly Vector33 GetScale()
    {
        GridKey self = this;
        Vector33 result = self.scale;
        return result;
    }
    public void SetScale(Vector33 value)
    {
        this.scale = value;
    }
    public override int GetHashCode()
    {
        // Hash starts at 391 and mixes with 23; for Column 1, Row 2 it is (391 + 1) * 23 + 2 =
        // 9018.
        int num = 391;
        GridKey self = this;
        num = (num + self.Column.GetHashCode()) * 23;
        GridKey self2 = this;
        return num + self2.Row.GetHashCode();
    }
    /// <summary>
    /// Must agree with GetHashCode: any field added here also has to be added there, or dictionary
    /// lookups break.
    /// </summary>
    public bool Equals(GridKey other)
    {
        GridKey self = this;
        bool result;
        if (self.Column == other.Column)
        {
            GridKey self2 = this;
            result = (self2.Row == other.Row);
        }
        else
        {
            result = false;
        }
        return result;
    }
}
