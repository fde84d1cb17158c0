/*
 * Static numeric helpers: comparisons with a 1E-10 tolerance, clamping, angle wrapping, and angles
 * between vectors. There are also 2D cross products, merging of points by Z and nearest-point
 * lookup. The AngleBetween overloads normalize both inputs, pass the dot product through SafeAcos
 * and scale by RadiansToDegrees.
 */
using System;

internal static class MathHelper {
    /// <summary>
    /// RadiansToDegrees is computed from this value once when the class initializes, so a later
    /// assignment here does not change it.
    /// </summary>
    public static float DegreesToRadians = 0.017453292f;

    public static float RadiansToDegrees = 1f / DegreesToRadians;

    public static float AbsoluteValue(float value)
        => (value < 0f) ? (-1f * value) : value;

    public static bool ApproxEqual(Point2D vec1, Point2D vec2)
    {
        // A difference of exactly 1E-10 still counts as equal here, while the double overload uses
        // a strict less-than.
        if ((Math.Abs(vec1.X - vec2.X) > 1E-10))
            return false;
        if ((Math.Abs(vec1.Y - vec2.Y) > 1E-10))
            return false;
        return true;
    }

    public static bool ApproxEqual(double double_0, double d)
        => (Math.Abs(double_0 - d) < 1E-10);

    public static bool IsZero(double double_0)
        => (Math.Abs(double_0) < 1E-10);

    public static bool ApproxEqualWithin(float float_0, float float_1, float float_2)
        => (Math.Abs(float_0 - float_1) < float_2);

    public static bool IsOne(double double_0)
        => (Math.Abs(double_0 - 1.0) < 1E-10);

    public static bool InUnitRange(double double_0)
        => ((double_0 > -1E-10) && (double_0 < 1.0000000001));

    /// <summary>
    /// Only a single 360 is added or removed, so inputs from -540 to 540 land in [-180, 180]; for
    /// example, -200 becomes 160 and 190 becomes -170.
    /// </summary>
    public static float WrapAngle(float float_0)
    {
        if ((float_0 < -180f))
            float_0 += 360f;
        if ((float_0 > 180f))
            float_0 -= 360f;
        return float_0;
    }

    public static float SafeAcos(float value)
    {
        float value_1 = value;
        // Clamping keeps Math.Acos from returning NaN when a dot product of unit vectors rounds
        // just past 1 or -1.
        return (float)Math.Acos(ClampFloat(value_1, -1f, 1f));
    }

    public static float AngleBetween(Vector33 vec1, Vector33 vec2)
    {
        vec1.Normalize();
        vec2.Normalize();
        return (RadiansToDegrees * (float)SafeAcos(Vector33.Dot(vec1, vec2)));
    }

    public static float AngleBetween(Point2D vec1, Point2D vec2)
    {
        vec1.Normalize();
        vec2.Normalize();
        double double_0 = Point2D.Dot(vec1, vec2);
        return (RadiansToDegrees * SafeAcos((float)double_0));
    }

    public static float AngleBetween(Vector2 vec1, Vector2 vec2)
    {
        vec1.Normalize();
        vec2.Normalize();
        double double_0 = Vector2.Dot(vec1, vec2);
        return (RadiansToDegrees * SafeAcos((float)double_0));
    }

    public static float AngleBetweenRadians(Vector2 vec1, Vector2 vec2)
    {
        vec1.Normalize();
        vec2.Normalize();
        return SafeAcos((float)(double)Vector2.Dot(vec1, vec2));
    }

    /// <summary>
    /// Signed z term of the 3D cross product: (1,0) with (0,1) gives 1, and swapping them gives -1.
    /// </summary>
    public static float Cross(Vector2 vec1, Vector2 vec2)
        => (float)((vec1.X * vec2.Y) - vec1.Y * vec2.X);

    public static double Cross(Point2D vec1, Point2D vec2)
        => ((vec1.X * vec2.Y) - vec1.Y * vec2.X);

    /// <summary>
    /// Finds the first pair whose Z values differ by less than dblMinZDelta. It removes both and
    /// appends one point with the first point's X and Y and their mean Z. It then recurses until no
    /// pair qualifies, changing and returning the given list; Z values 1.0 and 1.06 with delta 0.1
    /// become one point at 1.03.
    /// </summary>
    public static System.Collections.Generic.List<Vector33> MergeNearbyPoints(System.Collections.Generic.List<Vector33> vecs, float dblMinZDelta)
    {
        bool defered = false;
        for (int i = 0; i < vecs.Count; i++)
        {
            for (int j = 0; j < vecs.Count; j++)
            {
                if ((i != j) && (Math.Abs(vecs[i].Z - vecs[j].Z) < dblMinZDelta))
                {
                    Vector33 vec1 = vecs[i];
                    Vector33 vec2 = vecs[j];
                    Vector33 vec3 = new Vector33(vecs[i].X, vecs[i].Y, (vecs[i].Z + vecs[j].Z) / 2f);
                    vecs.Remove(vec1);
                    vecs.Remove(vec2);
                    vecs.Add(vec3);
                    defered = true;
                    break;
                }
            }
            if (defered)
                break;
        }
        return defered ? MathHelper.MergeNearbyPoints(vecs, dblMinZDelta) : vecs;
    }

    public static Vector33 NearestPoint(System.Collections.Generic.List<Vector33> points, Vector33 vec1)
    {
        // Only Z distance counts, ties keep the earlier point, and an empty list returns
        // Vector33.Empty2.
        Vector33 result = Vector33.Empty2;
        float num = float.MaxValue;
        for (int i = 0; i < points.Count; i++)
        {
            float num2 = Math.Abs(vec1.Z - points[i].Z);
            if ((num2 < num))
            {
                result = points[i];
                num = num2;
            }
        }
        return result;
    }

    public static double MinOf3(double value1, double value2, double value3)
        => Math.Min(value1, Math.Min(value2, value3));

    public static float MinOf3Float(float value1, float value2, float value3)
        => Math.Min(value1, Math.Min(value2, value3));

    public static int MinOf3Int(int value1, int value2, int value3)
        => Math.Min(value1, Math.Min(value2, value3));

    public static double MaxOf3(double value1, double value2, double value3)
        => Math.Max(value1, Math.Max(value2, value3));

    public static float MaxOf3Float(float value1, float value2, float value3)
        => Math.Max(value1, Math.Max(value2, value3));

    public static int MaxOf3Int(int value1, int value2, int value3)
        => Math.Max(value1, Math.Max(value2, value3));

    public static int Clamp(int value, int minVal, int maxVal)
    {
        if ((value < minVal))
            return minVal;
        return (value > maxVal) ? maxVal : value;
    }

    /// <summary>
    /// Division happens only when 0 &lt; value &lt; maxVal, so maxVal is positive there; the ratio
    /// is truncated, so 1 of 3 gives 33.
    /// </summary>
    public static int PercentClamp(int value, int maxVal)
    {
        if ((value <= 0))
            return 0;
        if ((value >= maxVal))
            return 100;
        return Clamp((int)(100f * value / (float)maxVal), 0, 100);
    }

    public static float ClampFloat(float value, float minVal, float maxVal)
    {
        if ((value < minVal))
            return minVal;
        return (value > maxVal) ? maxVal : value;
    }

    public static float Sqrt(float value)
        => (float)Math.Sqrt(value);

    /// <summary>
    /// Row vector times matrix: X uses M11 and M21, Y uses M12 and M22, with no translation term.
    /// </summary>
    public static Vector2 TransformBy(this Vector2 value, Matrix2D transform)
    {
        Vector2 result = new Vector2((value.X * transform.GetM11()) + (value.Y * transform.GetM21()), (value.X * transform.GetM12()) + (value.Y * transform.GetM22()));
        return result;
    }
}
