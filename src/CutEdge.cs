/// <summary>
/// Where a plane cuts one mesh triangle: the cut runs from xzp to xzq (Start, End). xzr is the
/// triangle, xzu and xzv the triangle edges cut first and second, xzs and xzt the neighbouring
/// triangles across those edges (-1 while unset).
/// </summary>
public struct CutEdge
{
	public Vector34 xzp;

	public Vector34 xzq;

	public int xzr;

	public int xzs;

	public int xzt;

	public int xzu;

	public int xzv;

	public CutEdge(Vector34 start, Vector34 end)
	{
		xzp = start;
		xzq = end;
		xzr = -1;
		xzs = -1;
		xzt = -1;
		xzu = -1;
		xzv = -1;
	}

	public Vector34 Start => xzp;

	public Vector34 End => xzq;

	/// <summary>Swaps the first and second cut: ends, neighbours and edges.</summary>
	public void xzw()
	{
		(xzp, xzq) = (xzq, xzp);
		(xzs, xzt) = (xzt, xzs);
		(xzu, xzv) = (xzv, xzu);
	}
}
