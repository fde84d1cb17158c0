/// <summary>
/// Published when another print profile was selected.
/// </summary>
internal sealed class PrintProfileChangedMessage : IPrintable
{
}
