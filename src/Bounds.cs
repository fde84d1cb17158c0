/// <summary>
/// An integer clipping rectangle: minX/minY the left and lower edges, maxX/maxY the right and upper
/// edges (LineClipper's Cohen-Sutherland codes).
/// </summary>
public struct Bounds
{
	public int minX;

	public int minY;

	public int maxX;

	public int maxY;

	public Bounds(int x1, int y1, int x2, int y2)
	{
		minX = x1;
		minY = y1;
		maxX = x2;
		maxY = y2;
	}

	/// <summary>Orders the corners so that minX &lt;= maxX and minY &lt;= maxY.</summary>
	public void Normalize()
	{
		if (minX > maxX)
		{
			int t = minX;
			minX = maxX;
			maxX = t;
		}
		if (minY > maxY)
		{
			int t = minY;
			minY = maxY;
			maxY = t;
		}
	}
}
