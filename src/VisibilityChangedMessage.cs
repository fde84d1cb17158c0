/// <summary>
/// Published when parts were shown or hidden.
/// </summary>
internal sealed class VisibilityChangedMessage : IPrintable
{
}
