using System.Windows.Forms;

/// <summary>
/// The part info panel: the selected parts' figures (SelectionSummary's data context) in a
/// property grid.
/// </summary>
public sealed class PartInfoPanel : BaseForm, IPayloadHolder
{
    private readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, HelpVisible = false, ToolbarVisible = false };

    public PartInfoPanel()
    {
        Controls.Add(grid);
    }

    public object DataContext
    {
        set { grid.SelectedObject = value; }
    }
}
