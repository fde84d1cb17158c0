/*
 * Exposes the platform part of the machine export settings panel as plain properties and events,
 * so a presenter can read and write values and react to input without touching the controls. Most
 * events forward add and remove straight to a child control's own event, so those handlers receive
 * that control as the sender. The two double-click events instead collect handlers in private
 * delegate fields. Numeric properties convert between the controls' decimal values and float or
 * int, and the section flags set both Visible and Tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MiteZa.fsettings;
using MiteZa.fui.Configuration.Panels;
using SkiaSharp;

public sealed partial class MachineExportSettingsPanel : UserControl, IMachineView, ILifecycle
{
    /// <summary>
    /// Handlers are attached to the color swatch panel itself, so the sender they receive is that
    /// panel rather than this control.
    /// </summary>
    public event EventHandler PlatformColorClick
    {
        add { platformColorPanel.Click += value; }
        remove { platformColorPanel.Click -= value; }
    }

    public float BuildTableDistanceLow
    {
        // The getter converts the control's value to float, so any fraction the control holds is
        // kept on read.
        get { return (float)buildTableLowNumeric.Value; }
        // Writes go through ControlHelper rather than assigning Value directly, so the
        // float-to-decimal step is shared with the other numeric setters.
        set { ControlHelper.SetFloatValue(buildTableLowNumeric, value); }
    }

    public float BuildTableDistanceHigh
    {
        // Same as the low distance: the fractional part of the control's value is
        // kept on read.
        get { return (float)buildTableHighNumeric.Value; }
        set { ControlHelper.SetFloatValue(buildTableHighNumeric, value); }
    }

    public int RequiredMaterialMl
    {
        // Casting the decimal to int truncates toward zero, so a control value of 12.7 reads back
        // as 12.
        get { return (int)requiredMaterialNumeric.Value; }
        set { ControlHelper.SetDecimalValue(requiredMaterialNumeric, value); }
    }

    /// <summary>
    /// The four label properties pass text through exactly as typed, with no parsing or conversion
    /// in either direction.
    /// </summary>
    public string PlatformLabelXmin
    {
        get { return platformLabelXminTextBox.Text; }
        set { platformLabelXminTextBox.Text = value; }
    }

    public string PlatformLabelXmax
    {
        get { return platformLabelXmaxTextBox.Text; }
        set { platformLabelXmaxTextBox.Text = value; }
    }

    public string PlatformLabelYmin
    {
        get { return platformLabelYminTextBox.Text; }
        set { platformLabelYminTextBox.Text = value; }
    }

    public string PlatformLabelYmax
    {
        get { return platformLabelYmaxTextBox.Text; }
        set { platformLabelYmaxTextBox.Text = value; }
    }

    public bool PlatformUseCustomLabels
    {
        get { return useCustomLabelsCheckBox.Checked; }
        // Setting Checked raises the check box's CheckedChanged event when the value differs, so
        // its handlers also run on a programmatic set.
        set { useCustomLabelsCheckBox.Checked = value; }
    }

    public bool SectionPropertiesVisible
    {
        set
        {
            platformSectionGroup.Visible = value;
            // Tag keeps the state last set, because Visible reads false while any parent is hidden
            // even if the group itself was asked to show.
            platformSectionGroup.Tag = value;
        }
    }

    public bool SectionLabelsVisible
    {
        set
        {
            platformLabelsGroup.Visible = value;
            // Same pairing as the properties section: Visible shows or hides the group, and Tag
            // records the requested state.
            platformLabelsGroup.Tag = value;
        }
    }

    public SKBitmap AxisSystemImage
    {
        // Write-only; ControlHelper.ToBitmap turns the Skia bitmap into an image the PictureBox
        // can display.
        set { axisSystemPictureBox.Image = ControlHelper.ToBitmap(value); }
    }

    public bool SupportProfileDetailsHidden
    {
        get { return supportProfileDetailsHidden; }
        // A stored flag only; changing it updates no control here.
        set { supportProfileDetailsHidden = value; }
    }

    public event EventHandler SupportProfileDoubleClick
    {
        // Handlers go into a private delegate field instead of a control's event, so they run only
        // when code in this class invokes that field, and the sender is whatever that code passes.
        add { supportProfileDoubleClickHandler += value; }
        remove { supportProfileDoubleClickHandler -= value; }
    }

    public event EventHandler SelectedSupportProfileChanged
    {
        // The list's SelectedIndexChanged also fires when the selection is changed from code.
        add { supportProfileList.SelectedIndexChanged += value; }
        remove { supportProfileList.SelectedIndexChanged -= value; }
    }

    public List<SupportProfile> SelectedSupportProfiles
    {
        // Builds a new list on every read; Cast throws InvalidCastException if any selected item
        // is not a SupportProfile.
        get { return supportProfileList.GetSelectedItems().Cast<SupportProfile>().ToList(); }
    }

    public event EventHandler SupportProfilesVisibilityChanged
    {
        // Tied to the add button's VisibleChanged rather than the list's, so it reports visibility
        // changes of that button.
        add { addSupportProfileButton.VisibleChanged += value; }
        remove { addSupportProfileButton.VisibleChanged -= value; }
    }

    public event EventHandler ButtonAddSupportProfileClick
    {
        add { addSupportProfileButton.Click += value; }
        remove { addSupportProfileButton.Click -= value; }
    }

    public event EventHandler ButtonCopySupportProfileClick
    {
        add { copySupportProfileButton.Click += value; }
        remove { copySupportProfileButton.Click -= value; }
    }

    public event EventHandler ButtonImportSupportProfileClick
    {
        add { importSupportProfileButton.Click += value; }
        remove { importSupportProfileButton.Click -= value; }
    }

    public event EventHandler ButtonExportSupportProfileClick
    {
        add { exportSupportProfileButton.Click += value; }
        remove { exportSupportProfileButton.Click -= value; }
    }

    public event EventHandler ButtonCopySupportProfileToOtherMachineClick
    {
        add { copySupportProfileToOtherMachineButton.Click += value; }
        remove { copySupportProfileToOtherMachineButton.Click -= value; }
    }

    public event EventHandler ButtonDeleteSupportProfileClick
    {
        add { deleteSupportProfileButton.Click += value; }
        remove { deleteSupportProfileButton.Click -= value; }
    }

    public event EventHandler ButtonDefaultSupportProfileClick
    {
        add { defaultSupportProfileButton.Click += value; }
        remove { defaultSupportProfileButton.Click -= value; }
    }

    public event EventHandler ButtonEditSupportProfileClick
    {
        add { editSupportProfileButton.Click += value; }
        remove { editSupportProfileButton.Click -= value; }
    }

    public bool ButtonAddSupportProfileEnabled
    {
        // Each Enabled setter is write-only and leaves the button's Click subscriptions in place;
        // a disabled button raises no Click from the user.
        set { addSupportProfileButton.Enabled = value; }
    }

    public bool ButtonExportSupportProfileEnabled
    {
        set { exportSupportProfileButton.Enabled = value; }
    }

    public bool ButtonCopySupportProfileEnabled
    {
        set { copySupportProfileButton.Enabled = value; }
    }

    public bool ButtonCopyToMachineSupportProfileEnabled
    {
        set { copySupportProfileToOtherMachineButton.Enabled = value; }
    }

    public bool ButtonDeleteSupportProfileEnabled
    {
        set { deleteSupportProfileButton.Enabled = value; }
    }

    public bool ButtonDefaultSupportProfileEnabled
    {
        set { defaultSupportProfileButton.Enabled = value; }
    }

    public bool ButtonEditSupportProfileEnabled
    {
        set { editSupportProfileButton.Enabled = value; }
    }

    public bool PrintProfileDetailsHidden
    {
        get { return printProfileDetailsHidden; }
        // A stored flag like SupportProfileDetailsHidden, with no direct effect on any control
        // here.
        set { printProfileDetailsHidden = value; }
    }

    public event EventHandler PrintProfileDoubleClick
    {
        // Collected in a private field rather than forwarded to the list, like the support-profile
        // double-click.
        add { printProfileDoubleClickHandler += value; }
        remove { printProfileDoubleClickHandler -= value; }
    }

    public event EventHandler PrintProfilesVisibilityChanged
    {
        // Unlike its support-profile counterpart, this follows the print list's own
        // VisibleChanged.
        add { printProfileList.VisibleChanged += value; }
        remove { printProfileList.VisibleChanged -= value; }
    }

    public event EventHandler SelectedPrintProfileChanged
    {
        add { printProfileList.SelectedIndexChanged += value; }
        remove { printProfileList.SelectedIndexChanged -= value; }
    }

    public List<PrintProfile> SelectedPrintProfiles
    {
        // Like SelectedSupportProfiles, this returns a fresh list on each read, and a selected
        // item that is not a PrintProfile makes Cast throw.
        get { return printProfileList.GetSelectedItems().Cast<PrintProfile>().ToList(); }
    }

    public event EventHandler ButtonAddPrintProfileClick
    {
        add { addPrintProfileButton.Click += value; }
        remove { addPrintProfileButton.Click -= value; }
    }

    public event EventHandler ButtonCopyPrintProfileClick
    {
        add { copyPrintProfileButton.Click += value; }
        remove { copyPrintProfileButton.Click -= value; }
    }

    public event EventHandler ButtonImportPrintProfileClick
    {
        add { importPrintProfileButton.Click += value; }
        remove { importPrintProfileButton.Click -= value; }
    }

    public event EventHandler ButtonExportPrintProfileClick
    {
        add { exportPrintProfileButton.Click += value; }
        remove { exportPrintProfileButton.Click -= value; }
    }

    public event EventHandler ButtonCopyPrintProfileToOtherMachineClick
    {
        // Forwards to this button's Click, so the button is the sender seen by handlers.
        add { copyPrintProfileToOtherMachineButton.Click += value; }
        remove { copyPrintProfileToOtherMachineButton.Click -= value; }
    }
}
