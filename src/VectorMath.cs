/*
 * Returns true unless the dot product of two vectors exceeds cos 30 degrees, about 0.866.
 */
using System;

internal static class VectorMath
{
    public static bool IsWithinAngleLimit(Vector33 a, Vector33 d)
    {
        Vector33 position1 = a;
        Vector33 position2 = d;

        if (Vector33.Dot(position1, position2) > Math.Cos(Math.PI / 6.0))
            return false;

        return true;
    }
}
