/// <summary>
/// Published when the layers of the current slice changed.
/// </summary>
internal sealed class LayersChangedMessage : IPrintable
{
}
