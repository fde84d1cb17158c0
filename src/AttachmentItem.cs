/// <summary>
/// Pairs two LinkItem references with a weight and an offset; the constructor stores all four
/// values as given.
/// </summary>
public sealed class AttachmentItem
{
	public float Weight;

	public LinkItem First;

	public LinkItem Second;

	public float Offset;

	public AttachmentItem(LinkItem first, LinkItem second, float weight, float offset)
	{
		Weight = weight;
		First = first;
		Second = second;
		Offset = offset;
	}
}
