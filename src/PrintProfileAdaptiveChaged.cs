/// <summary>
/// Published when the adaptive layer settings of a print profile changed.
/// </summary>
internal sealed class PrintProfileAdaptiveChaged : IPrintable
{
}
