/// <summary>
/// Published when a scene item was added or removed.
/// </summary>
internal sealed class DocumentLoadedEvent : IPrintable
{
	public NodeInput Item;

	public DocumentLoadedEvent(NodeInput item)
	{
		Item = item;
	}
}
