/// <summary>
/// Form contract that posts a message text together with a settings editor.
/// </summary>
public interface IMessageSink : IInteractive, IFormHost
{
    void Post(ISettingsEditor editor, string message);
}
