/// <summary>
/// Published when a tool panel or dialog closed.
/// </summary>
internal sealed class ClosedMessage : IPrintable
{
}
