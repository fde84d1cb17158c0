using System;
using System.Windows.Forms;

public sealed partial class MachineExportSettingsPanel : System.Windows.Forms.UserControl, MiteZa.fui.Configuration.Panels.IMachineView, ILifecycle
{
    public event System.EventHandler ButtonDeletePrintProfileClick
    {
        add { btnDeletePrintProfile.Click += value; }
        remove { btnDeletePrintProfile.Click -= value; }
    }

    public event System.EventHandler ButtonDefaultPrintProfileClick
    {
        add { btnDefaultPrintProfile.Click += value; }
        remove { btnDefaultPrintProfile.Click -= value; }
    }

    public event System.EventHandler ButtonEditPrintProfileClick
    {
        add { btnEditPrintProfile.Click += value; }
        remove { btnEditPrintProfile.Click -= value; }
    }

    public bool ButtonAddPrintProfileEnabled
    {
        set { addPrintProfileButton.Enabled = value; }
    }

    public bool ButtonExportPrintProfileEnabled
    {
        set { exportPrintProfileButton.Enabled = value; }
    }

    public bool ButtonCopyPrintProfileEnabled
    {
        set { copyPrintProfileButton.Enabled = value; }
    }

    public bool ButtonCopyToMachinePrintProfileEnabled
    {
        set { copyPrintProfileToOtherMachineButton.Enabled = value; }
    }

    public bool ButtonDeletePrintProfileEnabled
    {
        set { btnDeletePrintProfile.Enabled = value; }
    }

    public bool ButtonDefaultPrintProfileEnabled
    {
        set { btnDefaultPrintProfile.Enabled = value; }
    }

    public bool ButtonEditPrintProfileEnabled
    {
        set { btnEditPrintProfile.Enabled = value; }
    }

    public bool SectionMaskVisible
    {
        set
        {
            // Tag mirrors the requested visibility. Visible reads false whenever a parent is
            // hidden, so Tag keeps the value that was last set.
            grpMask.Visible = value;
            grpMask.Tag = value;
        }
    }

    public bool LightMaskActivated
    {
        get { return chkActivated.Checked; }
        set { chkActivated.Checked = value; }
    }


    public event System.EventHandler ButtonMaskSelectClick
    {
        add { btnSelectCustomMask.Click += value; }
        remove { btnSelectCustomMask.Click -= value; }
    }

    public string LightMaskCustomPath
    {
        get { return txtMaskImageFilename.Text; }
        set { txtMaskImageFilename.Text = value; }
    }

    public event System.EventHandler ButtonMaskWizardBottomUpclick
    {
        add { btnMaskWizardWithViewDirectionBottomUp.Click += value; }
        remove { btnMaskWizardWithViewDirectionBottomUp.Click -= value; }
    }

    public event System.EventHandler ButtonMaskWizardEditMaskClick
    {
        add { btnWizardEditMask.Click += value; }
        remove { btnWizardEditMask.Click -= value; }
    }

    public SkiaSharp.SKBitmap MaskImage
    {
        get { return ControlHelper.vag(imgMask.Image, false); }
        set { imgMask.Image = ControlHelper.vai(value); }
    }

    public event System.EventHandler MaskImageClick
    {
        add { imgMask.Click += value; }
        remove { imgMask.Click -= value; }
    }

    public bool SectionSLACorrectionVisible
    {
        set
        {
            // Tag keeps the requested visibility, as for the mask section.
            groupBoxSLACorrection.Visible = value;
            groupBoxSLACorrection.Tag = value;
        }
    }

    public bool SlaCoordinateCorrection
    {
        get { return cmbSlaCorrection.Checked; }
        set { cmbSlaCorrection.Checked = value; }
    }

    /// <summary>
    /// Correction offsets are raw text, and this panel does not parse or check them.
    /// </summary>
    public string SlaCoordinateCorrectionX
    {
        get { return txtSlaCorrectionX.Text; }
        set { txtSlaCorrectionX.Text = value; }
    }

    public string SlaCoordinateCorrectionY
    {
        get { return txtSlaCorrectionY.Text; }
        set { txtSlaCorrectionY.Text = value; }
    }

    public event System.EventHandler SlaCorrectionChanged
    {
        add { cmbSlaCorrection.CheckedChanged += value; }
        remove { cmbSlaCorrection.CheckedChanged -= value; }
    }

    public bool SlaTextboxesEnabled
    {
        set
        {
            // Only the X and Y fields are enabled or disabled here. The correction checkbox stays
            // enabled.
            txtSlaCorrectionX.Enabled = value;
            txtSlaCorrectionY.Enabled = value;
        }
    }

    public bool SliceFileNameVisible
    {
        set
        {
            // The file name box, its extension label, its caption and its hint are shown or hidden
            // together. The job name field is not affected.
            txtFileName.Visible = value;
            lblFileNameExtension.Visible = value;
            lblOutputFileName.Visible = value;
            ctlSliceFileNameHint.Visible = value;
        }
    }

    public bool SectionGCodeFileVisible
    {
        set
        {
            // Tag keeps the requested visibility, as for the mask section.
            grpGCode.Visible = value;
            grpGCode.Tag = value;
        }
    }

    public bool SectionMachineExportFilesVisible
    {
        set
        {
            // Tag keeps the requested visibility, as for the mask section.
            grpMachineExportFiles.Visible = value;
            grpMachineExportFiles.Tag = value;
        }
    }

    public bool SectionPackagingVisible
    {
        set
        {
            // Tag keeps the requested visibility, as for the mask section.
            grpPackaging.Visible = value;
            grpPackaging.Tag = value;
        }
    }

    public MiteZa.fsettings.SliceFormat SliceFormatId
    {
        get
        {
            // Lazily fills the combo from RenderDefaults.SupportedFormats on first access, so
            // reading or writing the format works even before the panel has loaded; the same guard
            // sits in the setter.
            if (cmbSliceFormat.Items.Count == 0)
                ComboBinder.oym<MiteZa.fsettings.SliceFormat>(cmbSliceFormat, RenderDefaults.SupportedFormats);

            // Throws if nothing is selected or the selected value is not a SliceFormat, because
            // the cast unboxes SelectedValue directly.
            MiteZa.fsettings.SliceFormat valor =
                (MiteZa.fsettings.SliceFormat)cmbSliceFormat.SelectedValue!;

            return valor;
        }
        set
        {
            if (cmbSliceFormat.Items.Count == 0)
                ComboBinder.oym<MiteZa.fsettings.SliceFormat>(cmbSliceFormat, RenderDefaults.SupportedFormats);

            // If the value is not among the bound formats, the selection does not move to it, and
            // the getter then returns whatever was selected before.
            cmbSliceFormat.SelectedValue = value;
        }
    }

    public event System.EventHandler SliceFormatChanged
    {
        add { cmbSliceFormat.SelectedIndexChanged += value; }
        remove { cmbSliceFormat.SelectedIndexChanged -= value; }
    }

    public string SliceFileName
    {
        get { return txtFileName.Text; }
        set { txtFileName.Text = value; }
    }

    public string SliceJobName
    {
        get { return txtSliceJobName.Text; }
        set { txtSliceJobName.Text = value; }
    }

    public string SliceFileNameExtension
    {
        set { lblFileNameExtension.Text = value; }
    }

    public string SliceJobNameExtension
    {
        set { txtSliceJobNameExtension.Text = value; }
    }

    public bool FlipX
    {
        get { return chxFlipX.Checked; }
        set { chxFlipX.Checked = value; }
    }

    public bool FlipY
    {
        get { return chxFlipY.Checked; }
        set { chxFlipY.Checked = value; }
    }

    public event System.EventHandler FlipChanged
    {
        add
        {
            // One handler is attached to both checkboxes, so it fires once for each box that
            // changes and must read both FlipX and FlipY.
            chxFlipX.CheckedChanged += value;
            chxFlipY.CheckedChanged += value;
        }

        remove
        {
            // Detaches from both boxes to match the add accessor.
            chxFlipX.CheckedChanged -= value;
            chxFlipY.CheckedChanged -= value;
        }
    }

    public SkiaSharp.SKBitmap SliceOutputImage
    {
        set
        {
            // The preview box is reset to a fixed height of 133 and zoom mode on every assignment,
            // so layout changes made elsewhere are overwritten each time a new image arrives.
            picSliceOutputBoundsConstrain.Height = 133;
            picSliceOutputBoundsConstrain.SizeMode = PictureBoxSizeMode.Zoom;
            // The previous image is disposed before the replacement is assigned, so the panel owns
            // each image it shows, and a caller must not keep using an image after it has been
            // replaced.
            if (picSliceOutputBoundsConstrain.Image != null)
                this.picSliceOutputBoundsConstrain.Image.Dispose();
            // The incoming SKBitmap goes through ControlHelper.vai before it is shown, and
            // MaskImage reads back through ControlHelper.vag.
            picSliceOutputBoundsConstrain.Image = ControlHelper.vai(value);
        }
    }

    public bool GCodeExportForDlp
    {
        get { return chkGCodeDlp.Checked; }
        set { chkGCodeDlp.Checked = value; }
    }

    public string GcodeFilenameDisplay
    {
        set { lblGCodeFilename.Text = value; }
    }

    public event System.EventHandler ButtonEditGCodeClick
    {
        add { btnEditGCode.Click += value; }
        remove { btnEditGCode.Click -= value; }
    }

    public bool Zip
    {
        get { return chkConvertToZip.Checked; }
        set { chkConvertToZip.Checked = value; }
    }
}
