/// <summary>
/// The activation record that ILicenseService.FindRecord returns for a licence key. Only the
/// withheld code-virtualisation store (ScriptEngine.cs) fills or reads one, so it has no members here.
/// </summary>
internal sealed class ActivationRecord
{
}
