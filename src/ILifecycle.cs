/// <summary>
/// Lifecycle order is InitializeLayout, then Activate, then Release.
/// </summary>
public interface ILifecycle
{
    void InitializeLayout();
    void Activate();
    void Release();
}
