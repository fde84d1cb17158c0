/// <summary>
/// Approximates 1/sqrt(e) for float and double by treating the bits as an integer, halving them,
/// subtracting the result from a fixed constant, and refining once with a Newton step.
/// </summary>
internal static class FastMath
{
    public static unsafe float FastInverseSqrt(float e)
    {
        float e2 = 0.5f * e;
        int n32 = *(int*)(&e);
        n32 = 1597463174 - (n32 >> 1);
        e = *(float*)(&n32);
        return e * (1.5f - e2 * e * e);
    }

    public static unsafe double FastInverseSqrt(double e)
    {
        double e2 = 0.5 * e;
        long n64 = *(long*)(&e);
        n64 = 6910469410427058089L - (n64 >> 1);
        e = *(double*)(&n64);
        return e * (1.5 - e2 * e * e);
    }
}
