/// <summary>
/// Published when machines were added, removed or renamed.
/// </summary>
internal sealed class MachineListChanged : IPrintable
{
}
