using System;

public struct Quad2 : IEquatable<Quad2>
{
    public int First;
    public int Second;
    public int Third;
    public int Fourth;

    public Quad2(int first, int second, int third, int fourth)
    {
        this.First = first;
        this.Second = second;
        this.Third = third;
        this.Fourth = fourth;
    }

    /// <summary>
    /// Returns the vector from the point at First to the point at Second; Third and Fourth are not
    /// used. Both indices must be valid for dataArray.
    /// </summary>
    public Vector33 ElementDelta(Vector33[] dataArray)
    {
        return dataArray[Second] - dataArray[First];
    }

    /// <summary>
    /// Equality is by position, so (1,2,3,4) does not equal (2,1,3,4).
    /// </summary>
    public bool Equals(Quad2 other)
    {
        return First == other.First && Second == other.Second && Third == other.Third && Fourth == other.Fourth;
    }
}
