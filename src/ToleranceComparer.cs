/*
 * Treats two Vector34 values as equal when each coordinate, scaled by 10000 and rounded to an
 * integer, matches. Equals and GetHashCode both go through Quantize, so equal vectors always hash
 * alike.
 */
using System;
using System.Collections.Generic;

internal sealed class ToleranceComparer : IEqualityComparer<Vector34>
{
    double tolerance = 0.0001f;
    double scale = 10000f;
    public ToleranceComparer(double tolerance = 0.0001f)
    {
        this.tolerance = tolerance;
    }
    public bool Equals(Vector34 first, Vector34 second)
    {
        var firstKey = Quantize(first);
        var secondKey = Quantize(second);

        if (firstKey.A == secondKey.A)
            if (firstKey.B == secondKey.B)
                return firstKey.C == secondKey.C;

        return !true;
    }
    public int GetHashCode(Vector34 vector)
    {
        var key = Quantize(vector);
        return key.A.GetHashCode() ^ key.B.GetHashCode() ^ key.C.GetHashCode();
    }
    public FaceIndices Quantize(Vector34 vector)
    {
        int y = 0, z = 0;
        // X 0.12344 gives 1234.4, rounded to 1234, and X 0.12346 gives 1234.6, rounded to 1235.
        // The two differ although they are only 0.00002 apart.
        var x =(int)Math.Round(vector.X * scale,MidpointRounding.AwayFromZero);
        var roundedY = (int)Math.Round(vector.Y * scale,MidpointRounding.AwayFromZero);
        y = roundedY;
        var roundedZ = (int)Math.Round(vector.Z * scale,MidpointRounding.AwayFromZero);
        z = roundedZ;
        return new FaceIndices(x, y, z);
    }
}
