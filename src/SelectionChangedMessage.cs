/// <summary>
/// Published when the selected parts changed.
/// </summary>
internal sealed class SelectionChangedMessage : IPrintable
{
}
