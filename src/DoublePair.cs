/*
 * Holds two doubles and combines pairs per component: Min and Max pick X and Y independently, so
 * the result may match neither input.
 */
using System;

public struct DoublePair
{
    public Double X;
    public Double Y;

    public DoublePair(Double inX, Double inY)
    {
        X = inX;
        Y = inY;
    }

    public DoublePair(Double inBoth)
    {
        X = inBoth;
        Y = inBoth;
    }

    /// <summary>
    /// Works on the by-value copy of left, so the caller's pair is untouched; Min((1,5),(3,2))
    /// gives (1,2).
    /// </summary>
    public static DoublePair Min(DoublePair left, DoublePair right)
    {
        if (left.Y > right.Y) { left.Y = right.Y; }
        if (left.X > right.X) { left.X = right.X; }

        return left;
    }

    public static DoublePair Max(DoublePair left, DoublePair right)
    {
        if (left.Y < right.Y) { left.Y = right.Y; }
        if (left.X < right.X) { left.X = right.X; }

        return left;
    }
}
