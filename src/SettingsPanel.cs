/*
 * A Windows Forms panel holding seven numeric boxes and an apply button, with no logic of its own
 * beyond passing values and events through. Typed getters and setters, some public and some only
 * reachable through IExposureTimes, read each box's decimal value or write it via ControlHelper.
 * SettingsChanged attaches one handler to every box's ValueChanged, and ApplyClicked attaches to
 * the button's Click. The IUiDispatcher members forward to the base control, letting callers
 * marshal work onto the UI thread and switch the panel on or off.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

public sealed class SettingsPanel : BaseForm, IExposureTimes, IRefreshable, IUiDispatcher
{
    private IContainer components;

    private GroupBox GroupBox2;

    private ColorStripControl lbl_2D_PrintSpeed;

    private Button btn_ApplyFormSettings;

    private Label Label17;

    private Label Label18;

    private Label Label23;

    private Label Label24;

    private Label Label22;

    private Label Label21;

    private NumericUpDown numThickness;

    private Label Label27;

    private NumericUpDown numArrrow;

    private Label Label16;

    private Label Label15;

    private NumericUpDown numDistance;

    private Label Label10;

    private NumericUpDown numLift;

    private Label Label9;

    private NumericUpDown numEvSpeed;

    private Label Label12;

    private NumericUpDown numPeelSpeed;

    private Label Label11;

    private Label lblNoOfLayers;

    private NumericUpDown numIntensity;

    public SettingsPanel()
    {
        // This runs first so the child controls exist before ControlHelper walks and localizes
        // them.
        InitializeComponent();
        ControlHelper.LocalizeControlChildren(this, null);
        ControlHelper.PrepareUserControl(this);
    }

    /// <summary>
    /// Each getter reads a specific box, going by the field used and not by the accessor's name,
    /// and converts its decimal value to float.
    /// </summary>
    public float GetOffset() => (float)numThickness.Value;

    public void SetOffset(float value) => ControlHelper.SetNumericValueFromDouble(numThickness, value);

    public float GetScaleX() => (float)numEvSpeed.Value;

    public void SetScaleX(float value) => ControlHelper.SetNumericValueFromDouble(numEvSpeed, value);

    /// <summary>
    /// The int cast drops any fraction, but numPeelSpeed and numLift leave DecimalPlaces at its
    /// default of 0, so their values are whole numbers.
    /// </summary>
    public int GetSteps() => (int)numPeelSpeed.Value;

    public void SetSteps(int value) => ControlHelper.SetNumericValue(numPeelSpeed, (decimal)value);

    public int GetDelay() => (int)numLift.Value;

    public void SetDelay(int value) => ControlHelper.SetNumericValue(numLift, (decimal)value);

    /// <summary>
    /// numDistance is hidden but still read and written here, and its changes still raise
    /// SettingsChanged.
    /// </summary>
    public float GetOpacity() => (float)numDistance.Value;

    public void SetOpacity(float value) => ControlHelper.SetNumericValueFromDouble(numDistance, value);

    public float GetRotation() => (float)numArrrow.Value;

    public void SetRotation(float value) => ControlHelper.SetNumericValueFromDouble(numArrrow, value);

    float IExposureTimes.GetSpacing() => (float)numIntensity.Value;

    void IExposureTimes.SetSpacing(float value) => ControlHelper.SetNumericValueFromDouble(numIntensity, value);

    void IExposureTimes.AddChanged(EventHandler handler) => SettingsChanged += handler;

    void IExposureTimes.RemoveChanged(EventHandler handler) => SettingsChanged -= handler;

    /// <summary>
    /// Reset subscribers are attached to the button's Click, so they run when the apply button is
    /// pressed.
    /// </summary>
    void IExposureTimes.AddReset(EventHandler handler) => ApplyClicked += handler;

    void IExposureTimes.RemoveReset(EventHandler handler) => ApplyClicked -= handler;

    public override Button ActionButton
    {
        get
        {
            return this.btn_ApplyFormSettings;
        }
    }

    public event EventHandler ApplyClicked
    {
        add
        {
            this.btn_ApplyFormSettings.Click += value;
        }
        remove
        {
            this.btn_ApplyFormSettings.Click -= value;
        }
    }


    /// <summary>
    /// One handler added here is attached to all seven boxes, so it runs once per box change, with
    /// that NumericUpDown as the sender. The add and remove lists must name the same boxes, or a
    /// removed handler stays attached.
    /// </summary>
    public event EventHandler SettingsChanged
    {
        add
        {
            this.numThickness.ValueChanged += value;
            this.numPeelSpeed.ValueChanged += value;
            this.numLift.ValueChanged += value;
            this.numIntensity.ValueChanged += value;
            this.numEvSpeed.ValueChanged += value;
            this.numDistance.ValueChanged += value;
            this.numArrrow.ValueChanged += value;
        }
        remove
        {
            this.numThickness.ValueChanged -= value;
            this.numPeelSpeed.ValueChanged -= value;
            this.numLift.ValueChanged -= value;
            this.numIntensity.ValueChanged -= value;
            this.numEvSpeed.ValueChanged -= value;
            this.numDistance.ValueChanged -= value;
            this.numArrrow.ValueChanged -= value;
        }
    }


    protected override void Dispose(bool disposing)
    {
        // InitializeComponent never assigns components, so it stays null and this check skips it.
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.GroupBox2 = new System.Windows.Forms.GroupBox();
        this.Label17 = new System.Windows.Forms.Label();
        this.Label18 = new System.Windows.Forms.Label();
        this.Label23 = new System.Windows.Forms.Label();
        this.Label24 = new System.Windows.Forms.Label();
        this.Label22 = new System.Windows.Forms.Label();
        this.Label21 = new System.Windows.Forms.Label();
        this.numThickness = new System.Windows.Forms.NumericUpDown();
        this.Label27 = new System.Windows.Forms.Label();
        this.numArrrow = new System.Windows.Forms.NumericUpDown();
        this.Label16 = new System.Windows.Forms.Label();
        this.Label15 = new System.Windows.Forms.Label();
        this.numDistance = new System.Windows.Forms.NumericUpDown();
        this.Label10 = new System.Windows.Forms.Label();
        this.numLift = new System.Windows.Forms.NumericUpDown();
        this.Label9 = new System.Windows.Forms.Label();
        this.numEvSpeed = new System.Windows.Forms.NumericUpDown();
        this.Label12 = new System.Windows.Forms.Label();
        this.numPeelSpeed = new System.Windows.Forms.NumericUpDown();
        this.Label11 = new System.Windows.Forms.Label();
        this.lblNoOfLayers = new System.Windows.Forms.Label();
        this.numIntensity = new System.Windows.Forms.NumericUpDown();
        this.btn_ApplyFormSettings = new System.Windows.Forms.Button();
        this.lbl_2D_PrintSpeed = new ColorStripControl();
        this.GroupBox2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.numThickness).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.numArrrow).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.numDistance).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.numLift).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.numEvSpeed).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.numPeelSpeed).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.numIntensity).BeginInit();
        this.SuspendLayout();
        this.GroupBox2.Controls.Add(this.Label17);
        this.GroupBox2.Controls.Add(this.Label18);
        this.GroupBox2.Controls.Add(this.Label23);
        this.GroupBox2.Controls.Add(this.Label24);
        this.GroupBox2.Controls.Add(this.Label22);
        this.GroupBox2.Controls.Add(this.Label21);
        this.GroupBox2.Controls.Add(this.numThickness);
        this.GroupBox2.Controls.Add(this.Label27);
        this.GroupBox2.Controls.Add(this.numArrrow);
        this.GroupBox2.Controls.Add(this.Label16);
        this.GroupBox2.Controls.Add(this.Label15);
        this.GroupBox2.Controls.Add(this.numDistance);
        this.GroupBox2.Controls.Add(this.Label10);
        this.GroupBox2.Controls.Add(this.numLift);
        this.GroupBox2.Controls.Add(this.Label9);
        this.GroupBox2.Controls.Add(this.numEvSpeed);
        this.GroupBox2.Controls.Add(this.Label12);
        this.GroupBox2.Controls.Add(this.numPeelSpeed);
        this.GroupBox2.Controls.Add(this.Label11);
        this.GroupBox2.Controls.Add(this.lblNoOfLayers);
        this.GroupBox2.Controls.Add(this.numIntensity);
        this.GroupBox2.Controls.Add(this.btn_ApplyFormSettings);
        this.GroupBox2.Controls.Add(this.lbl_2D_PrintSpeed);
        this.GroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.GroupBox2.Location = new System.Drawing.Point(0, 0);
        this.GroupBox2.Margin = new System.Windows.Forms.Padding(16);
        this.GroupBox2.Name = "GroupBox2";
        this.GroupBox2.Size = new System.Drawing.Size(435, 550);
        this.GroupBox2.TabIndex = 0;
        this.GroupBox2.TabStop = false;
        this.Label17.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
        this.Label17.AutoSize = true;
        this.Label17.Location = new System.Drawing.Point(394, 110);
        this.Label17.Name = "Label17";
        this.Label17.Size = new System.Drawing.Size(16, 13);
        this.Label17.TabIndex = 116;
        this.Label17.Text = "%";
        this.Label18.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
        this.Label18.AutoSize = true;
        this.Label18.Location = new System.Drawing.Point(394, 84);
        this.Label18.Name = "Label18";
        this.Label18.Size = new System.Drawing.Size(16, 13);
        this.Label18.TabIndex = 115;
        this.Label18.Text = "%";
        this.Label23.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
        this.Label23.AutoSize = true;
        this.Label23.Location = new System.Drawing.Point(393, 141);
        this.Label23.Name = "Label23";
        this.Label23.Size = new System.Drawing.Size(29, 13);
        this.Label23.TabIndex = 114;
        this.Label23.Text = "μm";
        this.Label24.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
        this.Label24.AutoSize = true;
        this.Label24.Location = new System.Drawing.Point(394, 440);
        this.Label24.Name = "Label24";
        this.Label24.Size = new System.Drawing.Size(29, 13);
        this.Label24.TabIndex = 113;
        this.Label24.Text = "μm";
        this.Label24.Visible = false;
        this.Label22.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
        this.Label22.AutoSize = true;
        this.Label22.Location = new System.Drawing.Point(392, 58);
        this.Label22.Name = "Label22";
        this.Label22.Size = new System.Drawing.Size(29, 13);
        this.Label22.TabIndex = 112;
        this.Label22.Text = "μm";
        this.Label21.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
        this.Label21.AutoSize = true;
        this.Label21.Location = new System.Drawing.Point(393, 169);
        this.Label21.Name = "Label21";
        this.Label21.Size = new System.Drawing.Size(17, 13);
        this.Label21.TabIndex = 111;
        this.Label21.Text = "";
        this.numThickness.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
        this.numThickness.DecimalPlaces = 1;
        this.numThickness.Location = new System.Drawing.Point(290, 167);
        this.numThickness.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
        this.numThickness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
        this.numThickness.Name = "numThickness";
        this.numThickness.Size = new System.Drawing.Size(97, 20);
        this.numThickness.TabIndex = 6;
        this.numThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.numThickness.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
        this.Label27.AutoSize = true;
        this.Label27.Location = new System.Drawing.Point(15, 169);
        this.Label27.Name = "Label27";
        this.Label27.Size = new System.Drawing.Size(79, 13);
        this.Label27.TabIndex = 109;
        this.Label27.Text = "UV Intensity (%)";
        this.numArrrow.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
        this.numArrrow.DecimalPlaces = 1;
        this.numArrrow.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
        this.numArrrow.Location = new System.Drawing.Point(290, 139);
        this.numArrrow.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
        this.numArrrow.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
        this.numArrrow.Name = "numArrrow";
        this.numArrrow.Size = new System.Drawing.Size(96, 20);
        this.numArrrow.TabIndex = 5;
        this.numArrrow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.numArrrow.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
        this.Label16.AutoSize = true;
        this.Label16.Location = new System.Drawing.Point(14, 141);
        this.Label16.Name = "Label16";
        this.Label16.Size = new System.Drawing.Size(118, 13);
        this.Label16.TabIndex = 106;
        this.Label16.Text = "UV Exposure Time (s)";
        this.Label15.AutoSize = true;
        this.Label15.Location = new System.Drawing.Point(15, 440);
        this.Label15.Name = "Label15";
        this.Label15.Size = new System.Drawing.Size(72, 13);
        this.Label15.TabIndex = 104;
        this.Label15.Text = "Grating Tolerance(%)";
        this.Label15.Visible = false;
        this.numDistance.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
        this.numDistance.DecimalPlaces = 1;
        this.numDistance.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
        this.numDistance.Location = new System.Drawing.Point(291, 438);
        this.numDistance.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
        this.numDistance.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            65536});
        this.numDistance.Name = "numDistance";
        this.numDistance.Size = new System.Drawing.Size(96, 20);
        this.numDistance.TabIndex = 4;
        this.numDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.numDistance.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
        this.numDistance.Visible = false;
        this.Label10.AutoSize = true;
        this.Label10.Location = new System.Drawing.Point(14, 110);
        this.Label10.Name = "Label10";
        this.Label10.Size = new System.Drawing.Size(90, 13);
        this.Label10.TabIndex = 102;
        this.Label10.Text = "UV Overlap Rate (%)";
        this.numLift.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
        this.numLift.Location = new System.Drawing.Point(290, 108);
        this.numLift.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
        this.numLift.Name = "numLift";
        this.numLift.Size = new System.Drawing.Size(96, 20);
        this.numLift.TabIndex = 3;
        this.numLift.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.numLift.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
        this.Label9.AutoSize = true;
        this.Label9.Location = new System.Drawing.Point(14, 58);
        this.Label9.Name = "Label9";
        this.Label9.Size = new System.Drawing.Size(62, 13);
        this.Label9.TabIndex = 100;
        this.Label9.Text = "Z Lift (mm/h)";
        this.numEvSpeed.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
        this.numEvSpeed.Location = new System.Drawing.Point(290, 56);
        this.numEvSpeed.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
        this.numEvSpeed.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        this.numEvSpeed.Name = "numEvSpeed";
        this.numEvSpeed.Size = new System.Drawing.Size(96, 20);
        this.numEvSpeed.TabIndex = 1;
        this.numEvSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.numEvSpeed.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
        this.Label12.AutoSize = true;
        this.Label12.Location = new System.Drawing.Point(14, 84);
        this.Label12.Name = "Label12";
        this.Label12.Size = new System.Drawing.Size(90, 13);
        this.Label12.TabIndex = 97;
        this.Label12.Text = "Z Lift Speed (mm/s)";
        this.numPeelSpeed.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
        this.numPeelSpeed.Location = new System.Drawing.Point(290, 82);
        this.numPeelSpeed.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
        this.numPeelSpeed.Name = "numPeelSpeed";
        this.numPeelSpeed.Size = new System.Drawing.Size(96, 20);
        this.numPeelSpeed.TabIndex = 2;
        this.numPeelSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.numPeelSpeed.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
        this.Label11.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
        this.Label11.AutoSize = true;
        this.Label11.Location = new System.Drawing.Point(392, 32);
        this.Label11.Name = "Label11";
        this.Label11.Size = new System.Drawing.Size(29, 13);
        this.Label11.TabIndex = 95;
        this.Label11.Text = "μm";
        this.lblNoOfLayers.AutoSize = true;
        this.lblNoOfLayers.Location = new System.Drawing.Point(14, 32);
        this.lblNoOfLayers.Name = "lblNoOfLayers";
        this.lblNoOfLayers.Size = new System.Drawing.Size(91, 13);
        this.lblNoOfLayers.TabIndex = 94;
        this.lblNoOfLayers.Text = "UV Curing Thickness";
        this.numIntensity.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
        this.numIntensity.Location = new System.Drawing.Point(290, 30);
        this.numIntensity.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
        this.numIntensity.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
        this.numIntensity.Name = "numIntensity";
        this.numIntensity.Size = new System.Drawing.Size(96, 20);
        this.numIntensity.TabIndex = 0;
        this.numIntensity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.numIntensity.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
        this.btn_ApplyFormSettings.Location = new System.Drawing.Point(18, 222);
        this.btn_ApplyFormSettings.Name = "btn_ApplyFormSettings";
        this.btn_ApplyFormSettings.Size = new System.Drawing.Size(174, 23);
        this.btn_ApplyFormSettings.TabIndex = 7;
        this.btn_ApplyFormSettings.Text = "Apply settings";
        this.btn_ApplyFormSettings.UseVisualStyleBackColor = true;
        this.lbl_2D_PrintSpeed.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
        this.lbl_2D_PrintSpeed.SetLineColor(System.Drawing.Color.LightGray);
        this.lbl_2D_PrintSpeed.Location = new System.Drawing.Point(17, 193);
        this.lbl_2D_PrintSpeed.Name = "lbl_2D_PrintSpeed";
        this.lbl_2D_PrintSpeed.Size = new System.Drawing.Size(401, 23);
        this.lbl_2D_PrintSpeed.TabIndex = 88;
        this.lbl_2D_PrintSpeed.Text = "lbl_2D_PrintSpeed";
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        base.Controls.Add(this.GroupBox2);
        this.Name = "PrintSettings_Control";
        base.Size = new System.Drawing.Size(435, 550);
        this.GroupBox2.ResumeLayout(false);
        this.GroupBox2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.numThickness).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.numArrrow).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.numDistance).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.numLift).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.numEvSpeed).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.numPeelSpeed).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.numIntensity).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Control.Invoke runs the delegate on the UI thread and blocks until it returns, and it throws
    /// if no window handle exists yet.
    /// </summary>
    object IUiDispatcher.Invoke(Delegate method)
    {
        return base.Invoke(method);
    }

    bool IUiDispatcher.IsDisposed() => base.IsDisposed;

    bool IUiDispatcher.IsHandleCreated() => base.IsHandleCreated;

    /// <summary>
    /// Setting Enabled also disables every child box and the button.
    /// </summary>
    void IUiDispatcher.SetAllowUpdate(bool value) => base.Enabled = value;
}
