/// <summary>
/// Published when the settings were loaded.
/// </summary>
internal sealed class SettingsLoadedMessage : IPrintable
{
}
