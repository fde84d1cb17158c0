/// <summary>
/// A neighbouring pole that cross braces can reach: how many brace points fit between the two
/// poles (Count) and their distance in XY.
/// </summary>
public sealed class PoleMatch
{
	public SupportNode2 Pole;

	public int Count;

	public float Distance;

	public PoleMatch(SupportNode2 pole, int count, float distance)
	{
		Pole = pole;
		Count = count;
		Distance = distance;
	}
}
