using System;
using System.Linq;
using MiteZa.fsettings;

/// <summary>
/// The supports panel: lists the machine's support profiles, in the order the view shows them, and
/// makes the chosen one the current support profile.
/// </summary>
internal sealed class ToolOutline
{
    private readonly ISupportProfileHost view;

    public ToolOutline(ISupportProfileHost view)
    {
        this.view = view;
        LoadProfiles();
        view.AddBaseChanged(OnProfileChanged);
        view.AddAnchorChanged((s, e) => LoadProfiles());
    }

    private void LoadProfiles()
    {
        view.SetSupportProfiles(Workspace.GetMachine().supportprofiles);
        view.SetSupportProfile(Workspace.GetSupportProfile());
    }

    private void OnProfileChanged(object sender, EventArgs e)
    {
        if (view.GetSupportProfile() != null)
        {
            Workspace.SetSupportProfile(view.GetSupportProfile());
        }
    }

    /// <summary>
    /// Chooses the profile at that place in the list, sorted by name as the view shows it; an
    /// index past the end changes nothing.
    /// </summary>
    public void SelectProfile(int index)
    {
        SupportProfile profile = Workspace.GetMachine().supportprofiles.OrderBy(p => p.SName).ElementAtOrDefault(index);
        if (profile != null)
        {
            view.SetSupportProfile(profile);
        }
    }
}
