using System.Windows.Forms;

/// <summary>
/// Wraps a FolderBrowserDialog. SetCaption before showing picks the starting folder; GetSelectedPath
/// afterwards gives the choice.
/// </summary>
internal sealed class FolderBrowser : IDisplayItem
{
    public FolderBrowser()
    {
        this.SetDialog(new FolderBrowserDialog());
        this.GetDialog().ShowNewFolderButton = true;
    }

    private FolderBrowserDialog GetDialog()
    {
        return this.dialog;
    }

    private void SetDialog(FolderBrowserDialog value)
    {
        this.dialog = value;
    }

    public string GetSelectedPath()
    {
        return this.GetDialog().SelectedPath;
    }

    public void SetCaption(string path)
    {
        this.GetDialog().SelectedPath = path;
    }

    public bool ShowDialog()
    {
        return this.GetDialog().ShowDialog() == DialogResult.OK;
    }

    private FolderBrowserDialog dialog;
}
