/// <summary>
/// Box from Start to End, with Span set to End minus Start; Overlaps needs strict overlap on both
/// axes, so touching edges don't count.
/// </summary>
internal struct SpanBox
{
	public Point2D Start;

	public Point2D End;

	public Point2D Span;

	public SpanBox(Point2D start, Point2D end)
	{
		Start = start;
		End = end;
		Span = end - start;
	}

	public bool Overlaps(SpanBox other, int tolerance)
	{
		if (!(other.Start.X >= End.X) && !(other.End.X <= Start.X))
		{
			if (!(other.End.Y <= Start.Y))
			{
				return !(other.Start.Y >= End.Y);
			}
			return false;
		}
		return false;
	}
}
