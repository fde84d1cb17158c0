/// <summary>
/// Minimal view that shows a file path and status text and toggles its controls.
/// </summary>
public interface IFileSettings : IInteractive, IFormHost
{
    void SetFilePath(string path);
    void SetControlsVisible(bool visible);
    void SetStatusText(string text);
}
