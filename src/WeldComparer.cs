using System;
using System.Collections.Generic;

/// <summary>
/// Treats two points as one vertex when every coordinate differs by at most the tolerance. The
/// hash rounds each coordinate to the tolerance, so points that round alike meet in one bucket.
/// </summary>
public sealed class WeldComparer : IEqualityComparer<Vector33>
{
    private readonly float tolerance;

    public WeldComparer(float tolerance)
    {
        this.tolerance = tolerance;
    }

    public bool Equals(Vector33 a, Vector33 b)
    {
        return Math.Abs(a.X - b.X) <= tolerance && Math.Abs(a.Y - b.Y) <= tolerance && Math.Abs(a.Z - b.Z) <= tolerance;
    }

    public int GetHashCode(Vector33 v)
    {
        long x = (long)Math.Round(v.X / tolerance);
        long y = (long)Math.Round(v.Y / tolerance);
        long z = (long)Math.Round(v.Z / tolerance);
        return ((x * 73856093L) ^ (y * 19349663L) ^ (z * 83492791L)).GetHashCode();
    }
}
