/*
 * A WinForms panel on BaseForm with a preview picture, a zoom trackbar (100–400), an opacity
 * trackbar (0–100), a one-decimal scale spinner (0.05–50), two checkboxes, a start button, a
 * hidden progress bar and error and footer labels. Callers read and write control values through
 * the getter and setter methods and properties. The two events pass handlers straight to the
 * controls' own events, so the form stores no handlers itself. The IUiDispatcher members let other
 * code check handle and disposal state, toggle the whole form, and marshal delegates onto the UI
 * thread with Control.Invoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SkiaSharp;

public sealed class ImagePreviewForm3 : BaseForm, IImageProperties, IDescribedSettings, IRefreshable, IUiDispatcher {
    private System.ComponentModel.IContainer components;

    private GroupBox mainGroup;

    private System.Windows.Forms.Label errorLabel;

    private System.Windows.Forms.Label promptLabel;

    private GroupBox opacityGroup;

    private System.Windows.Forms.CheckBox primaryCheckBox;

    private System.Windows.Forms.Label opacityCaptionLabel;

    private System.Windows.Forms.Label opacityValueLabel;

    private System.Windows.Forms.CheckBox autoFitCheckBox;

    private System.Windows.Forms.TrackBar opacityTrackBar;

    private GroupBox scaleGroup;

    private System.Windows.Forms.Label scaleUnitLabel;

    private System.Windows.Forms.Label scaleCaptionLabel;

    private System.Windows.Forms.NumericUpDown scaleNumeric;

    private GroupBox zoomGroup;

    private System.Windows.Forms.PictureBox previewPicture;

    private System.Windows.Forms.Label zoomCaptionLabel;

    private System.Windows.Forms.Label sizeLabel;

    private System.Windows.Forms.Label infoLabel;

    private System.Windows.Forms.TrackBar zoomTrackBar;

    private System.Windows.Forms.ProgressBar progressBar;

    private System.Windows.Forms.Button startButton;

    private ColorStripControl colorStrip;

    private System.Windows.Forms.Label footerLabel;

    public ImagePreviewForm3() {
        // This has to run first, because the localize and prepare helpers walk child controls that
        // exist only after InitializeComponent.
        InitializeComponent();

        ControlHelper.LocalizeControlChildren(this, null);

        ControlHelper.PrepareUserControl(this);
    }

    bool IUiDispatcher.IsHandleCreated() => base.IsHandleCreated;

    void IUiDispatcher.SetAllowUpdate(bool a) {
        // Setting Enabled on the form also disables every child control, not only the inputs.
        base.Enabled = a;
    }

    bool IUiDispatcher.IsDisposed() => base.IsDisposed;

    object IUiDispatcher.Invoke(System.Delegate a) => Invoke(a);

    public SKBitmap PreviewImage {
        set => previewPicture.Image = value.ToBitmap2();
    }

    public bool GetPrimaryChecked() => primaryCheckBox.Checked;

    public int GetZoomValue() => zoomTrackBar.Value;

    public void SetZoomValue(int a) {
        zoomTrackBar.SetTrackBarValue(a);
    }

    public int GetOpacityValue() => opacityTrackBar.Value;

    public void SetOpacityValue(int a) {
        opacityTrackBar.SetTrackBarValue(a);
    }

    public bool GetAutoFitChecked() => autoFitCheckBox.Checked;

    /// <summary>
    /// Only the trackbar and its value label change here; the auto-fit checkbox and the caption
    /// stay as they are.
    /// </summary>
    public void SetOpacityControlsEnabled(bool a) {
        opacityTrackBar.Enabled = a;
        opacityValueLabel.Enabled = a;
    }

    /// <summary>
    /// These Set methods are thin aliases for the write-only properties and the events below.
    /// </summary>
    public void SetInfoText(string text) => PreviewInfo = text;

    public void SetZoomText(string text) => SizeText = text;

    public void SetOpacityText(string text) => SliderValueText = text;

    public void SetErrorText(string text) => ErrorText = text;

    public void SetImage(SKBitmap bitmap) => PreviewImage = bitmap;

    public void AddApplyClickHandler(EventHandler handler) => StartClicked += handler;

    public void AddValueChangedHandler(EventHandler handler) => ParameterChanged += handler;

    public string PreviewInfo {
        set => infoLabel.Text = value;
    }

    public string SliderValueText {
        set => opacityValueLabel.Text = value;
    }

    public string SizeText {
        set => sizeLabel.Text = value;
    }

    /// <summary>
    /// Opacity controls set by SetOpacityControlsEnabled(false) are re-enabled by a later
    /// SetInputsEnabled(true), so the order of calls decides the final state.
    /// </summary>
    public void SetInputsEnabled(bool a) {
        zoomTrackBar.Enabled = a;
        startButton.Enabled = a;
        opacityTrackBar.Enabled = a;
        autoFitCheckBox.Enabled = a;
        primaryCheckBox.Enabled = a;
        scaleNumeric.Enabled = a;
    }

    public void SetErrorVisible(bool a) {
        errorLabel.Visible = a;
    }

    public string ErrorText {
        set => errorLabel.Text = value;
    }

    /// <summary>
    /// The decimal is cast to float, so 0.1 comes back as the nearest float rather than exactly
    /// 0.1.
    /// </summary>
    public float GetScaleValue() => (float) scaleNumeric.Value;

    public void SetScaleValue(float a) {
        scaleNumeric.SetNumericValueFromDouble(a);
    }

    public void SetAutoRotate(bool a) {
        progressBar.Visible = a;
    }

    public void SetLayerCount(int a) {
        // ProgressBar keeps its default 0–100 range, and a Value outside it throws
        // ArgumentOutOfRangeException.
        progressBar.Value = a;
    }

    /// <summary>
    /// One delegate is attached to four control events, so a handler sees the specific control as
    /// sender. The primary checkbox is not among them, so toggling it raises nothing here.
    /// </summary>
    public event EventHandler ParameterChanged {
        add {
            zoomTrackBar.ValueChanged += value;
            opacityTrackBar.ValueChanged += value;
            scaleNumeric.ValueChanged += value;
            autoFitCheckBox.CheckedChanged += value;
        }

        remove {
            zoomTrackBar.ValueChanged -= value;
            opacityTrackBar.ValueChanged -= value;
            scaleNumeric.ValueChanged -= value;
            autoFitCheckBox.CheckedChanged -= value;
        }
    }

    public event EventHandler StartClicked {
        add {
            startButton.Click += value;
        }

        remove {
            startButton.Click -= value;
        }
    }

    public void SetEnabled(bool a) {
        startButton.Enabled = a;
    }

    public string FooterText {
        set => footerLabel.Text = value;
    }

    public void SetSupportsDrag(bool a) {
        footerLabel.Visible = a;
    }

    public string GetTitle() => ButtonText;

    public void SetTitle(string value) => ButtonText = value;

    public void SetDescription(string value) => FooterText = value;

    public string ButtonText {
        set => startButton.Text = value;
        get => startButton.Text;
    }

    public override Button ActionButton => startButton;

    /// <summary>
    /// Contained components are disposed only on the explicit-dispose path, when a is true.
    /// </summary>
    protected override void Dispose(bool a) {
        if (a && components != null) {
            components.Dispose();
        }

        base.Dispose(a);
    }

    /// <summary>
    /// Layout is suspended and BeginInit is called before any property is set, so ranges and layout
    /// take effect once at the end. The scale spinner's decimal bits give an increment of 0.1, a
    /// minimum of 0.05 and a start value of 1.
    /// </summary>
    private void InitializeComponent() {
        mainGroup = new GroupBox();
        footerLabel = new System.Windows.Forms.Label();
        errorLabel = new System.Windows.Forms.Label();
        promptLabel = new System.Windows.Forms.Label();
        opacityGroup = new GroupBox();
        opacityCaptionLabel = new System.Windows.Forms.Label();
        opacityValueLabel = new System.Windows.Forms.Label();
        autoFitCheckBox = new System.Windows.Forms.CheckBox();
        opacityTrackBar = new System.Windows.Forms.TrackBar();
        scaleGroup = new GroupBox();
        scaleUnitLabel = new System.Windows.Forms.Label();
        scaleCaptionLabel = new System.Windows.Forms.Label();
        scaleNumeric = new System.Windows.Forms.NumericUpDown();
        zoomGroup = new GroupBox();
        previewPicture = new System.Windows.Forms.PictureBox();
        zoomCaptionLabel = new System.Windows.Forms.Label();
        sizeLabel = new System.Windows.Forms.Label();
        infoLabel = new System.Windows.Forms.Label();
        zoomTrackBar = new System.Windows.Forms.TrackBar();
        primaryCheckBox = new System.Windows.Forms.CheckBox();
        progressBar = new System.Windows.Forms.ProgressBar();
        startButton = new System.Windows.Forms.Button();
        colorStrip = new ColorStripControl();
        mainGroup.SuspendLayout();
        opacityGroup.SuspendLayout();
        opacityTrackBar.BeginInit();
        scaleGroup.SuspendLayout();
        scaleNumeric.BeginInit();
        zoomGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)previewPicture).BeginInit();
        zoomTrackBar.BeginInit();
        SuspendLayout();

        mainGroup.Controls.Add(footerLabel);
        mainGroup.Controls.Add(primaryCheckBox);
        mainGroup.Controls.Add(errorLabel);
        mainGroup.Controls.Add(promptLabel);
        mainGroup.Controls.Add(opacityGroup);
        mainGroup.Controls.Add(scaleGroup);
        mainGroup.Controls.Add(zoomGroup);
        mainGroup.Controls.Add(progressBar);
        mainGroup.Controls.Add(startButton);
        mainGroup.Controls.Add(colorStrip);
        mainGroup.Dock = DockStyle.Fill;
        mainGroup.Location = new Point(0, 0);
        mainGroup.Margin = new Padding(16);
        mainGroup.Name = "xButtonGroup";
        mainGroup.Size = new Size(435, 550);
        mainGroup.TabIndex = 0;
        mainGroup.TabStop = false;

        footerLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        footerLabel.Location = new Point(17, 427);
        footerLabel.Name = "xTxtError";
        footerLabel.Size = new Size(401, 18);
        footerLabel.TabIndex = 98;
        footerLabel.Text = "xTxtError";
        footerLabel.TextAlign = ContentAlignment.MiddleRight;

        errorLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        errorLabel.BackColor = Color.FromArgb(255, 192, 192);
        errorLabel.BorderStyle = BorderStyle.FixedSingle;
        errorLabel.ForeColor = Color.Maroon;
        errorLabel.Location = new Point(12, 498);
        errorLabel.Name = "xLblError";
        errorLabel.Size = new Size(406, 33);
        errorLabel.TabIndex = 96;
        errorLabel.Text = "xLblError";
        errorLabel.Visible = false;

        promptLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        promptLabel.Location = new Point(17, 25);
        promptLabel.Name = "xLblPromptErr";
        promptLabel.Size = new Size(401, 57);
        promptLabel.TabIndex = 95;
        promptLabel.Text = "xLblPromptErr";

        opacityGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        opacityGroup.Controls.Add(opacityCaptionLabel);
        opacityGroup.Controls.Add(opacityValueLabel);
        opacityGroup.Controls.Add(autoFitCheckBox);
        opacityGroup.Controls.Add(opacityTrackBar);
        opacityGroup.Location = new Point(17, 280);
        opacityGroup.Name = "xGroupBox4";
        opacityGroup.Size = new Size(401, 118);
        opacityGroup.TabIndex = 2;
        opacityGroup.TabStop = false;
        opacityGroup.Text = "xGroupQualityCap";

        opacityCaptionLabel.AutoSize = true;
        opacityCaptionLabel.Location = new Point(11, 51);
        opacityCaptionLabel.Name = "xLblPercentage";
        opacityCaptionLabel.Size = new Size(57, 13);
        opacityCaptionLabel.TabIndex = 7;
        opacityCaptionLabel.Text = "xLblGeneric";

        opacityValueLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        opacityValueLabel.AutoSize = true;
        opacityValueLabel.Location = new Point(347, 67);
        opacityValueLabel.Name = "xLblPercentEntry";
        opacityValueLabel.Size = new Size(33, 13);
        opacityValueLabel.TabIndex = 6;
        opacityValueLabel.Text = "xLblPct";

        autoFitCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        autoFitCheckBox.Checked = true;
        autoFitCheckBox.CheckState = CheckState.Checked;
        autoFitCheckBox.Location = new Point(14, 26);
        autoFitCheckBox.Name = "xChkQualityCap";
        autoFitCheckBox.Size = new Size(366, 22);
        autoFitCheckBox.TabIndex = 2;
        autoFitCheckBox.Text = "xChkQualityCap";
        autoFitCheckBox.UseVisualStyleBackColor = true;

        opacityTrackBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        opacityTrackBar.Location = new Point(6, 67);
        opacityTrackBar.Maximum = 100;
        opacityTrackBar.Name = "xTrkQualityCap";
        opacityTrackBar.Size = new Size(331, 45);
        opacityTrackBar.TabIndex = 0;
        opacityTrackBar.TickFrequency = 10;

        scaleGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        scaleGroup.Controls.Add(scaleUnitLabel);
        scaleGroup.Controls.Add(scaleCaptionLabel);
        scaleGroup.Controls.Add(scaleNumeric);
        scaleGroup.Location = new Point(17, 87);
        scaleGroup.Name = "xGrpResolution";
        scaleGroup.Size = new Size(401, 56);
        scaleGroup.TabIndex = 0;
        scaleGroup.TabStop = false;
        scaleGroup.Text = "xResolution";

        scaleUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        scaleUnitLabel.AutoSize = true;
        scaleUnitLabel.Location = new Point(352, 25);
        scaleUnitLabel.Name = "xLblMm";
        scaleUnitLabel.Size = new Size(23, 13);
        scaleUnitLabel.TabIndex = 4;
        scaleUnitLabel.Text = "xLblMm";

        scaleCaptionLabel.Location = new Point(14, 25);
        scaleCaptionLabel.Name = "xLblSpec";
        scaleCaptionLabel.Size = new Size(199, 13);
        scaleCaptionLabel.TabIndex = 3;
        scaleCaptionLabel.Text = "xLblResSpecification";

        scaleNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        scaleNumeric.DecimalPlaces = 1;
        scaleNumeric.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        scaleNumeric.Location = new Point(254, 23);
        scaleNumeric.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
        scaleNumeric.Minimum = new decimal(new int[] { 5, 0, 0, 131072 });
        scaleNumeric.Name = "xNumResolution";
        scaleNumeric.Size = new Size(83, 20);
        scaleNumeric.TabIndex = 0;
        scaleNumeric.TextAlign = HorizontalAlignment.Right;
        scaleNumeric.Value = new decimal(new int[] { 1, 0, 0, 0 });

        zoomGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        zoomGroup.Controls.Add(previewPicture);
        zoomGroup.Controls.Add(zoomCaptionLabel);
        zoomGroup.Controls.Add(sizeLabel);
        zoomGroup.Controls.Add(infoLabel);
        zoomGroup.Controls.Add(zoomTrackBar);
        zoomGroup.Location = new Point(17, 149);
        zoomGroup.Name = "xGroupScale";
        zoomGroup.Size = new Size(401, 125);
        zoomGroup.TabIndex = 1;
        zoomGroup.TabStop = false;
        zoomGroup.Text = "xGroupScale";

        previewPicture.Location = new Point(16, 53);
        previewPicture.Name = "xPicScaleError";
        previewPicture.Size = new Size(16, 16);
        previewPicture.TabIndex = 9;
        previewPicture.TabStop = false;

        zoomCaptionLabel.AutoSize = true;
        zoomCaptionLabel.Font = new Font("Arial Narrow", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        zoomCaptionLabel.ForeColor = Color.Black;
        zoomCaptionLabel.Location = new Point(38, 55);
        zoomCaptionLabel.Name = "xLblScaleError";
        zoomCaptionLabel.Size = new Size(90, 13);
        zoomCaptionLabel.TabIndex = 8;
        zoomCaptionLabel.Text = "xLblScaleError";

        sizeLabel.AutoSize = true;
        sizeLabel.Location = new Point(8, 102);
        sizeLabel.Name = "xslFirstSliceMag";
        sizeLabel.Size = new Size(112, 13);
        sizeLabel.TabIndex = 6;
        sizeLabel.Text = "xslFirstSliceMag";

        infoLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        infoLabel.AutoSize = true;
        infoLabel.Location = new Point(347, 25);
        infoLabel.Name = "xLblPercentage";
        infoLabel.Size = new Size(33, 13);
        infoLabel.TabIndex = 5;
        infoLabel.Text = "xLblPct";

        zoomTrackBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        zoomTrackBar.Location = new Point(6, 20);
        zoomTrackBar.Maximum = 400;
        zoomTrackBar.Minimum = 100;
        zoomTrackBar.Name = "xtrkScaleCap";
        zoomTrackBar.Size = new Size(331, 45);
        zoomTrackBar.TabIndex = 1;
        zoomTrackBar.TickFrequency = 10;
        zoomTrackBar.Value = 100;

        primaryCheckBox.AutoSize = true;
        primaryCheckBox.Location = new Point(17, 404);
        primaryCheckBox.Name = "xChkReduceMoire";
        primaryCheckBox.Size = new Size(186, 17);
        primaryCheckBox.TabIndex = 4;
        primaryCheckBox.Text = "xChkReduceMoire";
        primaryCheckBox.UseVisualStyleBackColor = true;

        progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        progressBar.Location = new Point(204, 448);
        progressBar.Name = "xBarPrepCtb";
        progressBar.Size = new Size(214, 23);
        progressBar.TabIndex = 91;
        progressBar.Visible = false;

        startButton.Location = new Point(17, 448);
        startButton.Name = "xBtnPrepCtb";
        startButton.Size = new Size(180, 23);
        startButton.TabIndex = 5;
        startButton.Text = "xBtnPrepCtb";
        startButton.UseVisualStyleBackColor = true;

        colorStrip.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        colorStrip.SetLineColor(Color.LightGray);
        colorStrip.Location = new Point(17, 477);
        colorStrip.Name = "xTxtPrepCtb";
        colorStrip.Size = new Size(401, 23);
        colorStrip.TabIndex = 88;
        colorStrip.Text = "xTxtPrepCtb";

        AutoScaleMode = AutoScaleMode.None;
        Controls.Add(mainGroup);
        Name = "xFormPrepCtb";
        Size = new Size(435, 550);

        mainGroup.ResumeLayout(false);
        mainGroup.PerformLayout();
        opacityGroup.ResumeLayout(false);
        opacityGroup.PerformLayout();
        opacityTrackBar.EndInit();
        scaleGroup.ResumeLayout(false);
        scaleGroup.PerformLayout();
        scaleNumeric.EndInit();
        zoomGroup.ResumeLayout(false);
        zoomGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)previewPicture).EndInit();
        zoomTrackBar.EndInit();
        ResumeLayout(false);
    }
}
