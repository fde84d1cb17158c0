/// <summary>
/// Published when another support profile was selected.
/// </summary>
internal sealed class SupportProfileChangedMessage : IPrintable
{
}
