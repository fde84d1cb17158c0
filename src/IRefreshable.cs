/// <summary>
/// Adds tooltip text, Refresh and Reset to the IUiDispatcher members.
/// </summary>
public interface IRefreshable : IUiDispatcher
{
    void SetTooltip(string p0);

    string GetTooltip();

    void Refresh();

    void Reset();
}
