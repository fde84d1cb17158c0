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

	/// <summary>
	/// Uses strict comparisons on both axes, so boxes that only share an edge return false.
	/// </summary>
	public bool Overlaps(SpanBox other, int tolerance)
	{
		if (!(other.Start.dje_z8MWMKZ93_ejd >= End.dje_z8MWMKZ93_ejd) && !(other.End.dje_z8MWMKZ93_ejd <= Start.dje_z8MWMKZ93_ejd))
		{
			if (!(other.End.dje_zN2R629XJ_ejd <= Start.dje_zN2R629XJ_ejd))
			{
				return !(other.Start.dje_zN2R629XJ_ejd >= End.dje_zN2R629XJ_ejd);
			}
			return false;
		}
		return false;
	}
}
