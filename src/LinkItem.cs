/// <summary>
/// A lattice pole's link to a neighbouring pole: the neighbour, their distance in XY, the point
/// where a brace would meet it, the direction towards it (degrees) and the brace offset (the
/// splitter's Density).
/// </summary>
public sealed class LinkItem
{
	public SupportNode2 Pole;

	public float Distance;

	public Vector33 Point;

	public float Angle;

	public float Density;

	public LinkItem(SupportNode2 pole, float distance, Vector33 point, float angle, float density)
	{
		Pole = pole;
		Distance = distance;
		Point = point;
		Angle = angle;
		Density = density;
	}
}
