/*
 * Holds a kind byte, three integers (degree, steps and weight) and a list of 2D points. Each value
 * has a plain getter and setter with no checks. SetPoints keeps the list reference it is given, so
 * later changes to that list show up here.
 */
using System.Collections.Generic;

internal sealed class Hole
{
    private byte kind;

    private int degree;

    private int steps;

    private int weight;

    private List<Vector2> points;

    public byte GetKind()
    {
        return kind;
    }

    public void SetKind(byte value)
    {
        kind = value;
    }

    public int GetDegree()
    {
        return degree;
    }

    public void SetDegree(int value)
    {
        degree = value;
    }

    public int GetSteps()
    {
        return steps;
    }

    public void SetSteps(int value)
    {
        steps = value;
    }

    public int GetWeight()
    {
        return weight;
    }

    public void SetWeight(int value)
    {
        weight = value;
    }

    public List<Vector2> GetPoints()
    {
        return points;
    }

    public void SetPoints(List<Vector2> value)
    {
        points = value;
    }
}
