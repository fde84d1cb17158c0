/*
 * Gives outside code access to the panel's print-profile buttons, mask, SLA correction, slice
 * output, G-code and packaging controls through properties and events. All of it forwards straight
 * to the WinForms controls, and no backing fields are kept, so the controls themselves hold every
 * value. Each event uses custom add/remove accessors that attach the handler to a control's own
 * event. Section setters set Visible and Tag together. The slice format combo box is filled the
 * first time SliceFormatId is read or written.
 */
using System;
using System.Windows.Forms;

public sealed partial class MachineExportSettingsPanel : System.Windows.Forms.UserControl, MiteZa.fui.Configuration.Panels.IMachineView, ILifecycle
{
    /// <summary>
    /// The handler is attached to the button itself, so it receives the button, not this panel, as
    /// sender.
    /// </summary>
    public event System.EventHandler ButtonDeletePrintProfileClick
    {
        add { deletePrintProfileButton.Click += value; }
        remove { deletePrintProfileButton.Click -= value; }
    }

    public event System.EventHandler ButtonDefaultPrintProfileClick
    {
        add { defaultPrintProfileButton.Click += value; }
        remove { defaultPrintProfileButton.Click -= value; }
    }

    public event System.EventHandler ButtonEditPrintProfileClick
    {
        add { editPrintProfileButton.Click += value; }
        remove { editPrintProfileButton.Click -= value; }
    }

    /// <summary>
    /// The Enabled properties are write-only. A caller that needs the current state must track it,
    /// because nothing here reads it back.
    /// </summary>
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
        set { deletePrintProfileButton.Enabled = value; }
    }

    public bool ButtonDefaultPrintProfileEnabled
    {
        set { defaultPrintProfileButton.Enabled = value; }
    }

    public bool ButtonEditPrintProfileEnabled
    {
        set { editPrintProfileButton.Enabled = value; }
    }

    /// <summary>
    /// Tag holds the same flag as Visible. Visible's getter returns false while any parent control
    /// is hidden, but Tag keeps the value that was last requested.
    /// </summary>
    public bool SectionMaskVisible
    {
        set
        {
            customFileGroup.Visible = value;
            customFileGroup.Tag = value;
        }
    }

    public bool LightMaskActivated
    {
        get { return useCustomFileCheckBox.Checked; }
        set { useCustomFileCheckBox.Checked = value; }
    }


    public event System.EventHandler ButtonMaskSelectClick
    {
        add { customFileLeftButton.Click += value; }
        remove { customFileLeftButton.Click -= value; }
    }

    public string LightMaskCustomPath
    {
        get { return customFilePathTextBox.Text; }
        set { customFilePathTextBox.Text = value; }
    }

    public event System.EventHandler ButtonMaskWizardBottomUpclick
    {
        add { customFileMiddleButton.Click += value; }
        remove { customFileMiddleButton.Click -= value; }
    }

    public event System.EventHandler ButtonMaskWizardEditMaskClick
    {
        add { customFileRightButton.Click += value; }
        remove { customFileRightButton.Click -= value; }
    }

    /// <summary>
    /// Each read builds a new SKBitmap from whatever image the picture box shows at that moment.
    /// Writing a value and reading it back therefore returns a converted copy, not the same object.
    /// </summary>
    public SkiaSharp.SKBitmap MaskImage
    {
        get { return ControlHelper.ImageToSkBitmap(customFilePictureBox.Image, false); }
        set { customFilePictureBox.Image = ControlHelper.ToBitmap2(value); }
    }

    public event System.EventHandler MaskImageClick
    {
        add { customFilePictureBox.Click += value; }
        remove { customFilePictureBox.Click -= value; }
    }

    /// <summary>
    /// Uses the same Visible-and-Tag pairing as SectionMaskVisible, applied here to the custom code
    /// group.
    /// </summary>
    public bool SectionSLACorrectionVisible
    {
        set
        {
            customCodeGroup.Visible = value;
            customCodeGroup.Tag = value;
        }
    }

    public bool SlaCoordinateCorrection
    {
        get { return customCodeEnabledCheckBox.Checked; }
        set { customCodeEnabledCheckBox.Checked = value; }
    }

    /// <summary>
    /// X and Y corrections are passed as raw text, and no parsing happens here. An empty box yields
    /// an empty string.
    /// </summary>
    public string SlaCoordinateCorrectionX
    {
        get { return startCodeTextBox.Text; }
        set { startCodeTextBox.Text = value; }
    }

    public string SlaCoordinateCorrectionY
    {
        get { return endCodeTextBox.Text; }
        set { endCodeTextBox.Text = value; }
    }

    public event System.EventHandler SlaCorrectionChanged
    {
        add { customCodeEnabledCheckBox.CheckedChanged += value; }
        remove { customCodeEnabledCheckBox.CheckedChanged -= value; }
    }

    /// <summary>
    /// The X and Y text boxes are always enabled or disabled together.
    /// </summary>
    public bool SlaTextboxesEnabled
    {
        set
        {
            startCodeTextBox.Enabled = value;
            endCodeTextBox.Enabled = value;
        }
    }

    /// <summary>
    /// Shows or hides the file-name text box together with its caption, unit label and info icon.
    /// The job-name controls are not affected.
    /// </summary>
    public bool SliceFileNameVisible
    {
        set
        {
            deviceFirstValueTextBox.Visible = value;
            deviceFirstUnitLabel.Visible = value;
            deviceFirstValueLabel.Visible = value;
            deviceFirstValueInfoPictureBox.Visible = value;
        }
    }

    public bool SectionGCodeFileVisible
    {
        set
        {
            deviceFileGroup.Visible = value;
            deviceFileGroup.Tag = value;
        }
    }

    public bool SectionMachineExportFilesVisible
    {
        set
        {
            deviceItemsGroup.Visible = value;
            deviceItemsGroup.Tag = value;
        }
    }

    public bool SectionPackagingVisible
    {
        set
        {
            deviceExtraGroup.Visible = value;
            deviceExtraGroup.Tag = value;
        }
    }

    /// <summary>
    /// Both accessors bind the supported formats whenever the combo box has no items yet. This lets
    /// the property be used before any other setup has filled the list.
    /// </summary>
    public MiteZa.fsettings.SliceFormat SliceFormatId
    {
        get
        {
            if (deviceTypeComboBox.Items.Count == 0)
                ComboBinder.BindEnumItems<MiteZa.fsettings.SliceFormat>(deviceTypeComboBox, RenderDefaults.SupportedFormats);

            // SelectedValue is unboxed straight to the enum, so a format must be selected when
            // this is read.
            MiteZa.fsettings.SliceFormat valor =
                (MiteZa.fsettings.SliceFormat)deviceTypeComboBox.SelectedValue!;

            return valor;
        }
        set
        {
            if (deviceTypeComboBox.Items.Count == 0)
                ComboBinder.BindEnumItems<MiteZa.fsettings.SliceFormat>(deviceTypeComboBox, RenderDefaults.SupportedFormats);

            // Setting a value that is not in RenderDefaults.SupportedFormats leaves it out of the
            // bound list, and the combo box gets no matching entry.
            deviceTypeComboBox.SelectedValue = value;
        }
    }

    /// <summary>
    /// This is SelectedIndexChanged, so writing SliceFormatId can raise it as well as a user's
    /// choice.
    /// </summary>
    public event System.EventHandler SliceFormatChanged
    {
        add { deviceTypeComboBox.SelectedIndexChanged += value; }
        remove { deviceTypeComboBox.SelectedIndexChanged -= value; }
    }

    public string SliceFileName
    {
        get { return deviceFirstValueTextBox.Text; }
        set { deviceFirstValueTextBox.Text = value; }
    }

    public string SliceJobName
    {
        get { return deviceSecondValueTextBox.Text; }
        set { deviceSecondValueTextBox.Text = value; }
    }

    /// <summary>
    /// The extensions are shown only in unit labels next to the name boxes. They are not added to
    /// SliceFileName or SliceJobName.
    /// </summary>
    public string SliceFileNameExtension
    {
        set { deviceFirstUnitLabel.Text = value; }
    }

    public string SliceJobNameExtension
    {
        set { deviceSecondUnitLabel.Text = value; }
    }

    public bool FlipX
    {
        get { return deviceFirstOptionCheckBox.Checked; }
        set { deviceFirstOptionCheckBox.Checked = value; }
    }

    public bool FlipY
    {
        get { return deviceSecondOptionCheckBox.Checked; }
        set { deviceSecondOptionCheckBox.Checked = value; }
    }

    /// <summary>
    /// One handler is attached to both checkboxes, so it runs when either FlipX or FlipY changes.
    /// Removing it detaches it from both.
    /// </summary>
    public event System.EventHandler FlipChanged
    {
        add
        {
            deviceFirstOptionCheckBox.CheckedChanged += value;
            deviceSecondOptionCheckBox.CheckedChanged += value;
        }

        remove
        {
            deviceFirstOptionCheckBox.CheckedChanged -= value;
            deviceSecondOptionCheckBox.CheckedChanged -= value;
        }
    }

    /// <summary>
    /// Every assignment resets the picture box to a height of 133 with Zoom scaling. The image
    /// shown before is disposed before the new one replaces it.
    /// </summary>
    public SkiaSharp.SKBitmap SliceOutputImage
    {
        set
        {
            devicePictureBox.Height = 133;
            devicePictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            if (devicePictureBox.Image != null)
                this.devicePictureBox.Image.Dispose();
            // The incoming SKBitmap goes through ControlHelper.ToBitmap2 before it is shown, and
            // MaskImage reads back through ControlHelper.ImageToSkBitmap.
            devicePictureBox.Image = ControlHelper.ToBitmap2(value);
        }
    }

    public bool GCodeExportForDlp
    {
        get { return deviceFileCheckBox.Checked; }
        set { deviceFileCheckBox.Checked = value; }
    }

    /// <summary>
    /// Write-only label text, separate from the GCodeExportForDlp checkbox. The two have to be
    /// updated independently.
    /// </summary>
    public string GcodeFilenameDisplay
    {
        set { deviceFileLabel.Text = value; }
    }

    public event System.EventHandler ButtonEditGCodeClick
    {
        add { deviceFileButton.Click += value; }
        remove { deviceFileButton.Click -= value; }
    }

    /// <summary>
    /// Maps to the first checkbox in the packaging group, whose visibility SectionPackagingVisible
    /// controls.
    /// </summary>
    public bool Zip
    {
        get { return deviceExtraFirstCheckBox.Checked; }
        set { deviceExtraFirstCheckBox.Checked = value; }
    }
}
