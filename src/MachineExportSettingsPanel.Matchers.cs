/*
 * Exposes the panel's WinForms controls as typed properties and events for the machine view. Most
 * events forward subscriptions straight to one control's event, so handlers receive that control
 * as sender, not the panel. Numeric properties convert between the boxes' decimal values and float
 * or int. One event fans a single handler out over every platform box. Nested matcher classes hold
 * a print profile or export file and test a machine's id against it.
 */
using MiteZa.fsettings;
using MiteZa.fui.Configuration.Panels;
using System.Windows.Forms;

public sealed partial class MachineExportSettingsPanel : UserControl, IMachineView, ILifecycle
{
    /// <summary>
    /// Predicate holder: Profile must be assigned before MatchesPrintProfile runs, since the method
    /// reads its PMachineId.
    /// </summary>
    private sealed class PrintProfileMatcher
    {
        public PrintProfile Profile;
        /// <summary>
        /// True when the machine's Id equals the profile's PMachineId, compared through Equals.
        /// </summary>
        internal bool MatchesPrintProfile(Machine x) => x.Id.Equals(this.Profile.PMachineId);
    }

    [System.Serializable]
    private sealed class SortComparers
    {
        /// <summary>
        /// Static selector slot shared by all instances; it is not assigned in this class.
        /// </summary>
        public static System.Func<GroupBox, int> TopSelector;
        public static readonly SortComparers Instance = new SortComparers();
        /// <summary>
        /// Returns the box's Top coordinate within its container, usable as a key for ordering
        /// group boxes vertically.
        /// </summary>
        internal int GetTop(GroupBox box) => box.Top;
    }

    /// <summary>
    /// Same pattern as the print profile matcher: ExportFile must be set before MatchesExport is
    /// called.
    /// </summary>
    private sealed class ExportMachineMatcher
    {
        public MachineExportFile ExportFile;
        internal bool MatchesExport(Machine x) => x.Id.Equals(this.ExportFile.FMachineId);
    }

    /// <summary>
    /// Adding or removing attaches the handler directly to the text box, so subscribers get the
    /// text box as sender.
    /// </summary>
    public event System.EventHandler NameChanged { add => machineNameTextBox.TextChanged += value; remove => machineNameTextBox.TextChanged -= value; }
    public event System.EventHandler IntegrationLinkClick { add => descriptionLinkLabel.Click += value; remove => descriptionLinkLabel.Click -= value; }
    public event System.EventHandler MachineImageMouseEnter { add => machinePictureBox.MouseEnter += value; remove => machinePictureBox.MouseEnter -= value; }
    public event System.EventHandler MachineImageMouseLeave { add => machinePictureBox.MouseLeave += value; remove => machinePictureBox.MouseLeave -= value; }
    public event System.EventHandler MachineImageClick { add => machinePictureBox.Click += value; remove => machinePictureBox.Click -= value; }
    public event System.EventHandler ManufacturerWebsiteButtonClick { add => machineActionButton.Click += value; remove => machineActionButton.Click -= value; }

    /// <summary>
    /// The assignment expression stores the boxed flag in Tag and casts it back for Visible. Tag
    /// keeps the requested value, because Visible reads false while any parent is hidden.
    /// </summary>
    public bool SectionBuildPlatformVisible { set => buildVolumeGroup.Visible = (bool)(buildVolumeGroup.Tag = value); }
    public bool SectionDeadZoneVisible { set => marginGroup.Visible = (bool)(marginGroup.Tag = value); }
    public bool SectionOriginVisible { set => offsetGroup.Visible = (bool)(offsetGroup.Tag = value); }
    public bool SectionBuildPlatformFileVisible { set => platformGroup.Visible = (bool)(platformGroup.Tag = value); }
    /// <summary>
    /// The chained assignment gives the label, both boxes, the separator and the unit label the
    /// same visibility.
    /// </summary>
    public bool PixelSizeVisible { set => resolutionLabel.Visible = resolutionXNumeric.Visible = resolutionSeparatorLabel.Visible = resolutionYNumeric.Visible = resolutionUnitLabel.Visible = value; }

    /// <summary>
    /// The getter casts the box's decimal Value to float. The setter goes through the shared helper
    /// rather than writing Value directly.
    /// </summary>
    public float SizeX { get => (float)buildVolumeXNumeric.Value; set => ControlHelper.SetFloatValue(buildVolumeXNumeric, value); }
    public float SizeY { get => (float)buildVolumeYNumeric.Value; set => ControlHelper.SetFloatValue(buildVolumeYNumeric, value); }
    public float SizeZ { get => (float)buildVolumeZNumeric.Value; set => ControlHelper.SetFloatValue(buildVolumeZNumeric, value); }
    /// <summary>
    /// The explicit decimal-to-int cast truncates toward zero, so a box showing 2.7 reads as 2.
    /// </summary>
    public int PixelsX { get => (int)resolutionXNumeric.Value; set => ControlHelper.SetNumericValue(resolutionXNumeric, value); }
    public int PixelsY { get => (int)resolutionYNumeric.Value; set => ControlHelper.SetNumericValue(resolutionYNumeric, value); }
    /// <summary>
    /// XMin, XMax, YMin and YMax map, in that order, to the top-left, top-right, bottom-left and
    /// bottom-right margin boxes.
    /// </summary>
    public float DeadzoneXmin { get => (float)marginTopLeftNumeric.Value; set => ControlHelper.SetFloatValue(marginTopLeftNumeric, value); }
    public float DeadzoneXmax { get => (float)marginTopRightNumeric.Value; set => ControlHelper.SetFloatValue(marginTopRightNumeric, value); }
    public float DeadzoneYmin { get => (float)marginBottomLeftNumeric.Value; set => ControlHelper.SetFloatValue(marginBottomLeftNumeric, value); }
    public float DeadzoneYmax { get => (float)marginBottomRightNumeric.Value; set => ControlHelper.SetFloatValue(marginBottomRightNumeric, value); }
    public float OriginX { get => (float)offsetXNumeric.Value; set => ControlHelper.SetFloatValue(offsetXNumeric, value); }
    public float OriginY { get => (float)offsetYNumeric.Value; set => ControlHelper.SetFloatValue(offsetYNumeric, value); }

    /// <summary>
    /// One event for every size, pixel, dead zone and origin box.
    /// </summary>
    public event System.EventHandler PlatformValueChanged
    {
        // Subscribes the handler to all eleven boxes, so the sender is whichever box changed.
        // Subscribing twice makes each change fire twice.
        add { foreach (NumericUpDown box in PlatformBoxes()) box.ValueChanged += value; }
        // Removal only detaches if the same delegate instance that was added is passed.
        remove { foreach (NumericUpDown box in PlatformBoxes()) box.ValueChanged -= value; }
    }

    /// <summary>
    /// Builds a new array on each call. A box added here joins the shared event for both add and
    /// remove.
    /// </summary>
    private NumericUpDown[] PlatformBoxes() => new[] { buildVolumeXNumeric, buildVolumeYNumeric, buildVolumeZNumeric, resolutionXNumeric, resolutionYNumeric, marginTopLeftNumeric, marginTopRightNumeric, marginBottomLeftNumeric, marginBottomRightNumeric, offsetXNumeric, offsetYNumeric };

    public event System.EventHandler OriginBottomLeftClick { add => offsetBottomLeftPictureBox.Click += value; remove => offsetBottomLeftPictureBox.Click -= value; }
    public event System.EventHandler OriginBottomRightClick { add => offsetBottomRightPictureBox.Click += value; remove => offsetBottomRightPictureBox.Click -= value; }
    public event System.EventHandler OriginTopLeftClick { add => offsetTopLeftPictureBox.Click += value; remove => offsetTopLeftPictureBox.Click -= value; }
    public event System.EventHandler OriginTopRightClick { add => offsetTopRightPictureBox.Click += value; remove => offsetTopRightPictureBox.Click -= value; }
    public event System.EventHandler OriginCenterClick { add => offsetCenterPictureBox.Click += value; remove => offsetCenterPictureBox.Click -= value; }
    /// <summary>
    /// Write-only. The SkiaSharp bitmap is converted by the helper before being shown in the
    /// picture box.
    /// </summary>
    public SkiaSharp.SKBitmap OriginBottomLeft { set => offsetBottomLeftPictureBox.Image = ControlHelper.ToBitmap2(value); }
    public SkiaSharp.SKBitmap OriginBottomRight { set => offsetBottomRightPictureBox.Image = ControlHelper.ToBitmap2(value); }
    public SkiaSharp.SKBitmap OriginCenter { set => offsetCenterPictureBox.Image = ControlHelper.ToBitmap2(value); }
    public SkiaSharp.SKBitmap OriginTopLeft { set => offsetTopLeftPictureBox.Image = ControlHelper.ToBitmap2(value); }
    public SkiaSharp.SKBitmap OriginTopRight { set => offsetTopRightPictureBox.Image = ControlHelper.ToBitmap2(value); }

    public SkiaSharp.SKBitmap PlatformImage { set => machinePreviewPictureBox.Image = ControlHelper.ToBitmap2(value); }
    /// <summary>
    /// PlatformDraw maps to the second option check box, and PlatformAutoCenter maps to the first.
    /// </summary>
    public bool PlatformDraw { get => platformSecondOptionCheckBox.Checked; set => platformSecondOptionCheckBox.Checked = value; }
    public bool PlatformAutoCenter { get => platformOptionCheckBox.Checked; set => platformOptionCheckBox.Checked = value; }
    /// <summary>
    /// The color round-trips as a hex string: the getter formats the panel's BackColor, and the
    /// setter parses the string back into a color.
    /// </summary>
    public string PlatformStlColor { get => ControlHelper.ToHexString(platformColorPanel.BackColor); set => platformColorPanel.BackColor = ControlHelper.ParseHexColor(value); }
    public string PlatformStlFileName { get => platformTextBox.Text; set => platformTextBox.Text = value; }
    public bool ButtonDeletePlatformEnabled { set => deletePlatformButton.Enabled = value; }
    public event System.EventHandler PlatformAddButtonClick { add => addPlatformButton.Click += value; remove => addPlatformButton.Click -= value; }
    public event System.EventHandler PlatformGenerateButtonClick { add => platformToolButton.Click += value; remove => platformToolButton.Click -= value; }
    public event System.EventHandler PlatformDeleteButtonClick { add => deletePlatformButton.Click += value; remove => deletePlatformButton.Click -= value; }
    public event System.EventHandler PlatformEditButtonClick { add => editPlatformButton.Click += value; remove => editPlatformButton.Click -= value; }

    /// <summary>
    /// Write-only: each list is handed to its list control's SetObjects. Current contents must be
    /// read from the list controls.
    /// </summary>
    public System.Collections.Generic.List<SupportProfile> SupportProfiles { set => supportProfileList.SetObjects(value); }
    public System.Collections.Generic.List<PrintProfile> PrintProfiles { set => printProfileList.SetObjects(value); }
    public System.Collections.Generic.List<MachineExportFile> MachineExportFiles { set => deviceItemList.SetObjects(value); }

    /// <summary>
    /// Explicit interface members are reachable only through ILifecycle and forward to the
    /// control's own Hide and Show.
    /// </summary>
    void ILifecycle.Hide() => base.Hide();
    void ILifecycle.Show() => base.Show();
}
