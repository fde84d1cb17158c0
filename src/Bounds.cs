/// <summary>
/// An integer clipping rectangle: evd/eve the left and lower edges, evf/evg the right and upper
/// edges (LineClipper's Cohen-Sutherland codes).
/// </summary>
public struct Bounds
{
	public int evd;

	public int eve;

	public int evf;

	public int evg;

	public Bounds(int x1, int y1, int x2, int y2)
	{
		evd = x1;
		eve = y1;
		evf = x2;
		evg = y2;
	}

	/// <summary>Orders the corners so that evd &lt;= evf and eve &lt;= evg.</summary>
	public void evh()
	{
		if (evd > evf)
		{
			int t = evd;
			evd = evf;
			evf = t;
		}
		if (eve > evg)
		{
			int t = eve;
			eve = evg;
			evg = t;
		}
	}
}
