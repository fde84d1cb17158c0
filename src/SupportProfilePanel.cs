using MiteZa.fui.Configuration.Dialogs.SupportProfile;

/// <summary>
/// A tool panel showing a support profile's values in the support profile view; Workspace hands
/// it the current profile when the profile changes.
/// </summary>
internal sealed class SupportProfilePanel : BaseTool
{
    private readonly ISupportProfileView view;

    public SupportProfilePanel(ISupportProfileView view) : base(ResourceStrings.SupportSettingsDescription())
    {
        this.view = view;
    }

    public void ApplyProfile(MiteZa.fsettings.SupportProfile profile)
    {
        BindingHelper.CopyToView(profile, typeof(ISupportProfileView), view);
    }
}
