/// <summary>
/// A folder chooser: SetCaption gives the starting folder, ShowDialog asks, GetSelectedPath is the
/// folder chosen.
/// </summary>
public interface IDisplayItem
{
    string GetSelectedPath();

    void SetCaption(string p0);

    bool ShowDialog();
}
