/// <summary>
/// Sorts a SortEntry array in place by ascending Distance, using a recursive quicksort that takes
/// the first entry of each range as its pivot.
/// </summary>
[Flag(1)]
[FlagAttribute2(0)]
internal sealed class DistanceSorter
{
	public void Sort(SortEntry[] objects)
	{
		Sort(objects, 0, objects.Length - 1);
	}

	/// <summary>
	/// A range of zero or one entry returns at once, so an empty array (right = -1) sorts without
	/// any work.
	/// </summary>
	public void Sort(SortEntry[] objects, int left, int right)
	{
		if (right <= left)
		{
			return;
		}
		int num = Partition(objects, left, right);
		if (num > left)
		{
			Sort(objects, left, num - 1);
		}
		if (num < right)
		{
			Sort(objects, num + 1, right);
		}
	}

	/// <summary>
	/// Moves the pivot to its final slot and returns that slot. For example, distances 3,5,1 swap
	/// to 3,1,5, and the pivot then trades with slot 1, giving 1,3,5 and a result of 1.
	/// </summary>
	private int Partition(SortEntry[] objects, int left, int right)
	{
		int index = left;
		int index2 = left + 1;
		int num = right;
		while (index2 < right && objects[index].Distance >= objects[index2].Distance)
		{
			index2++;
		}
		while (num > left && objects[index].Distance <= objects[num].Distance)
		{
			num--;
		}
		while (index2 < num)
		{
			SortEntry fq = objects[index2];
			objects[index2] = objects[num];
			objects[num] = fq;
			while (index2 < right && objects[index].Distance >= objects[index2].Distance)
			{
				index2++;
			}
			while (num > left && objects[index].Distance <= objects[num].Distance)
			{
				num--;
			}
		}
		if (index != num)
		{
			SortEntry fq2 = objects[num];
			objects[num] = objects[index];
			objects[index] = fq2;
		}
		return num;
	}
}
