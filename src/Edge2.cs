/*
 * Holds an ordered pair of Vector33 endpoints with value equality, where A and B read first and
 * second.
 */
using System;

public struct Edge2 : IEquatable<Edge2>
{
    public Vector33 first;

    public Vector33 second;

    public Edge2(Vector33 first, Vector33 second)
    {
        this.first = first;
        this.second = second;
    }

    public bool Equals(Edge2 other)
    {
        // Order matters, so an edge from p to q does not equal one from q to p.
        return other.first.Equals(first) && other.second.Equals(second);
    }

    public Vector33 A => first;

    public Vector33 B => second;

    public void Validate()
    {
    }
}
