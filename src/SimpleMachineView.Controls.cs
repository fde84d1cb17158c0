using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MiteZa.fui.Configuration.Panels;

public sealed partial class MachineExportSettingsPanel : UserControl, IMachineView, ILifecycle
{
	/// <summary>
	/// Disposes the designer's component container only when called from Dispose(). Finalizer calls
	/// skip it and go straight to the base class.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	public string ZipExtension { get => txtZipExtension.Text; set => txtZipExtension.Text = value; }
	public bool DeleteFolderAfterZip { get => chkDeleteFolderAfterZip.Checked; set => chkDeleteFolderAfterZip.Checked = value; }
	public event EventHandler ButtonAddMachineExportFileClick { add => btnAddMachineExportFile.Click += value; remove => btnAddMachineExportFile.Click -= value; }
	public event EventHandler ButtonCopyMachineExportFileClick { add => btnCopyMachineExportFile.Click += value; remove => btnCopyMachineExportFile.Click -= value; }
	public event EventHandler ButtonDeleteMachineExportFileClick { add => btnDeleteMachineExportFile.Click += value; remove => btnDeleteMachineExportFile.Click -= value; }
	public event EventHandler ButtonEditMachineExportFileClick { add => btnEditMachineExportFile.Click += value; remove => btnEditMachineExportFile.Click -= value; }
	/// <summary>
	/// These three are write-only. The presenter enables the copy, delete and edit buttons to match
	/// the current selection.
	/// </summary>
	public bool ButtonCopyMachineExportFileEnabled { set => btnCopyMachineExportFile.Enabled = value; }
	public bool ButtonDeleteMachineExportFileEnabled { set => btnDeleteMachineExportFile.Enabled = value; }
	public bool ButtonEditMachineExportFileEnabled { set => btnEditMachineExportFile.Enabled = value; }
	/// <summary>
	/// Declared here, but the raising code is not in this file. The other list events forward
	/// straight to the control instead.
	/// </summary>
	public event EventHandler MachineExportFileDoubleClick;
	public event EventHandler SelectedMachineExportFileChanged { add => olvMachineExportFiles.SelectedIndexChanged += value; remove => olvMachineExportFiles.SelectedIndexChanged -= value; }
	/// <summary>
	/// Builds a new list from the current selection on every read. The list is empty when nothing
	/// is selected.
	/// </summary>
	public List<MiteZa.fsettings.MachineExportFile> SelectedMachineExportFiles => olvMachineExportFiles.GetSelectedObjects().Cast<MiteZa.fsettings.MachineExportFile>().ToList();
	/// <summary>
	/// Sets the inkjet group, its machine-type label and panel, and the circular-inkjet group to
	/// the same visibility. The value is also stored in each Tag, so other code can tell whether a
	/// section is switched on even when Visible reads false because a parent is hidden.
	/// </summary>
	public bool SectionInkjetVisible { set { grpSectionInkjet.Visible = lblInkjetMachineType.Visible = pnlInkjetMachineType.Visible = grpSectionCircularInkjet.Visible = value; grpSectionInkjet.Tag = lblInkjetMachineType.Tag = pnlInkjetMachineType.Tag = grpSectionCircularInkjet.Tag = value; } }
	public event EventHandler InkjetMachineTypeChanged { add => cmbInkjetMachineType.SelectedIndexChanged += value; remove => cmbInkjetMachineType.SelectedIndexChanged -= value; }
	/// <summary>
	/// This setter enables or disables grpSectionInkjet. It does not touch
	/// grpSectionCircularInkjet, and it changes Enabled rather than Visible.
	/// </summary>
	public bool SectionCircularInkjetVisible { set => grpSectionInkjet.Enabled = value; }
	/// <summary>
	/// The combo is filled from the InkjetType enum the first time this property is read or
	/// written. That lets it work before the panel is loaded. The getter casts SelectedValue
	/// directly, so it throws if nothing is selected.
	/// </summary>
	public MiteZa.fsettings.InkjetType InkjetMachineType { get { if (cmbInkjetMachineType.Items.Count == 0) { ComboBinder.EnumToComboBox<MiteZa.fsettings.InkjetType>(cmbInkjetMachineType); } return (MiteZa.fsettings.InkjetType)cmbInkjetMachineType.SelectedValue; } set { if (cmbInkjetMachineType.Items.Count == 0) { ComboBinder.EnumToComboBox<MiteZa.fsettings.InkjetType>(cmbInkjetMachineType); } cmbInkjetMachineType.SelectedValue = value; } }
	/// <summary>
	/// The NumericUpDown holds a decimal, so reading it narrows to float. Writes go through
	/// ControlHelper rather than setting Value directly.
	/// </summary>
	public float InkjetCircularInnerRadiusMm { get => (float)numInkjetCircularInnerRadiusMm.Value; set => ControlHelper.DecimalNumericUpDown(numInkjetCircularInnerRadiusMm, value); }
	public int NrOfSwaths { get => (int)numNrOfSwaths.Value; set => ControlHelper.SetNumericValue(numNrOfSwaths, value); }
	public bool InkjetCircularOutputPng { get => chkInkjetCircularOutputPng.Checked; set => chkInkjetCircularOutputPng.Checked = value; }
	public float SwathWidth { get => (float)numInkjetCircularSwathWidth.Value; set => ControlHelper.DecimalNumericUpDown(numInkjetCircularSwathWidth, value); }
	public int SwathNozzleCount { get => (int)numInkjetCircularSwathNozzleCount.Value; set => ControlHelper.SetNumericValue(numInkjetCircularSwathNozzleCount, value); }
	/// <summary>
	/// Tag mirrors Visible here too, the same as the inkjet section.
	/// </summary>
	public bool SectionExternalProgramVisible { set { grpSectionExternalProgram.Visible = value; grpSectionExternalProgram.Tag = value; } }
	public bool SectionStlLinkVisible { set { grpSectionStlLink.Visible = value; grpSectionStlLink.Tag = value; } }
	public bool SectionNanoDLPVisible { set { grpSectionNanoDLP.Visible = value; grpSectionNanoDLP.Tag = value; } }
	public bool SectionHttpUploadVisible { set { grpSectionHttpUpload.Visible = value; grpSectionHttpUpload.Tag = value; } }
	public bool SectionUdpUploadVisible { set { grpSectionUdpUpload.Visible = value; grpSectionUdpUpload.Tag = value; } }
	public bool ExternalProgram { get => chkExternalProgram.Checked; set => chkExternalProgram.Checked = value; }
	public bool ExternalProgramSurpressQuestionToOpen { get => cbSurpressQuestionToOpen.Checked; set => cbSurpressQuestionToOpen.Checked = value; }
	public string ExternalProgramPath { get => txtExternalProgramPath.Text; set => txtExternalProgramPath.Text = value; }
	public string ExternalProgramName { get => txtExternalProgramName.Text; set => txtExternalProgramName.Text = value; }
	public string ExternalProgramArguments { get => txtExternalProgramArguments.Text; set => txtExternalProgramArguments.Text = value; }
	public string StlLinkPath { get => txtStlLinkPath.Text; set => txtStlLinkPath.Text = value; }
	/// <summary>
	/// Fills the combo from StlLinkTyp on first use, the same way as InkjetMachineType. Reading it
	/// with no selection throws on the cast.
	/// </summary>
	public MiteZa.fsettings.StlLinkTyp StlLinkFileType { get { if (cmbStlLinkFileType.Items.Count == 0) { ComboBinder.EnumToComboBox<MiteZa.fsettings.StlLinkTyp>(cmbStlLinkFileType); } return (MiteZa.fsettings.StlLinkTyp)cmbStlLinkFileType.SelectedValue; } set { if (cmbStlLinkFileType.Items.Count == 0) { ComboBinder.EnumToComboBox<MiteZa.fsettings.StlLinkTyp>(cmbStlLinkFileType); } cmbStlLinkFileType.SelectedValue = value; } }
	public event EventHandler ButtonStlLinkSelectClick { add => btnStlLinkFileName.Click += value; remove => btnStlLinkFileName.Click -= value; }
	public bool NanoDLP { get => chkNanoDLP.Checked; set => chkNanoDLP.Checked = value; }
	public string NanoDLPIPAddress { get => txtNanoDLPIPAddress.Text; set => txtNanoDLPIPAddress.Text = value; }
	public string HttpUploadUrl { get => txtUploadUrl.Text; set => txtUploadUrl.Text = value; }
	public string HttpUploadParamName { get => txtUploadParamName.Text; set => txtUploadParamName.Text = value; }
	public string HttpUploadParamFileName { get => txtUploadParamFileName.Text; set => txtUploadParamFileName.Text = value; }
	public bool HttpUploadStartAfterSlicing { get => chkUploadStartAfterSlicing.Checked; set => chkUploadStartAfterSlicing.Checked = value; }
	/// <summary>
	/// Reading the port truncates the decimal to int. The range is whatever the control's Minimum
	/// and Maximum allow.
	/// </summary>
	public int UdpServerPort { get => (int)numUdpServerPort.Value; set => ControlHelper.SetNumericValue(numUdpServerPort, value); }
	public int UdpClientPort { get => (int)numUdpClientPort.Value; set => ControlHelper.SetNumericValue(numUdpClientPort, value); }
	public bool UdpUploadStartAfterSlicing { get => chkUdpUploadStartAfterSlicing.Checked; set => chkUdpUploadStartAfterSlicing.Checked = value; }
	/// <summary>
	/// A null bitmap clears the preview and hides the box. Otherwise the bitmap is converted to a
	/// Windows Forms Bitmap and shown. The earlier Image is replaced without being disposed here.
	/// </summary>
	public SkiaSharp.SKBitmap StlLinkImage { set { if (value == null) { picStlLinkImage.Image = null; picStlLinkImage.Visible = false; } else { picStlLinkImage.Image = ControlHelper.SKBitmapToBitmap(value); picStlLinkImage.Visible = true; } } }
	public string UserRemarks { get => txtUserRemarks.Text; set => txtUserRemarks.Text = value; }
}
