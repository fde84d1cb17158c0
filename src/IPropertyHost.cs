/// <summary>
/// Attaches a setting setter, detaches a settings reader, and reports a short property count.
/// </summary>
public interface IPropertyHost
{
    void Attach(ISettingSetter setter);
    void Detach(ISettingsReader reader);
    short PropertyCount { get; }
}
