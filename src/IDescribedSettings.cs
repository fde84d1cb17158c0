/// <summary>
/// Adds a title, description, layer count and several flags to the refreshable IUiDispatcher
/// members.
/// </summary>
public interface IDescribedSettings : IRefreshable, IUiDispatcher
{
    void SetAutoRotate(bool p0);

    void SetLayerCount(int p0);

    void SetEnabled(bool p0);

    string GetTitle();

    void SetTitle(string p0);

    void SetDescription(string p0);

    void SetSupportsDrag(bool p0);
}
