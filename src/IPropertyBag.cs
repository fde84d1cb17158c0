/// <summary>
/// Keyed property form that gets and sets a value and can be made read-only. It also logs indexed
/// progress text, reports outcomes and shows a waiting form.
/// </summary>
public interface IPropertyBag : IInteractive, IFormHost
{
    void SetKey(string value);
    object GetValue();
    void SetValue(object value);
    bool IsReadOnly();
    void SetReadOnly(bool value);
    void Log(string key, int index, int count, string text);
    void Notify(bool success, string message);
    void Publish(bool success, object value, string message);
    void ShowWaitingForm(string sLab, string sTitle);
}
