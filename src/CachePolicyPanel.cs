/*
 * Presents numeric inputs, two radio buttons, a checkbox and an apply button as a panel whose
 * typed getters and setters read and write those controls directly, with no backing fields.
 * Callers subscribe through three events that forward to the controls' own change and click
 * events, either directly or through the Add/Remove helper pairs. The IUiDispatcher members
 * forward to the underlying Control so callers can marshal work onto the UI thread.
 */
using System;
using System.Windows.Forms;

public sealed class CachePolicyPanel : BaseForm, PatternModel, IRefreshable, IUiDispatcher
{
    /// <summary>
    /// Owns toolTip1, so the tooltip is released in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox grpVatSeparation_1;
    private ColorStripControl colorStrip;
    private System.Windows.Forms.Button btnApply;
    private System.Windows.Forms.GroupBox grpVatSeparation_2;
    private System.Windows.Forms.NumericUpDown numVatSeparation;
    private System.Windows.Forms.NumericUpDown numLayers;
    private System.Windows.Forms.NumericUpDown numLayerThickSec;
    private System.Windows.Forms.Label lblVatSeparation;
    private System.Windows.Forms.NumericUpDown numFirstExposure;
    private System.Windows.Forms.Label lblLayers;
    private System.Windows.Forms.NumericUpDown numFirstLayers;
    private System.Windows.Forms.Label lblFirstLayers;
    private System.Windows.Forms.NumericUpDown numLayerExposureSec;
    private System.Windows.Forms.Label lblFirstExposure;
    private System.Windows.Forms.Label lblLayerExposure;
    private System.Windows.Forms.Label lblLayerThickness;
    private System.Windows.Forms.Label lblLayerThickSec;
    private System.Windows.Forms.Label lblUnitVatSeparation;
    private System.Windows.Forms.RadioButton rbSameExposure;
    private System.Windows.Forms.RadioButton rbPerLayerTime;
    private System.Windows.Forms.NumericUpDown numRepeatCount;
    private System.Windows.Forms.Label lblRepeatCountHeader;
    private System.Windows.Forms.CheckBox chkShowSettings;
    private System.Windows.Forms.ToolTip toolTip1;

    /// <summary>Creates the control and initializes all sub-controls.</summary>
    public CachePolicyPanel()
    {
        // Must run first: it creates every child control and toolTip1, which the helper calls
        // below would otherwise receive as null.
        InitializeComponent();
        // Localize the child controls and their tooltips.
        ControlHelper.LocalizeControlChildren(this, toolTip1);
        ControlHelper.PrepareUserControl(this);
    }

    public override Button ActionButton => this.btnApply;

    public void SetIsPreview(bool value)
    {
        // Disabling the inner group box disables its six numeric boxes and labels at once; the
        // radio buttons, checkbox and apply button stay usable.
        this.grpVatSeparation_2.Enabled = value;
    }

    public bool GetIsValid()
    {
        return this.chkShowSettings.Checked;
    }

    public bool GetIsAdaptive()
    {
        // Only rbPerLayerTime is read; rbSameExposure shares its parent group box, so the two stay
        // mutually exclusive when the user clicks either.
        return this.rbPerLayerTime.Checked;
    }

    public void SetIsAdaptive(bool value)
    {
        this.rbPerLayerTime.Checked = value;
    }

    public int GetShellCount()
    {
        // The cast truncates toward zero; this box shows no decimal places.
        return (int)this.numLayers.Value;
    }

    public void SetShellCount(int value)
    {
        ControlHelper.SetNumericValue(this.numLayers, (decimal)value);
    }

    public int GetInfillPercent()
    {
        return (int)this.numLayerExposureSec.Value;
    }

    public void SetInfillPercent(int value)
    {
        ControlHelper.SetNumericValue(this.numLayerExposureSec, (decimal)value);
    }

    public int GetTopLayers()
    {
        return (int)this.numFirstLayers.Value;
    }

    public void SetTopLayers(int value)
    {
        ControlHelper.SetNumericValue(this.numFirstLayers, (decimal)value);
    }

    public int GetLayerHeight()
    {
        return (int)this.numRepeatCount.Value;
    }

    public void SetLayerHeight(int value)
    {
        ControlHelper.SetNumericValue(this.numRepeatCount, (decimal)value);
    }

    public float GetSpeed()
    {
        // Decimal to float conversion, so a one-decimal value such as 0.1 comes back as the
        // nearest float.
        return (float)this.numFirstExposure.Value;
    }

    public void SetSpeed(float value)
    {
        ControlHelper.SetNumericValueFromFloat(this.numFirstExposure, value);
    }

    public float GetTemperature()
    {
        return (float)this.numLayerThickSec.Value;
    }

    public void SetTemperature(float value)
    {
        ControlHelper.SetNumericValueFromFloat(this.numLayerThickSec, value);
    }

    public float GetRetractionDistance()
    {
        return (float)this.numVatSeparation.Value;
    }

    public void SetRetractionDistance(float value)
    {
        ControlHelper.SetNumericValueFromFloat(this.numVatSeparation, value);
    }

    public event EventHandler ActionClicked
    {
        add => this.btnApply.Click += value;
        remove => this.btnApply.Click -= value;
    }

    public event EventHandler SettingsChanged
    {
        // One subscription attaches the same handler to seven control events, so it runs once per
        // changed input; numRepeatCount is reported by SizeInputChanged instead. Remove must
        // detach from exactly the same set.
        add { this.numLayers.ValueChanged += value; this.numLayerExposureSec.ValueChanged += value; this.numFirstLayers.ValueChanged += value; this.numFirstExposure.ValueChanged += value; this.numLayerThickSec.ValueChanged += value; this.numVatSeparation.ValueChanged += value; this.rbPerLayerTime.CheckedChanged += value; }
        remove { this.numLayers.ValueChanged -= value; this.numLayerExposureSec.ValueChanged -= value; this.numFirstLayers.ValueChanged -= value; this.numFirstExposure.ValueChanged -= value; this.numLayerThickSec.ValueChanged -= value; this.numVatSeparation.ValueChanged -= value; this.rbPerLayerTime.CheckedChanged -= value; }
    }

    public event EventHandler SizeInputChanged
    {
        add => this.numRepeatCount.ValueChanged += value;
        remove => this.numRepeatCount.ValueChanged -= value;
    }

    public void AddLayerHeightHandler(EventHandler value) => SizeInputChanged += value;
    public void RemoveLayerHeightHandler(EventHandler value) => SizeInputChanged -= value;
    /// <summary>
    /// AddInfillHandler attaches to the apply button's Click through ActionClicked.
    /// </summary>
    public void AddInfillHandler(EventHandler value) => ActionClicked += value;
    public void RemoveInfillHandler(EventHandler value) => ActionClicked -= value;
    public void AddSpeedHandler(EventHandler value) => SettingsChanged += value;
    public void RemoveSpeedHandler(EventHandler value) => SettingsChanged -= value;
    protected override void Dispose(bool disposing)
    {
        // Child controls are disposed by the base through the Controls collection.
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    object IUiDispatcher.Invoke(Delegate method)
    {
        // Control.Invoke runs the delegate synchronously on the UI thread and throws if no handle
        // exists yet.
        return base.Invoke(method);
    }

    bool IUiDispatcher.IsDisposed()
    {
        return base.IsDisposed;
    }

    bool IUiDispatcher.IsHandleCreated()
    {
        return base.IsHandleCreated;
    }

    void IUiDispatcher.SetAllowUpdate(bool allow)
    {
        // Disabling the panel disables every child control, blocking all user input until
        // re-enabled.
        base.Enabled = allow;
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Each NumericUpDown sits in BeginInit while its properties are set, so Minimum, Maximum and
    /// Value are checked together at EndInit. In the decimal arrays, {1,0,0,65536} is 1 with scale
    /// 1, i.e. 0.1, and {100,0,0,-2147483648} has the sign bit set, i.e. -100. Boxes without an
    /// explicit Maximum keep the default of 100; numRepeatCount allows 1 to 1000.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();

        grpVatSeparation_1 = new System.Windows.Forms.GroupBox();
        chkShowSettings = new System.Windows.Forms.CheckBox();
        grpVatSeparation_2 = new System.Windows.Forms.GroupBox();

        numVatSeparation = new System.Windows.Forms.NumericUpDown();
        numLayers = new System.Windows.Forms.NumericUpDown();
        numLayerThickSec = new System.Windows.Forms.NumericUpDown();
        lblVatSeparation = new System.Windows.Forms.Label();
        numFirstExposure = new System.Windows.Forms.NumericUpDown();
        lblLayers = new System.Windows.Forms.Label();
        numFirstLayers = new System.Windows.Forms.NumericUpDown();
        lblFirstLayers = new System.Windows.Forms.Label();
        numLayerExposureSec = new System.Windows.Forms.NumericUpDown();
        lblFirstExposure = new System.Windows.Forms.Label();
        lblLayerExposure = new System.Windows.Forms.Label();
        lblLayerThickness = new System.Windows.Forms.Label();
        lblLayerThickSec = new System.Windows.Forms.Label();
        lblUnitVatSeparation = new System.Windows.Forms.Label();

        rbSameExposure = new System.Windows.Forms.RadioButton();
        rbPerLayerTime = new System.Windows.Forms.RadioButton();
        numRepeatCount = new System.Windows.Forms.NumericUpDown();
        lblRepeatCountHeader = new System.Windows.Forms.Label();
        btnApply = new System.Windows.Forms.Button();
        colorStrip = new ColorStripControl();
        toolTip1 = new System.Windows.Forms.ToolTip(this.components);

        grpVatSeparation_1.SuspendLayout();
        grpVatSeparation_2.SuspendLayout();

        ((System.ComponentModel.ISupportInitialize)(this.numVatSeparation)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numLayers)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numLayerThickSec)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numFirstExposure)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numFirstLayers)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numLayerExposureSec)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numRepeatCount)).BeginInit();
        this.SuspendLayout();

        //
        // grpVatSeparation_1
        //
        grpVatSeparation_1.Controls.Add(this.chkShowSettings);
        grpVatSeparation_1.Controls.Add(this.grpVatSeparation_2);
        grpVatSeparation_1.Controls.Add(this.rbSameExposure);
        grpVatSeparation_1.Controls.Add(this.rbPerLayerTime);
        grpVatSeparation_1.Controls.Add(this.numRepeatCount);
        grpVatSeparation_1.Controls.Add(this.lblRepeatCountHeader);
        grpVatSeparation_1.Controls.Add(this.btnApply);
        grpVatSeparation_1.Controls.Add(this.colorStrip);
        grpVatSeparation_1.Dock = System.Windows.Forms.DockStyle.Fill;
        grpVatSeparation_1.Location = new System.Drawing.Point(0, 0);
        grpVatSeparation_1.Margin = new System.Windows.Forms.Padding(16);
        grpVatSeparation_1.Name = StringTable.GetString(-1394777559);
        grpVatSeparation_1.Size = new System.Drawing.Size(435, 550);
        grpVatSeparation_1.TabIndex = 0;
        grpVatSeparation_1.TabStop = false;
        // 
        // chkShowSettings
        // 
        chkShowSettings.AutoSize = true;
        chkShowSettings.Location = new System.Drawing.Point(17, 277);
        chkShowSettings.Name = StringTable.GetString(-1394774436);
        chkShowSettings.Size = new System.Drawing.Size(82, 17);
        chkShowSettings.TabIndex = 94;
        chkShowSettings.Text = StringTable.GetString(-1394862395);
        toolTip1.SetToolTip(chkShowSettings, StringTable.GetString(-1394862460));
        chkShowSettings.UseVisualStyleBackColor = true;
        // 
        // grpVatSeparation_2
        // 
        grpVatSeparation_2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        grpVatSeparation_2.Controls.Add(this.numVatSeparation);
        grpVatSeparation_2.Controls.Add(this.numLayers);
        grpVatSeparation_2.Controls.Add(this.numLayerThickSec);
        grpVatSeparation_2.Controls.Add(this.lblVatSeparation);
        grpVatSeparation_2.Controls.Add(this.numFirstExposure);
        grpVatSeparation_2.Controls.Add(this.lblLayers);
        grpVatSeparation_2.Controls.Add(this.numFirstLayers);
        grpVatSeparation_2.Controls.Add(this.lblFirstLayers);
        grpVatSeparation_2.Controls.Add(this.numLayerExposureSec);
        grpVatSeparation_2.Controls.Add(this.lblFirstExposure);
        grpVatSeparation_2.Controls.Add(this.lblLayerExposure);
        grpVatSeparation_2.Controls.Add(this.lblLayerThickness);
        grpVatSeparation_2.Controls.Add(this.lblLayerThickSec);
        grpVatSeparation_2.Controls.Add(this.lblUnitVatSeparation);
        grpVatSeparation_2.Location = new System.Drawing.Point(17, 109);
        grpVatSeparation_2.Name = StringTable.GetString(-1394777777);
        grpVatSeparation_2.Size = new System.Drawing.Size(401, 158);
        grpVatSeparation_2.TabIndex = 3;
        grpVatSeparation_2.TabStop = false;
        grpVatSeparation_2.Text = StringTable.GetString(-1394863061);
        // 
        // numVatSeparation
        // 
        numVatSeparation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        numVatSeparation.DecimalPlaces = 1;
        numVatSeparation.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        numVatSeparation.Location = new System.Drawing.Point(265, 112);
        numVatSeparation.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
        numVatSeparation.Name = StringTable.GetString(-1394774480);
        numVatSeparation.Size = new System.Drawing.Size(84, 20);
        numVatSeparation.TabIndex = 5;
        numVatSeparation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        numVatSeparation.Value = new decimal(new int[] { 3, 0, 0, 0 });
        // 
        // numLayers
        // 
        numLayers.Location = new System.Drawing.Point(40, 60);
        numLayers.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numLayers.Name = StringTable.GetString(-1394774488);
        numLayers.Size = new System.Drawing.Size(84, 20);
        numLayers.TabIndex = 0;
        numLayers.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        numLayers.Value = new decimal(new int[] { 2, 0, 0, 0 });
        // 
        // numLayerThickSec
        // 
        numLayerThickSec.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        numLayerThickSec.DecimalPlaces = 1;
        numLayerThickSec.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        numLayerThickSec.Location = new System.Drawing.Point(265, 86);
        numLayerThickSec.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
        numLayerThickSec.Name = StringTable.GetString(-1394774515);
        numLayerThickSec.Size = new System.Drawing.Size(84, 20);
        numLayerThickSec.TabIndex = 4;
        numLayerThickSec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        numLayerThickSec.Value = new decimal(new int[] { 3, 0, 0, 0 });
        // 
        // lblVatSeparation
        // 
        lblVatSeparation.AutoSize = true;
        lblVatSeparation.Location = new System.Drawing.Point(20, 63);
        lblVatSeparation.Name = StringTable.GetString(-1394776787);
        lblVatSeparation.Size = new System.Drawing.Size(14, 13);
        lblVatSeparation.TabIndex = 0;
        lblVatSeparation.Text = StringTable.GetString(-1394791386);
        // 
        // numFirstExposure
        // 
        numFirstExposure.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        numFirstExposure.DecimalPlaces = 1;
        numFirstExposure.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        numFirstExposure.Location = new System.Drawing.Point(265, 60);
        numFirstExposure.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
        numFirstExposure.Name = StringTable.GetString(-1394774043);
        numFirstExposure.Size = new System.Drawing.Size(84, 20);
        numFirstExposure.TabIndex = 3;
        numFirstExposure.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        numFirstExposure.Value = new decimal(new int[] { 3, 0, 0, 0 });
        // 
        // lblLayers
        // 
        lblLayers.AutoSize = true;
        lblLayers.Location = new System.Drawing.Point(37, 38);
        lblLayers.Name = StringTable.GetString(-1394776774);
        lblLayers.Size = new System.Drawing.Size(87, 13);
        lblLayers.TabIndex = 2;
        lblLayers.Text = StringTable.GetString(-1394866634);
        // 
        // numFirstLayers
        // 
        numFirstLayers.Location = new System.Drawing.Point(40, 112);
        numFirstLayers.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numFirstLayers.Name = StringTable.GetString(-1394774051);
        numFirstLayers.Size = new System.Drawing.Size(84, 20);
        numFirstLayers.TabIndex = 2;
        numFirstLayers.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        numFirstLayers.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // lblFirstLayers
        // 
        lblFirstLayers.AutoSize = true;
        lblFirstLayers.Location = new System.Drawing.Point(20, 89);
        lblFirstLayers.Name = StringTable.GetString(-1394777125);
        lblFirstLayers.Size = new System.Drawing.Size(14, 13);
        lblFirstLayers.TabIndex = 5;
        lblFirstLayers.Text = StringTable.GetString(-1394791378);
        // 
        // numLayerExposureSec
        // 
        numLayerExposureSec.Location = new System.Drawing.Point(40, 86);
        numLayerExposureSec.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numLayerExposureSec.Name = StringTable.GetString(-1394774094);
        numLayerExposureSec.Size = new System.Drawing.Size(84, 20);
        numLayerExposureSec.TabIndex = 1;
        numLayerExposureSec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        numLayerExposureSec.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // lblFirstExposure
        // 
        lblFirstExposure.AutoSize = true;
        lblFirstExposure.Location = new System.Drawing.Point(20, 115);
        lblFirstExposure.Name = StringTable.GetString(-1394777112);
        lblFirstExposure.Size = new System.Drawing.Size(14, 13);
        lblFirstExposure.TabIndex = 6;
        lblFirstExposure.Text = StringTable.GetString(-1394797898);
        // 
        // lblLayerExposure
        // 
        lblLayerExposure.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        lblLayerExposure.AutoSize = true;
        lblLayerExposure.Location = new System.Drawing.Point(303, 38);
        lblLayerExposure.Name = StringTable.GetString(-1394777100);
        lblLayerExposure.Size = new System.Drawing.Size(46, 13);
        lblLayerExposure.TabIndex = 7;
        lblLayerExposure.Text = StringTable.GetString(-1394843551);
        // 
        // lblLayerThickness
        // 
        lblLayerThickness.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        lblLayerThickness.AutoSize = true;
        lblLayerThickness.Location = new System.Drawing.Point(355, 115);
        lblLayerThickness.Name = StringTable.GetString(-1394774121);
        lblLayerThickness.Size = new System.Drawing.Size(23, 13);
        lblLayerThickness.TabIndex = 13;
        lblLayerThickness.Text = StringTable.GetString(-1394823200);
        // 
        // lblLayerThickSec
        // 
        lblLayerThickSec.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        lblLayerThickSec.AutoSize = true;
        lblLayerThickSec.Location = new System.Drawing.Point(355, 63);
        lblLayerThickSec.Name = StringTable.GetString(-1394777889);
        lblLayerThickSec.Size = new System.Drawing.Size(23, 13);
        lblLayerThickSec.TabIndex = 11;
        lblLayerThickSec.Text = StringTable.GetString(-1394823200);
        // 
        // lblUnitVatSeparation
        // 
        lblUnitVatSeparation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        lblUnitVatSeparation.AutoSize = true;
        lblUnitVatSeparation.Location = new System.Drawing.Point(355, 89);
        lblUnitVatSeparation.Name = StringTable.GetString(-1394774118);
        lblUnitVatSeparation.Size = new System.Drawing.Size(23, 13);
        lblUnitVatSeparation.TabIndex = 12;
        lblUnitVatSeparation.Text = StringTable.GetString(-1394823200);
        // 
        // rbSameExposure
        // 
        rbSameExposure.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        rbSameExposure.Location = new System.Drawing.Point(195, 75);
        rbSameExposure.Name = StringTable.GetString(-1394774131);
        rbSameExposure.Size = new System.Drawing.Size(138, 17);
        rbSameExposure.TabIndex = 2;
        rbSameExposure.Text = StringTable.GetString(-1394863061);
        rbSameExposure.UseVisualStyleBackColor = true;
        // 
        // rbPerLayerTime
        // 
        rbPerLayerTime.Checked = true;
        rbPerLayerTime.Location = new System.Drawing.Point(17, 75);
        rbPerLayerTime.Name = StringTable.GetString(-1394774164);
        rbPerLayerTime.Size = new System.Drawing.Size(124, 17);
        rbPerLayerTime.TabIndex = 1;
        rbPerLayerTime.TabStop = true;
        rbPerLayerTime.Text = StringTable.GetString(-1394813657);
        rbPerLayerTime.UseVisualStyleBackColor = true;
        // 
        // numRepeatCount
        // 
        numRepeatCount.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        numRepeatCount.Location = new System.Drawing.Point(282, 37);
        numRepeatCount.Maximum = new decimal(new int[] {1000,0,0,0});
        numRepeatCount.Minimum = new decimal(new int[] {1,0,0,0});
        numRepeatCount.Name = StringTable.GetString(-1394774195);
        numRepeatCount.Size = new System.Drawing.Size(84, 20);
        numRepeatCount.TabIndex = 0;
        numRepeatCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        numRepeatCount.Value = new decimal(new int[] {2,0,0,0});
        // 
        // lblRepeatCountHeader
        // 
        lblRepeatCountHeader.AutoSize = true;
        lblRepeatCountHeader.Location = new System.Drawing.Point(14, 39);
        lblRepeatCountHeader.Name = StringTable.GetString(-1394777284);
        lblRepeatCountHeader.Size = new System.Drawing.Size(63, 13);
        lblRepeatCountHeader.TabIndex = 93;
        lblRepeatCountHeader.Text = StringTable.GetString(-1394847611);
        // 
        // btnApply
        // 
        btnApply.Location = new System.Drawing.Point(17, 335);
        btnApply.Name = StringTable.GetString(-1394774226);
        btnApply.Size = new System.Drawing.Size(174, 23);
        btnApply.TabIndex = 4;
        btnApply.Text = StringTable.GetString(-1394834234);
        btnApply.UseVisualStyleBackColor = true;
        // 
        // colorStrip
        // 
        colorStrip.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        colorStrip.SetLineColor(System.Drawing.Color.LightGray);
        colorStrip.Location = new System.Drawing.Point(17, 300);
        colorStrip.Name = StringTable.GetString(-1394774243);
        colorStrip.Size = new System.Drawing.Size(401, 23);
        colorStrip.TabIndex = 88;
        colorStrip.Text = StringTable.GetString(-1394774243);
        // 
        // CachePolicyPanel
        // 
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        Controls.Add(grpVatSeparation_1);
        Name = StringTable.GetString(-1394774794);
        Size = new System.Drawing.Size(435, 550);
        grpVatSeparation_1.ResumeLayout(false);
        grpVatSeparation_1.PerformLayout();
        grpVatSeparation_2.ResumeLayout(false);
        grpVatSeparation_2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numVatSeparation)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numLayers)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numLayerThickSec)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numFirstExposure)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numFirstLayers)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numLayerExposureSec)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numRepeatCount)).EndInit();
        this.ResumeLayout(false);
    }

    #endregion
}
