/*
 * Stores an ordered pair of indices into a point array and yields the vector from the first
 * indexed point to the second.
 */
using System;
using SkiaSharp;

public struct EdgeKey : global::System.IEquatable<GridKey>
{
	public int First;

	public int Second;

	public EdgeKey(int first, int second)
	{
		First = first;
		Second = second;
	}

	public Vector33 ComputeDifference(Vector33[] points)
	{
		return points[Second] - points[First];
	}

	public override int GetHashCode()
	{
		return (391 + First.GetHashCode()) * 23 + Second.GetHashCode();
	}

	public bool Equals(GridKey other)
	{
		// Matches First to Column and Second to Row.
		return First == other.Column && Second == other.Row;
	}

	public void Swap()
	{
		int num = First;
		First = Second;
		Second = num;
	}
}
