/*
 * Three-float vector with approximate equality: Equals treats two vectors as equal when every
 * component differs by less than Tolerance. The hash code is therefore the same constant for all
 * values. ToString joins the components with semicolons.
 */
using System;

internal struct Vector3f : IEquatable<Vector3f>
{
    #region Fields

    public float X;

    public float Y;

    public float Z;

    public static readonly float Tolerance = 1E-05f;

    #endregion

    #region Constructors

    public Vector3f(float x, float y, float z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public Vector3f(Vector33 point3d)
    {
        X = point3d.X;
        Y = point3d.Y;
        Z = point3d.Z;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns a constant, since Equals allows tolerance and nearby values must hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return 391;
    }

    public bool Equals(Vector3f other)
    {
        // Absolute differences are computed by branching: X values of 1.000004 and 1.000012 differ
        // by 8E-06, which is below the tolerance. A NaN component makes the difference NaN, and
        // the comparison then fails, even against the same vector.
        float num = ((other.X > X) ? (other.X - X) : (X - other.X));
        float num2 = ((other.Y > Y) ? (other.Y - Y) : (Y - other.Y));
        float num3 = ((other.Z > Z) ? (other.Z - Z) : (Z - other.Z));
        if (num < Tolerance && num2 < Tolerance)
        {
            return num3 < Tolerance;
        }

        return false;
    }

    public override string ToString()
    {
        // Each component is formatted with the current culture.
        return X.ToString() + ";" + Y.ToString() + ";" + Z.ToString();
    }

    #endregion
}
