/*
 * Connects a support settings view to a SupportProfile. The view starts with the medium preset.
 * Each state change loads the preset for GetPriority: 0 is extra small, 1 small, 2 medium, 3
 * large, and any other value extra large. Accepting writes the view's three offsets and support
 * type into the profile, and cancelling does nothing. Reset only shows the dialog.
 */
using MiteZa.fsettings;

internal sealed class SupportProfilePresenter2 : PresenterBase
{
    private ISupportSettings settings;
    private SupportProfile profile;

    public SupportProfilePresenter2(ISupportSettings view, SupportProfile profile)
    {
        this.settings = view;
        this.profile = profile;
        this.settings.AddAcceptHandler((sender, args) =>
        {
            this.profile.ApplyPresetDimensions(this.settings.GetOffsetX(), this.settings.GetOffsetY(), this.settings.GetOffsetZ(), this.settings.GetSupportType());
        });
        this.settings.AddCancelHandler((sender, args) => { });
        // The medium preset is applied before the state handler is registered, so the initial
        // values do not depend on a state change.
        this.ApplyProfile(SupportProfile.CreateMediumSize());
        this.settings.AddStateChanged((sender, args) =>
        {
            if (this.settings.GetPriority() == 0)
                this.ApplyProfile(SupportProfile.CreateExtraSmallSize());
            else if (this.settings.GetPriority() == 1)
                this.ApplyProfile(SupportProfile.CreateSmallSize());
            else if (this.settings.GetPriority() == 2)
                this.ApplyProfile(SupportProfile.CreateMediumSize());
            else if (this.settings.GetPriority() == 3)
                this.ApplyProfile(SupportProfile.CreateLargeSize());
            else
                this.ApplyProfile(SupportProfile.CreateExtraLargeSize());
        });
    }

    /// <summary>
    /// This only fills the view's offset fields. The profile changes only when the accept handler
    /// runs.
    /// </summary>
    public void ApplyProfile(SizeVector size)
    {
        this.settings.SetOffsetY(size.X);
        this.settings.SetOffsetX(size.Y);
        this.settings.SetOffsetZ(size.Z);
    }

    public void Reset()
    {
        settings.ShowDialog();
    }
}
