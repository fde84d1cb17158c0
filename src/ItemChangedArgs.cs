/// <summary>
/// Published when an item of the current panel changed.
/// </summary>
internal sealed class ItemChangedArgs : IPrintable
{
}
