/// <summary>
/// Minimal view that shows a message and an OK button text and toggles its controls.
/// </summary>
public interface IFileSettings : IInteractive, IFormHost
{
    string OkButtonText { set; }
    void SetControlsVisible(bool visible);
    string BodyText { set; }
}
