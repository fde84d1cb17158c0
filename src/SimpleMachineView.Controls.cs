/*
 * Presents machine export settings as a WinForms panel, where every property and event maps
 * straight onto a child control, so the panel keeps no state of its own beyond what those controls
 * hold. Values are read from and written to text boxes, check boxes, numeric spinners and combo
 * boxes whenever they are accessed. Event accessors attach caller handlers directly to the
 * underlying button, list or combo events. Section visibility setters copy the flag into each
 * group's Tag as well as Visible. Enum combo boxes are filled lazily, on the first get or set of
 * their property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MiteZa.fui.Configuration.Panels;

public sealed partial class MachineExportSettingsPanel : UserControl, IMachineView, ILifecycle
{
	/// <summary>
	/// Only an explicit dispose (disposing true) releases the designer's components container; the
	/// base call always runs so the control itself is torn down either way.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Plain pass-through to the text box, with no trimming or validation, so whatever the user
	/// typed is returned as is.
	/// </summary>
	public string ZipExtension { get => deviceExtraTextBox.Text; set => deviceExtraTextBox.Text = value; }
	public bool DeleteFolderAfterZip { get => deviceExtraSecondCheckBox.Checked; set => deviceExtraSecondCheckBox.Checked = value; }
	/// <summary>
	/// Handlers are attached to the button itself, so the sender they receive is that button rather
	/// than this panel.
	/// </summary>
	public event EventHandler ButtonAddMachineExportFileClick { add => addDeviceItemButton.Click += value; remove => addDeviceItemButton.Click -= value; }
	public event EventHandler ButtonCopyMachineExportFileClick { add => copyDeviceItemButton.Click += value; remove => copyDeviceItemButton.Click -= value; }
	public event EventHandler ButtonDeleteMachineExportFileClick { add => deleteDeviceItemButton.Click += value; remove => deleteDeviceItemButton.Click -= value; }
	public event EventHandler ButtonEditMachineExportFileClick { add => editDeviceItemButton.Click += value; remove => editDeviceItemButton.Click -= value; }
	/// <summary>
	/// These flags are write-only; the current enabled state can only be read from the buttons
	/// themselves.
	/// </summary>
	public bool ButtonCopyMachineExportFileEnabled { set => copyDeviceItemButton.Enabled = value; }
	public bool ButtonDeleteMachineExportFileEnabled { set => deleteDeviceItemButton.Enabled = value; }
	public bool ButtonEditMachineExportFileEnabled { set => editDeviceItemButton.Enabled = value; }
	public event EventHandler MachineExportFileDoubleClick;
	public event EventHandler SelectedMachineExportFileChanged { add => deviceItemList.SelectedIndexChanged += value; remove => deviceItemList.SelectedIndexChanged -= value; }
	/// <summary>
	/// Builds a new list on every access; Cast throws if any selected list item is not a
	/// MachineExportFile.
	/// </summary>
	public List<MiteZa.fsettings.MachineExportFile> SelectedMachineExportFiles => deviceItemList.GetSelectedItems().Cast<MiteZa.fsettings.MachineExportFile>().ToList();
	/// <summary>
	/// The chained assignments give all four controls the same value. Tag keeps the requested flag,
	/// which stays readable even when Visible reads false because a parent is hidden.
	/// </summary>
	public bool SectionInkjetVisible { set { outputOffsetGroup.Visible = outputFormatLabel.Visible = outputFormatGroup.Visible = layerGroup.Visible = value; outputOffsetGroup.Tag = outputFormatLabel.Tag = outputFormatGroup.Tag = layerGroup.Tag = value; } }
	public event EventHandler InkjetMachineTypeChanged { add => outputFormatComboBox.SelectedIndexChanged += value; remove => outputFormatComboBox.SelectedIndexChanged -= value; }
	/// <summary>
	/// This setter enables or disables outputOffsetGroup (inner radius, PNG output). It does not
	/// touch layerGroup (swaths) or the machine type, and it changes Enabled rather than Visible.
	/// </summary>
	public bool SectionCircularInkjetVisible { set => outputOffsetGroup.Enabled = value; }
	/// <summary>
	/// Both accessors bind the enum items when the combo is empty, so SelectedValue can match an
	/// InkjetType whether the getter or the setter runs first. The getter unboxes SelectedValue
	/// directly to the enum.
	/// </summary>
	public MiteZa.fsettings.InkjetType InkjetMachineType { get { if (outputFormatComboBox.Items.Count == 0) { ComboBinder.BindEnumItems<MiteZa.fsettings.InkjetType>(outputFormatComboBox); } return (MiteZa.fsettings.InkjetType)outputFormatComboBox.SelectedValue; } set { if (outputFormatComboBox.Items.Count == 0) { ComboBinder.BindEnumItems<MiteZa.fsettings.InkjetType>(outputFormatComboBox); } outputFormatComboBox.SelectedValue = value; } }
	/// <summary>
	/// The spinner holds a decimal, so reading casts it to float, and writing goes through
	/// ControlHelper instead of assigning Value directly.
	/// </summary>
	public float InkjetCircularInnerRadiusMm { get => (float)outputOffsetNumeric.Value; set => ControlHelper.DecimalNumericUpDown(outputOffsetNumeric, value); }
	/// <summary>
	/// Casting the decimal to int truncates toward zero, so a value of 3.7 would read as 3.
	/// </summary>
	public int NrOfSwaths { get => (int)layerCountNumeric.Value; set => ControlHelper.SetNumericValue(layerCountNumeric, value); }
	public bool InkjetCircularOutputPng { get => outputOffsetCheckBox.Checked; set => outputOffsetCheckBox.Checked = value; }
	public float SwathWidth { get => (float)layerHeightNumeric.Value; set => ControlHelper.DecimalNumericUpDown(layerHeightNumeric, value); }
	public int SwathNozzleCount { get => (int)layerRepeatNumeric.Value; set => ControlHelper.SetNumericValue(layerRepeatNumeric, value); }
	/// <summary>
	/// Each section setter follows the same Visible-plus-Tag pattern as the inkjet section, but for
	/// a single group box.
	/// </summary>
	public bool SectionExternalProgramVisible { set { serverGroup.Visible = value; serverGroup.Tag = value; } }
	public bool SectionStlLinkVisible { set { accountGroup.Visible = value; accountGroup.Tag = value; } }
	public bool SectionNanoDLPVisible { set { folderGroup.Visible = value; folderGroup.Tag = value; } }
	public bool SectionHttpUploadVisible { set { credentialsGroup.Visible = value; credentialsGroup.Tag = value; } }
	public bool SectionUdpUploadVisible { set { intervalGroup.Visible = value; intervalGroup.Tag = value; } }
	public bool ExternalProgram { get => serverEnabledCheckBox.Checked; set => serverEnabledCheckBox.Checked = value; }
	public bool ExternalProgramSurpressQuestionToOpen { get => serverOptionCheckBox.Checked; set => serverOptionCheckBox.Checked = value; }
	public string ExternalProgramPath { get => serverAddressTextBox.Text; set => serverAddressTextBox.Text = value; }
	public string ExternalProgramName { get => serverSecondTextBox.Text; set => serverSecondTextBox.Text = value; }
	public string ExternalProgramArguments { get => serverThirdTextBox.Text; set => serverThirdTextBox.Text = value; }
	public string StlLinkPath { get => accountNameTextBox.Text; set => accountNameTextBox.Text = value; }
	/// <summary>
	/// Binds the StlLinkTyp items lazily in the same way as InkjetMachineType, so either accessor
	/// can run first.
	/// </summary>
	public MiteZa.fsettings.StlLinkTyp StlLinkFileType { get { if (accountTypeComboBox.Items.Count == 0) { ComboBinder.BindEnumItems<MiteZa.fsettings.StlLinkTyp>(accountTypeComboBox); } return (MiteZa.fsettings.StlLinkTyp)accountTypeComboBox.SelectedValue; } set { if (accountTypeComboBox.Items.Count == 0) { ComboBinder.BindEnumItems<MiteZa.fsettings.StlLinkTyp>(accountTypeComboBox); } accountTypeComboBox.SelectedValue = value; } }
	public event EventHandler ButtonStlLinkSelectClick { add => accountButton.Click += value; remove => accountButton.Click -= value; }
	public bool NanoDLP { get => folderEnabledCheckBox.Checked; set => folderEnabledCheckBox.Checked = value; }
	public string NanoDLPIPAddress { get => folderPathTextBox.Text; set => folderPathTextBox.Text = value; }
	public string HttpUploadUrl { get => credentialsFirstTextBox.Text; set => credentialsFirstTextBox.Text = value; }
	public string HttpUploadParamName { get => credentialsSecondTextBox.Text; set => credentialsSecondTextBox.Text = value; }
	public string HttpUploadParamFileName { get => credentialsThirdTextBox.Text; set => credentialsThirdTextBox.Text = value; }
	public bool HttpUploadStartAfterSlicing { get => credentialsEnabledCheckBox.Checked; set => credentialsEnabledCheckBox.Checked = value; }
	/// <summary>
	/// Port numbers are read from the spinner by truncating its decimal value. Writes go through
	/// ControlHelper, just like the other numeric properties.
	/// </summary>
	public int UdpServerPort { get => (int)intervalFirstNumeric.Value; set => ControlHelper.SetNumericValue(intervalFirstNumeric, value); }
	public int UdpClientPort { get => (int)intervalSecondNumeric.Value; set => ControlHelper.SetNumericValue(intervalSecondNumeric, value); }
	public bool UdpUploadStartAfterSlicing { get => intervalEnabledCheckBox.Checked; set => intervalEnabledCheckBox.Checked = value; }
	/// <summary>
	/// A null bitmap clears the picture box and hides it. Any other bitmap is converted to a
	/// WinForms image through ControlHelper, then shown.
	/// </summary>
	public SkiaSharp.SKBitmap StlLinkImage { set { if (value == null) { accountInfoPictureBox.Image = null; accountInfoPictureBox.Visible = false; } else { accountInfoPictureBox.Image = ControlHelper.SKBitmapToBitmap(value); accountInfoPictureBox.Visible = true; } } }
	/// <summary>
	/// Free-text remarks pass straight through to the notes text box.
	/// </summary>
	public string UserRemarks { get => notesTextBox.Text; set => notesTextBox.Text = value; }
}
