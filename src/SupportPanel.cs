using System.Linq;

/// <summary>
/// The tool panel of the support tools: the object settings editor showing the settings of the
/// selected attached object (support, drain hole ...).
/// </summary>
internal sealed class SupportPanel : BaseTool
{
    private readonly ISettingsEditor view;

    public SupportPanel(ISettingsEditor view) : base(ResourceStrings.SupportSettingsDescription())
    {
        this.view = view;
    }

    protected override IRefreshable GetView() => view;

    /// <summary>
    /// With an attached object selected its settings are shown; otherwise the editor keeps what it
    /// shows.
    /// </summary>
    protected override void RefreshState()
    {
        AttachableBase selected = Workspace.Parts.SelectMany(p => p.GetAttachments()).FirstOrDefault(a => a.IsSelected());
        if (selected != null && selected.Settings() != null)
        {
            view.SetFullView(false);
            view.SetSettings(selected.Settings());
        }
    }

    public void RefreshPanel() => RefreshState();
}
