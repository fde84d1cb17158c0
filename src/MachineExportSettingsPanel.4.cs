using MiteZa.fsettings;
using MiteZa.fui.Configuration.Panels;
using System.Windows.Forms;

public sealed partial class MachineExportSettingsPanel : UserControl, IMachineView, ILifecycle
{
    private sealed class PrintProfileMatcher
    {
        public PrintProfile Profile;
        /// <summary>
        /// Profile must be assigned before this runs, or a null Profile throws. The machine Id is
        /// matched to the profile's PMachineId with Equals.
        /// </summary>
        internal bool MatchesPrintProfile(Machine x) => x.Id.Equals(this.Profile.PMachineId);
    }

    [System.Serializable]
    private sealed class SortComparers
    {
        public static System.Func<GroupBox, int> TopSelector;
        public static readonly SortComparers Instance = new SortComparers();
        /// <summary>
        /// The ordering key is a box's Top, so boxes sort from top to bottom.
        /// </summary>
        internal int GetTop(GroupBox box) => box.Top;
    }

    private sealed class ExportMachineMatcher
    {
        public MachineExportFile ExportFile;
        internal bool MatchesExport(Machine x) => x.Id.Equals(this.ExportFile.FMachineId);
    }

    void ILifecycle.Hide() => base.Hide();
    void ILifecycle.Show() => base.Show();
}
