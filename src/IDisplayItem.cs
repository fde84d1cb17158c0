/// <summary>
/// Minimal caption contract for items shown in lists.
/// </summary>
public interface IDisplayItem
{
    string GetCaption();

    void SetCaption(string p0);

    bool IsValid();
}
