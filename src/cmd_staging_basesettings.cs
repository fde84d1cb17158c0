/*
 * Builds a WinForms panel of resolution inputs, two checkboxes, an action button, a message label
 * and a progress bar, and exposes them through several interfaces. Most public members are thin
 * adapters: GetMinValue and GetMaxValue route through GetThresholdValue and GetIntervalValue to
 * the two numeric inputs, and the animated and reversed flags route to the two checkboxes.
 * ActionClicked and ISupportView.ValueChanged both attach to the add button's Click. SupportEntry
 * wraps an StlModel with a count and the current workspace's first support profile name.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using MiteZa.objects;

public sealed class SupportForm : BaseForm, ISupportView, IDescribedSettings, IRefreshable, IUiDispatcher
{
    private System.ComponentModel.IContainer components;

    private GroupBox groupBoxAddObject;
    private ColorStripControl colorStripMoreTime;
    private Label labelDescription;
    private ProgressBar progressBarImporting;
    private CheckBox checkBoxGenerateSupportAuto;
    private GroupBox groupBoxXY;
    private CheckBox checkBoxMetric;
    private Label labelCustom;
    private Label labelCustomUnit;
    private NumericUpDown numericUpDownXyResolution;
    private Label labelLegacy;
    private Label labelLegacyUnit;
    private NumericUpDown numericUpDownXyResolutionLegacy;
    private Button buttonAdd;
    private Label labelMessage;

    /// <summary>
    /// InitializeComponent runs first because the controls that translation and theming act on
    /// exist only after it.
    /// </summary>
    public SupportForm()
    {
        this.InitializeComponent();
        ControlHelper.Translate(this, null);
        ControlHelper.ApplyTheme(this);
    }

    public override Button ActionButton
    {
        get
        {
            return this.buttonAdd;
        }
    }

    public string MessageText
    {
        set
        {
            this.labelMessage.Text = value;
        }
    }

    public string GetTitle() => ActionText;

    public void SetTitle(string value) => ActionText = value;

    public void SetDescription(string value) => MessageText = value;

    public string ActionText
    {
        get
        {
            return this.buttonAdd.Text;
        }

        set
        {
            this.buttonAdd.Text = value;
        }
    }

    public event EventHandler ActionClicked
    {
        add
        {
            this.buttonAdd.Click += value;
        }

        remove
        {
            this.buttonAdd.Click -= value;
        }
    }

    public void SetEnabled(bool value)
    {
        this.buttonAdd.Enabled = value;
    }

    public void SetSupportsDrag(bool value)
    {
        this.labelMessage.Visible = value;
    }

    /// <summary>
    /// Disables the button just as SetEnabled does, but leaves the generate-support checkbox
    /// enabled.
    /// </summary>
    public void SetInputsEnabled(bool value)
    {
        this.numericUpDownXyResolution.Enabled = value;
        this.numericUpDownXyResolutionLegacy.Enabled = value;
        this.checkBoxMetric.Enabled = value;
        this.buttonAdd.Enabled = value;
    }

    public void SetAutoRotate(bool value)
    {
        this.progressBarImporting.Visible = value;
    }

    /// <summary>
    /// ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, which are
    /// left at their defaults of 0 and 100.
    /// </summary>
    public void SetLayerCount(int value)
    {
        this.progressBarImporting.Value = value;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Each decimal(int[]) constant uses scale 1 in its flags word for tenths, so the legacy input
    /// runs from 0.1 to 30 in 0.1 steps starting at 1. The custom input starts at 8 with a minimum
    /// of 2 and the default Maximum of 100.
    /// </summary>
    private void InitializeComponent()
    {
        this.groupBoxAddObject = new System.Windows.Forms.GroupBox();
        this.labelMessage = new System.Windows.Forms.Label();
        this.checkBoxGenerateSupportAuto = new System.Windows.Forms.CheckBox();
        this.groupBoxXY = new System.Windows.Forms.GroupBox();
        this.checkBoxMetric = new System.Windows.Forms.CheckBox();
        this.labelCustom = new System.Windows.Forms.Label();
        this.labelCustomUnit = new System.Windows.Forms.Label();
        this.numericUpDownXyResolution = new System.Windows.Forms.NumericUpDown();
        this.labelLegacy = new System.Windows.Forms.Label();
        this.labelLegacyUnit = new System.Windows.Forms.Label();
        this.numericUpDownXyResolutionLegacy = new System.Windows.Forms.NumericUpDown();
        this.buttonAdd = new System.Windows.Forms.Button();
        this.labelDescription = new System.Windows.Forms.Label();
        this.progressBarImporting = new System.Windows.Forms.ProgressBar();
        this.colorStripMoreTime = new ColorStripControl();
        this.groupBoxAddObject.SuspendLayout();
        this.groupBoxXY.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownXyResolution)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownXyResolutionLegacy)).BeginInit();
        this.SuspendLayout();
        this.groupBoxAddObject.Controls.Add(this.labelMessage);
        this.groupBoxAddObject.Controls.Add(this.checkBoxGenerateSupportAuto);
        this.groupBoxAddObject.Controls.Add(this.groupBoxXY);
        this.groupBoxAddObject.Controls.Add(this.buttonAdd);
        this.groupBoxAddObject.Controls.Add(this.labelDescription);
        this.groupBoxAddObject.Controls.Add(this.progressBarImporting);
        this.groupBoxAddObject.Controls.Add(this.colorStripMoreTime);
        this.groupBoxAddObject.Dock = System.Windows.Forms.DockStyle.Fill;
        this.groupBoxAddObject.Location = new System.Drawing.Point(0, 0);
        this.groupBoxAddObject.Margin = new System.Windows.Forms.Padding(16);
        this.groupBoxAddObject.Name = "groupBox_addobject";
        this.groupBoxAddObject.Size = new System.Drawing.Size(435, 550);
        this.groupBoxAddObject.TabIndex = 0;
        this.groupBoxAddObject.TabStop = false;
        this.labelMessage.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
        this.labelMessage.Location = new System.Drawing.Point(16, 245);
        this.labelMessage.Name = "label1";
        this.labelMessage.Size = new System.Drawing.Size(401, 18);
        this.labelMessage.TabIndex = 96;
        this.labelMessage.Text = "label1";
        this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.checkBoxGenerateSupportAuto.AutoSize = true;
        this.checkBoxGenerateSupportAuto.Location = new System.Drawing.Point(24, 214);
        this.checkBoxGenerateSupportAuto.Name = "checkBox_generatesupport_auto";
        this.checkBoxGenerateSupportAuto.Size = new System.Drawing.Size(186, 17);
        this.checkBoxGenerateSupportAuto.TabIndex = 1;
        this.checkBoxGenerateSupportAuto.Text = "TRANSLATE_Metadata_GenerateSupportOnImport_Label";
        this.checkBoxGenerateSupportAuto.UseVisualStyleBackColor = true;
        this.groupBoxXY.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
        this.groupBoxXY.Controls.Add(this.checkBoxMetric);
        this.groupBoxXY.Controls.Add(this.labelCustom);
        this.groupBoxXY.Controls.Add(this.labelCustomUnit);
        this.groupBoxXY.Controls.Add(this.numericUpDownXyResolution);
        this.groupBoxXY.Controls.Add(this.labelLegacy);
        this.groupBoxXY.Controls.Add(this.labelLegacyUnit);
        this.groupBoxXY.Controls.Add(this.numericUpDownXyResolutionLegacy);
        this.groupBoxXY.Location = new System.Drawing.Point(16, 93);
        this.groupBoxXY.Name = "groupBox_XY";
        this.groupBoxXY.Size = new System.Drawing.Size(401, 109);
        this.groupBoxXY.TabIndex = 0;
        this.groupBoxXY.TabStop = false;
        this.groupBoxXY.Text = "TRANSLATE_Metadata_XY_RESOLUTION_GroupTitle";
        this.checkBoxMetric.AutoSize = true;
        this.checkBoxMetric.Checked = true;
        this.checkBoxMetric.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxMetric.Location = new System.Drawing.Point(8, 74);
        this.checkBoxMetric.Name = "checkBox_metric";
        this.checkBoxMetric.Size = new System.Drawing.Size(119, 17);
        this.checkBoxMetric.TabIndex = 2;
        this.checkBoxMetric.Text = "TRANSLATE_Metadata_XY_RESOLUTION_MetricRadioButton";
        this.checkBoxMetric.UseVisualStyleBackColor = true;
        this.labelCustom.AutoSize = true;
        this.labelCustom.Location = new System.Drawing.Point(5, 47);
        this.labelCustom.Name = "label20";
        this.labelCustom.Size = new System.Drawing.Size(44, 13);
        this.labelCustom.TabIndex = 10;
        this.labelCustom.Text = "TRANSLATE_Metadata_XY_RESOLUTION_Custom";
        this.labelCustomUnit.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
        this.labelCustomUnit.AutoSize = true;
        this.labelCustomUnit.Location = new System.Drawing.Point(365, 47);
        this.labelCustomUnit.Name = "label_xy_resolution_custom_info";
        this.labelCustomUnit.Size = new System.Drawing.Size(23, 13);
        this.labelCustomUnit.TabIndex = 9;
        this.labelCustomUnit.Text = "um";
        this.numericUpDownXyResolution.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
        this.numericUpDownXyResolution.DecimalPlaces = 2;
        this.numericUpDownXyResolution.Increment = new decimal(new int[]{1, 0, 0, 65536});
        this.numericUpDownXyResolution.Location = new System.Drawing.Point(259, 45);
        this.numericUpDownXyResolution.Minimum = new decimal(new int[]{2, 0, 0, 0});
        this.numericUpDownXyResolution.Name = "numericUpDown_xy_resolution";
        this.numericUpDownXyResolution.Size = new System.Drawing.Size(100, 20);
        this.numericUpDownXyResolution.TabIndex = 1;
        this.numericUpDownXyResolution.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.numericUpDownXyResolution.Value = new decimal(new int[]{8, 0, 0, 0});
        this.labelLegacy.AutoSize = true;
        this.labelLegacy.Location = new System.Drawing.Point(5, 21);
        this.labelLegacy.Name = "label32";
        this.labelLegacy.Size = new System.Drawing.Size(49, 13);
        this.labelLegacy.TabIndex = 7;
        this.labelLegacy.Text = "TRANSLATE_Metadata_XY_RESOLUTION_Legacy";
        this.labelLegacyUnit.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
        this.labelLegacyUnit.AutoSize = true;
        this.labelLegacyUnit.Location = new System.Drawing.Point(365, 21);
        this.labelLegacyUnit.Name = "label31";
        this.labelLegacyUnit.Size = new System.Drawing.Size(23, 13);
        this.labelLegacyUnit.TabIndex = 6;
        this.labelLegacyUnit.Text = "um";
        this.numericUpDownXyResolutionLegacy.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
        this.numericUpDownXyResolutionLegacy.DecimalPlaces = 2;
        this.numericUpDownXyResolutionLegacy.Increment = new decimal(new int[]{1, 0, 0, 65536});
        this.numericUpDownXyResolutionLegacy.Location = new System.Drawing.Point(259, 19);
        this.numericUpDownXyResolutionLegacy.Maximum = new decimal(new int[]{30, 0, 0, 0});
        this.numericUpDownXyResolutionLegacy.Minimum = new decimal(new int[]{1, 0, 0, 65536});
        this.numericUpDownXyResolutionLegacy.Name = "numericUpDown_xy_resolution_legacy";
        this.numericUpDownXyResolutionLegacy.Size = new System.Drawing.Size(100, 20);
        this.numericUpDownXyResolutionLegacy.TabIndex = 0;
        this.numericUpDownXyResolutionLegacy.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.numericUpDownXyResolutionLegacy.Value = new decimal(new int[]{1, 0, 0, 0});
        this.buttonAdd.Location = new System.Drawing.Point(16, 266);
        this.buttonAdd.Name = "button_add";
        this.buttonAdd.Size = new System.Drawing.Size(181, 23);
        this.buttonAdd.TabIndex = 2;
        this.buttonAdd.Text = "TRANSLATE_AddObject_AddButton";
        this.buttonAdd.UseVisualStyleBackColor = true;
        this.labelDescription.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
        this.labelDescription.Location = new System.Drawing.Point(13, 26);
        this.labelDescription.Name = "label_description";
        this.labelDescription.Size = new System.Drawing.Size(404, 65);
        this.labelDescription.TabIndex = 92;
        this.labelDescription.Text = "TRANSLATE_Metadata_FILL_METADATA_INSTRUCTIONS";
        this.progressBarImporting.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
        this.progressBarImporting.Location = new System.Drawing.Point(203, 266);
        this.progressBarImporting.Name = "progressBar_importing";
        this.progressBarImporting.Size = new System.Drawing.Size(214, 23);
        this.progressBarImporting.TabIndex = 91;
        this.progressBarImporting.Visible = false;
        this.colorStripMoreTime.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
        this.colorStripMoreTime.SetLineColor(Color.LightGray);
        this.colorStripMoreTime.Location = new System.Drawing.Point(16, 291);
        this.colorStripMoreTime.Name = "logCommandButton_more_time";
        this.colorStripMoreTime.Size = new System.Drawing.Size(401, 23);
        this.colorStripMoreTime.TabIndex = 88;
        this.colorStripMoreTime.Text = "logCommandButton_more_time";
        base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        base.Controls.Add(this.groupBoxAddObject);
        base.Name = "UC_AddObject";
        base.Size = new System.Drawing.Size(435, 550);
        this.groupBoxAddObject.ResumeLayout(false);
        this.groupBoxAddObject.PerformLayout();
        this.groupBoxXY.ResumeLayout(false);
        this.groupBoxXY.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownXyResolution)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericUpDownXyResolutionLegacy)).EndInit();
        base.ResumeLayout(false);
    }

    /// <summary>
    /// Control.Invoke throws when no window handle exists, so callers can test IsHandleCreated and
    /// IsDisposed first.
    /// </summary>
    object IUiDispatcher.Invoke(Delegate method)
    {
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

    /// <summary>
    /// Setting Enabled on the whole form also disables every child control, regardless of
    /// SetInputsEnabled.
    /// </summary>
    void IUiDispatcher.SetAllowUpdate(bool value)
    {
        base.Enabled = value;
    }

    public void SetIsEnabled(bool value) => SetInputsEnabled(value);

    public float GetMinValue() => GetThresholdValue();

    public void SetMinValue(float value) => SetThresholdValue(value);

    public float GetMaxValue() => GetIntervalValue();

    public void SetMaxValue(float value) => SetIntervalValue(value);

    public bool GetIsAnimated() => IsSupportChecked();

    public void SetIsAnimated(bool value) => SetSupportChecked(value);

    public bool GetIsReversed() => IsEnabledChecked();

    public void SetIsReversed(bool value) => SetEnabledChecked(value);

    /// <summary>
    /// There is no separate value-change event; subscribers fire only when the add button is
    /// clicked.
    /// </summary>
    event EventHandler ISupportView.ValueChanged { add => ActionClicked += value; remove => ActionClicked -= value; }

    public float GetThresholdValue()
    {
        // The decimal is cast to float, so a value such as 0.1 comes back as the nearest float.
        return (float)this.numericUpDownXyResolutionLegacy.Value;
    }

    public void SetThresholdValue(float value)
    {
        ControlHelper.SetNumericValueFromFloat(this.numericUpDownXyResolutionLegacy, value);
    }

    public float GetIntervalValue()
    {
        return (float)this.numericUpDownXyResolution.Value;
    }

    public void SetIntervalValue(float value)
    {
        ControlHelper.SetNumericValueFromFloat(this.numericUpDownXyResolution, value);
    }

    public bool IsSupportChecked()
    {
        return this.checkBoxGenerateSupportAuto.Checked;
    }

    public void SetSupportChecked(bool value)
    {
        this.checkBoxGenerateSupportAuto.Checked = value;
    }

    public bool IsEnabledChecked()
    {
        return this.checkBoxMetric.Checked;
    }

    public void SetEnabledChecked(bool value)
    {
        this.checkBoxMetric.Checked = value;
    }
}

public sealed class SupportEntry
{
    public Guid Id;
    public bool IsActive = true;
    public string DisplayName;
    public StlModel Store;
    public string ProfileName;
    public int Count;
    public OptimizationGoal Kind;

    /// <summary>
    /// Count starts at 1 and Kind at its default. First() throws InvalidOperationException when the
    /// current workspace has no support profiles.
    /// </summary>
    public SupportEntry(StlModel model)
    {
        this.IsActive = true;
        this.Id = model.GetId();
        this.Count = 1;
        this.Store = model;
        this.Kind = default(OptimizationGoal);
        this.ProfileName = Workspace.GetCurrent().supportprofiles.First().SName;
    }

    /// <summary>
    /// Leaves Id as Guid.Empty, Count as 0 and the reference fields null; only IsActive gets true
    /// from its initializer.
    /// </summary>
    public SupportEntry()
    {
    }
}
