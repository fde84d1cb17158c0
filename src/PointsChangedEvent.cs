/*
 * Data holder for an StlModel, an index, and two corner points taken as given from the
 * constructor's start and end arguments.
 */
using MiteZa.objects;

internal sealed class PointsChangedEvent :
	IPrintable
{
	public int index;
	public Vector33 minCorner;
	public StlModel stlModel;
	public Vector33 maxCorner;

	public PointsChangedEvent(StlModel model,
		Vector33 startPoint,
		Vector33 endPoint,
		int index)
	{
		this.index = index;
		minCorner = startPoint;
		maxCorner = endPoint;
		stlModel = model;
	}
}
