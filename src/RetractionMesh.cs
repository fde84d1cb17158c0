/*
 * Defines a plain three-float vector with component-wise addition and subtraction, and a floor
 * node record holding a level, centre and size.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public struct Vector3
{
    public Vector3(float x, float y, float z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public static readonly Vector3 Zero = new Vector3(0, 0, 0);
    public static Vector3 operator +(Vector3 @this, Vector3 other)
    {
        return new Vector3(@this.X + other.X, @this.Y + other.Y, @this.Z + other.Z);
    }
    
    public static Vector3 operator -(Vector3 @this, Vector3 other)
    {
        return new Vector3(@this.X - other.X, @this.Y - other.Y, @this.Z - other.Z);
    }

    public bool IsZero()
    {
        // Exact float comparison: any tiny nonzero component makes this false.
        return this.X == 0 && this.Y == 0 && this.Z == 0;
    }

    public float X;
    public float Y;
    public float Z;
}

internal sealed class FloorNode
{
    /// <summary>
    /// Level starts at -1 until assigned.
    /// </summary>
    public int Level = -1;
    public Vector33 Center;
    public float Size;
}
