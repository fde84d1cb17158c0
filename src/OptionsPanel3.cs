/*
 * A WinForms panel with a mode choice of three fixed modes or custom, three scale values, one
 * option checkbox, status and header labels and an action button. Callers read and write these
 * through getter and setter methods and subscribe to composite events that forward straight to the
 * child controls' own events, so the controls themselves are the panel's only state. The
 * IUiDispatcher members pass through to the Control's own invoke, disposal, handle and Enabled
 * members.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class OptionsPanel3 : BaseForm, IGcodeService, IRefreshable, IUiDispatcher
{
    private IContainer components;
    private Button actionButton;
    private GroupBox mainGroupBox;
    private Label descriptionLabel;
    private GroupBox modeGroupBox;
    private NumericUpDown scaleZUpDown;
    private NumericUpDown scaleYUpDown;
    private NumericUpDown scaleXUpDown;
    private RadioButton customModeRadioButton;
    private RadioButton thirdModeRadioButton;
    private RadioButton secondModeRadioButton;
    private RadioButton firstModeRadioButton;
    private GroupBox optionGroupBox;
    private Label statusLabel;
    private Label headerLabel;
    private CheckBox optionCheckBox;

    public OptionsPanel3()
    {
        InitializeComponent();
        ControlHelper.LocalizeControlChildren(this, null);
        ControlHelper.PrepareUserControl(this);
    }

    public override Button ActionButton
    {
        get { return actionButton; }
    }

    public void SetActionButtonEnabled(bool enabled)
    {
        actionButton.Enabled = enabled;
    }

    public bool GetOptionEnabled()
    {
        return optionCheckBox.Checked;
    }

    public void SetOptionEnabled(bool enabled)
    {
        optionCheckBox.Checked = enabled;
    }

    /// <summary>
    /// The box holds a decimal, so the value is narrowed to float on read.
    /// </summary>
    public float GetScaleX()
    {
        return (float)scaleXUpDown.Value;
    }

    public void SetScaleX(float value)
    {
        ControlHelper.SetNumericValueFromFloat(scaleXUpDown, value);
    }

    public float GetScaleY()
    {
        return (float)scaleYUpDown.Value;
    }

    public void SetScaleY(float value)
    {
        ControlHelper.SetNumericValueFromFloat(scaleYUpDown, value);
    }

    public float GetScaleZ()
    {
        return (float)scaleZUpDown.Value;
    }

    public void SetScaleZ(float value)
    {
        ControlHelper.SetNumericValueFromFloat(scaleZUpDown, value);
    }

    /// <summary>
    /// The buttons are tested in a fixed order with Custom as the fallback, so Custom is returned
    /// for the custom button and also when no button is checked.
    /// </summary>
    public DisplayMode GetMode()
    {
        if (firstModeRadioButton.Checked)
        {
            return DisplayMode.Mode1;
        }
        if (secondModeRadioButton.Checked)
        {
            return DisplayMode.Mode2;
        }
        if (thirdModeRadioButton.Checked)
        {
            return DisplayMode.Mode3;
        }
        return DisplayMode.Custom;
    }

    public string StatusText
    {
        set { statusLabel.Text = value; }
    }

    public string HeaderText
    {
        set { headerLabel.Text = value; }
    }

    /// <summary>
    /// One handler goes on all seven controls. A change of radio selection raises it twice, once
    /// for the button unchecked and once for the one checked. Remove must detach from the same
    /// seven.
    /// </summary>
    public event EventHandler SelectionChanged
    {
        add
        {
            thirdModeRadioButton.CheckedChanged += value;
            secondModeRadioButton.CheckedChanged += value;
            firstModeRadioButton.CheckedChanged += value;
            customModeRadioButton.CheckedChanged += value;
            scaleXUpDown.ValueChanged += value;
            scaleYUpDown.ValueChanged += value;
            scaleZUpDown.ValueChanged += value;
        }
        remove
        {
            thirdModeRadioButton.CheckedChanged -= value;
            secondModeRadioButton.CheckedChanged -= value;
            firstModeRadioButton.CheckedChanged -= value;
            customModeRadioButton.CheckedChanged -= value;
            scaleXUpDown.ValueChanged -= value;
            scaleYUpDown.ValueChanged -= value;
            scaleZUpDown.ValueChanged -= value;
        }
    }

    public event EventHandler OptionChanged
    {
        add { optionCheckBox.CheckedChanged += value; }
        remove { optionCheckBox.CheckedChanged -= value; }
    }

    public event EventHandler ActionButtonClick
    {
        add { actionButton.Click += value; }
        remove { actionButton.Click -= value; }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Sets the defaults: the first mode and the option checkbox checked, and each scale at 1
    /// within -10000 to 10000, stepping 0.1 with three decimal places. Layout is suspended while
    /// children are added and resumed at the end.
    /// </summary>
    private void InitializeComponent()
    {
        actionButton = new Button();
        mainGroupBox = new GroupBox();
        statusLabel = new Label();
        optionGroupBox = new GroupBox();
        optionCheckBox = new CheckBox();
        headerLabel = new Label();
        modeGroupBox = new GroupBox();
        scaleZUpDown = new NumericUpDown();
        scaleYUpDown = new NumericUpDown();
        scaleXUpDown = new NumericUpDown();
        customModeRadioButton = new RadioButton();
        thirdModeRadioButton = new RadioButton();
        secondModeRadioButton = new RadioButton();
        firstModeRadioButton = new RadioButton();
        descriptionLabel = new Label();
        mainGroupBox.SuspendLayout();
        optionGroupBox.SuspendLayout();
        modeGroupBox.SuspendLayout();
        ((ISupportInitialize)scaleZUpDown).BeginInit();
        ((ISupportInitialize)scaleYUpDown).BeginInit();
        ((ISupportInitialize)scaleXUpDown).BeginInit();
        SuspendLayout();
        // actionButton
        actionButton.Location = new Point(6, 327);
        actionButton.Name = StringTable.GetString(-1394774814);
        actionButton.Size = new Size(174, 23);
        actionButton.TabIndex = 5;
        actionButton.Text = StringTable.GetString(-1394813291);
        actionButton.UseVisualStyleBackColor = true;
        // mainGroupBox
        mainGroupBox.Controls.Add(statusLabel);
        mainGroupBox.Controls.Add(optionGroupBox);
        mainGroupBox.Controls.Add(modeGroupBox);
        mainGroupBox.Controls.Add(descriptionLabel);
        mainGroupBox.Controls.Add(actionButton);
        mainGroupBox.Dock = DockStyle.Fill;
        mainGroupBox.Location = new Point(0, 0);
        mainGroupBox.Margin = new Padding(16);
        mainGroupBox.Name = StringTable.GetString(-1394777559);
        mainGroupBox.Size = new Size(435, 550);
        mainGroupBox.TabIndex = 0;
        mainGroupBox.TabStop = false;
        // statusLabel
        statusLabel.AutoSize = true;
        statusLabel.Location = new Point(196, 332);
        statusLabel.Name = StringTable.GetString(-1394777887);
        statusLabel.Size = new Size(35, 13);
        statusLabel.TabIndex = 122;
        statusLabel.Text = StringTable.GetString(-1394777284);
        // optionGroupBox
        optionGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        optionGroupBox.Controls.Add(optionCheckBox);
        optionGroupBox.Controls.Add(headerLabel);
        optionGroupBox.Location = new Point(6, 236);
        optionGroupBox.Name = StringTable.GetString(-1394774351);
        optionGroupBox.Size = new Size(423, 85);
        optionGroupBox.TabIndex = 121;
        optionGroupBox.TabStop = false;
        optionGroupBox.Text = StringTable.GetString(-1394835662);
        // optionCheckBox
        optionCheckBox.AutoSize = true;
        optionCheckBox.Checked = true;
        optionCheckBox.CheckState = CheckState.Checked;
        optionCheckBox.Location = new Point(13, 50);
        optionCheckBox.Name = StringTable.GetString(-1394782179);
        optionCheckBox.Size = new Size(118, 17);
        optionCheckBox.TabIndex = 132;
        optionCheckBox.Text = StringTable.GetString(-1394812765);
        optionCheckBox.UseVisualStyleBackColor = true;
        // headerLabel
        headerLabel.AutoSize = true;
        headerLabel.Font = new Font(StringTable.GetString(-1394808919), 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        headerLabel.ForeColor = Color.DodgerBlue;
        headerLabel.Location = new Point(13, 27);
        headerLabel.Name = StringTable.GetString(-1394775007);
        headerLabel.Size = new Size(114, 13);
        headerLabel.TabIndex = 131;
        headerLabel.Text = StringTable.GetString(-1394775035);
        // modeGroupBox
        modeGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        modeGroupBox.Controls.Add(scaleZUpDown);
        modeGroupBox.Controls.Add(scaleYUpDown);
        modeGroupBox.Controls.Add(scaleXUpDown);
        modeGroupBox.Controls.Add(customModeRadioButton);
        modeGroupBox.Controls.Add(thirdModeRadioButton);
        modeGroupBox.Controls.Add(secondModeRadioButton);
        modeGroupBox.Controls.Add(firstModeRadioButton);
        modeGroupBox.Location = new Point(6, 101);
        modeGroupBox.Name = StringTable.GetString(-1394777777);
        modeGroupBox.Size = new Size(423, 129);
        modeGroupBox.TabIndex = 120;
        modeGroupBox.TabStop = false;
        modeGroupBox.Text = StringTable.GetString(-1394864931);
        // scaleZUpDown
        scaleZUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        scaleZUpDown.DecimalPlaces = 3;
        scaleZUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        scaleZUpDown.Location = new Point(353, 90);
        scaleZUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
        scaleZUpDown.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
        scaleZUpDown.Name = StringTable.GetString(-1394781699);
        scaleZUpDown.Size = new Size(60, 20);
        scaleZUpDown.TabIndex = 7;
        scaleZUpDown.TextAlign = HorizontalAlignment.Right;
        scaleZUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // scaleYUpDown
        scaleYUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        scaleYUpDown.DecimalPlaces = 3;
        scaleYUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        scaleYUpDown.Location = new Point(282, 90);
        scaleYUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
        scaleYUpDown.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
        scaleYUpDown.Name = StringTable.GetString(-1394781720);
        scaleYUpDown.Size = new Size(60, 20);
        scaleYUpDown.TabIndex = 6;
        scaleYUpDown.TextAlign = HorizontalAlignment.Right;
        scaleYUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // scaleXUpDown
        scaleXUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        scaleXUpDown.DecimalPlaces = 3;
        scaleXUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        scaleXUpDown.Location = new Point(212, 90);
        scaleXUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
        scaleXUpDown.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
        scaleXUpDown.Name = StringTable.GetString(-1394781757);
        scaleXUpDown.Size = new Size(60, 20);
        scaleXUpDown.TabIndex = 5;
        scaleXUpDown.TextAlign = HorizontalAlignment.Right;
        scaleXUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // customModeRadioButton
        customModeRadioButton.AutoSize = true;
        customModeRadioButton.Location = new Point(13, 93);
        customModeRadioButton.Name = StringTable.GetString(-1394781762);
        customModeRadioButton.Size = new Size(114, 17);
        customModeRadioButton.TabIndex = 4;
        customModeRadioButton.Text = StringTable.GetString(-1394818411);
        customModeRadioButton.UseVisualStyleBackColor = true;
        // thirdModeRadioButton
        thirdModeRadioButton.AutoSize = true;
        thirdModeRadioButton.Location = new Point(13, 71);
        thirdModeRadioButton.Name = StringTable.GetString(-1394781806);
        thirdModeRadioButton.Size = new Size(51, 17);
        thirdModeRadioButton.TabIndex = 2;
        thirdModeRadioButton.Text = StringTable.GetString(-1394849796);
        thirdModeRadioButton.UseVisualStyleBackColor = true;
        // secondModeRadioButton
        secondModeRadioButton.AutoSize = true;
        secondModeRadioButton.Location = new Point(13, 49);
        secondModeRadioButton.Name = StringTable.GetString(-1394781812);
        secondModeRadioButton.Size = new Size(51, 17);
        secondModeRadioButton.TabIndex = 1;
        secondModeRadioButton.Text = StringTable.GetString(-1394850233);
        secondModeRadioButton.UseVisualStyleBackColor = true;
        // firstModeRadioButton
        firstModeRadioButton.AutoSize = true;
        firstModeRadioButton.Checked = true;
        firstModeRadioButton.Location = new Point(13, 27);
        firstModeRadioButton.Name = StringTable.GetString(-1394781850);
        firstModeRadioButton.Size = new Size(51, 17);
        firstModeRadioButton.TabIndex = 0;
        firstModeRadioButton.TabStop = true;
        firstModeRadioButton.Text = StringTable.GetString(-1394845396);
        firstModeRadioButton.UseVisualStyleBackColor = true;
        // descriptionLabel
        descriptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        descriptionLabel.Location = new Point(16, 26);
        descriptionLabel.Name = StringTable.GetString(-1394777125);
        descriptionLabel.Size = new Size(403, 68);
        descriptionLabel.TabIndex = 119;
        descriptionLabel.Text = StringTable.GetString(-1394860370);
        // OptionsPanel3
        AutoScaleMode = AutoScaleMode.None;
        Controls.Add(mainGroupBox);
        Name = StringTable.GetString(-1394781872);
        Size = new Size(435, 550);
        mainGroupBox.ResumeLayout(false);
        mainGroupBox.PerformLayout();
        optionGroupBox.ResumeLayout(false);
        optionGroupBox.PerformLayout();
        modeGroupBox.ResumeLayout(false);
        modeGroupBox.PerformLayout();
        ((ISupportInitialize)scaleZUpDown).EndInit();
        ((ISupportInitialize)scaleYUpDown).EndInit();
        ((ISupportInitialize)scaleXUpDown).EndInit();
        ResumeLayout(false);
    }

    /// <summary>
    /// Runs the delegate synchronously on the thread that owns the control's handle and returns its
    /// result.
    /// </summary>
    object IUiDispatcher.Invoke(Delegate method)
    {
        return Invoke(method);
    }

    bool IUiDispatcher.IsDisposed()
    {
        return IsDisposed;
    }

    bool IUiDispatcher.IsHandleCreated()
    {
        return IsHandleCreated;
    }

    /// <summary>
    /// Disabling the panel blocks user input to all of its child controls.
    /// </summary>
    void IUiDispatcher.SetAllowUpdate(bool allow)
    {
        Enabled = allow;
    }
}
