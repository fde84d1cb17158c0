using SkiaSharp;

/// <summary>
/// A directed edge of a 2D polygon, from Start to End, with its drawing colour and its index in
/// the polygon. The obfuscated names callers also use stand beside the readable ones.
/// </summary>
public sealed class Edge
{
	public Point2D Start;

	public Point2D End;

	public SKColor Color;

	public int Id;

	public Edge(Point2D start, Point2D end, SKColor color, int id)
	{
		Start = start;
		End = end;
		Color = color;
		Id = id;
	}

	public Point2D StartPoint => Start;

	public Point2D EndPoint => End;

	public int Index => Id;

	/// <summary>The edge as a vector, End - Start.</summary>
	public Point2D Direction() => End - Start;

	/// <summary>True when the other edge runs between the same two points in the same direction.</summary>
	public bool HasSameEnds(Edge other) => Start == other.Start && End == other.End;

	/// <summary>A copy moved by offset.</summary>
	public Edge Translate(Point2D offset) => new Edge(Start + offset, End + offset, Color, Id);
}
