/// <summary>An item that DistanceSorter orders by its distance.</summary>
public struct SortEntry
{
	public float Distance;
}
