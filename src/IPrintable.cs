/// <summary>
/// Marker of the messages sent through MessageBus.
/// </summary>
internal interface IPrintable
{
}
