/// <summary>
/// Where a plane cuts one mesh triangle: the cut runs from StartPoint to EndPoint (Start, End). TriangleIndex is the
/// triangle, FirstEdgeIndex and SecondEdgeIndex the triangle edges cut first and second, FirstNeighbor and SecondNeighbor the neighbouring
/// triangles across those edges (-1 while unset).
/// </summary>
public struct CutEdge
{
	public Vector34 StartPoint;

	public Vector34 EndPoint;

	public int TriangleIndex;

	public int FirstNeighbor;

	public int SecondNeighbor;

	public int FirstEdgeIndex;

	public int SecondEdgeIndex;

	public CutEdge(Vector34 start, Vector34 end)
	{
		StartPoint = start;
		EndPoint = end;
		TriangleIndex = -1;
		FirstNeighbor = -1;
		SecondNeighbor = -1;
		FirstEdgeIndex = -1;
		SecondEdgeIndex = -1;
	}

	public Vector34 Start => StartPoint;

	public Vector34 End => EndPoint;

	/// <summary>Swaps the first and second cut: ends, neighbours and edges.</summary>
	public void Reverse()
	{
		(StartPoint, EndPoint) = (EndPoint, StartPoint);
		(FirstNeighbor, SecondNeighbor) = (SecondNeighbor, FirstNeighbor);
		(FirstEdgeIndex, SecondEdgeIndex) = (SecondEdgeIndex, FirstEdgeIndex);
	}
}
