/// <summary>
/// Lifecycle order is InitializeLayout, then Show, then Hide.
/// </summary>
public interface ILifecycle
{
    void InitializeLayout();
    void Show();
    void Hide();
}
