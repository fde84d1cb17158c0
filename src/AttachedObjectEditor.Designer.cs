using MiteZa.fsettings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using SkiaSharp;
using System.Drawing.Printing;
using MiteZa.objects;

public sealed class AttachedObjectEditor : BaseForm, ISettingsEditor, IRefreshable, IUiDispatcher
{
    protected FieldInfo[] SettingFields;
    protected Dictionary<string, RangeSlider> RangeSliders = null;
    protected Dictionary<string, CheckBox> CheckBoxes = null;
    protected Dictionary<string, ComboBox> ComboBoxes = null;

    bool isEditable = false;
    private EventHandler ValueChangedEvent;
    private EventHandler SettingsChangedEvent;

    private System.ComponentModel.IContainer components = null;
    private GroupBox groupBox;
    private ColorStripControl colorStrip;
    private Panel MainPanel;
    private Button ResetButton;
    private ToolTip fToolTip;

    public AttachedObjectEditor()
    {
        InitializeComponent();

        ControlHelper.ApplyToolbarStyle(this, null);
        ControlHelper.ApplyTheme(this);

        Resize += OnPanelResize;
        DoubleBuffered = true;
        MainPanel.SuspendLayout();
    }

    public bool GetIsEditable() { return isEditable; }

    public void SetFullView(bool value) { isEditable = value; }

    public bool GetActionEnabled() { return ResetButton.Enabled; }

    public void SetActionEnabled(bool value) { ResetButton.Enabled = value; }

    public override Button ActionButton => ResetButton;

    public bool GetActionVisible() { return ResetButton.Visible; }

    public void SetActionVisible(bool value) { ResetButton.Visible = value; this.colorStrip.Visible = value; }

    public void SetActionText(string value) { ResetButton.Text = value; }

    public int GetPreviewWidth() { return MainPanel.Width; }

    public int GetPreviewHeight() { return MainPanel.Height; }

    public void SetPreviewImage(SKBitmap image)
    {
        if (MainPanel.BackgroundImage != null)
            MainPanel.BackgroundImage.Dispose();
        MainPanel.BackgroundImageLayout = ImageLayout.Center;
        this.MainPanel.BackgroundImage = ControlHelper.ToBitmap(image);
    }

    public void AddValueChanged(EventHandler handler)
    {
        ValueChangedEvent += handler;
    }

    public void RemoveValueChanged(EventHandler handler)
    {
        ValueChangedEvent -= handler;
    }

    public void AddActionClick(EventHandler clickHandler)
    {
        ResetButton.Click += clickHandler;
    }

    public void RemoveActionClick(EventHandler clickHandler)
    {
        ResetButton.Click -= clickHandler;
    }

    public Dictionary<string, PositionSettings> GetPositionSettings()
    {
        Dictionary<string, PositionSettings> settingsControls = new Dictionary<string, PositionSettings>();

        foreach (KeyValuePair<string, RangeSlider> sliderPair in RangeSliders)
        {
            RangeSlider slider = sliderPair.Value;
            PositionSettings scontrol = new PositionSettings();
            scontrol.Origin = new SKPoint(slider.Location.X, slider.Location.Y);
            scontrol.OffsetY = slider.Increment;
            scontrol.OffsetX = slider.Precision;
            scontrol.OffsetZ = slider.Value;
            scontrol.IsLocked = true;
            settingsControls.Add(slider.Name, scontrol);
        }

        foreach (KeyValuePair<string, CheckBox> checkboxpair in CheckBoxes)
        {
            CheckBox checkbox = checkboxpair.Value;
            PositionSettings scontrol = new PositionSettings();
            scontrol.Origin = new SKPoint(checkbox.Location.X, checkbox.Location.Y);
            scontrol.IsEnabled = checkbox.Checked;
            scontrol.IsLocked = true;
            settingsControls.Add(checkbox.Name, scontrol);
        }

        foreach (KeyValuePair<string, ComboBox> comboBox in ComboBoxes)
        {
            ComboBox cpartial = comboBox.Value;
            PositionSettings scontrol = new PositionSettings();
            scontrol.Origin = new SKPoint(cpartial.Location.X, cpartial.Location.Y);
            scontrol.IsLocked = true;
            settingsControls.Add(cpartial.Name, scontrol);
        }

        return settingsControls;
    }

    public void UpdateSettings(FAttachedObjectSettings settings)
    {
        for (int i = 0; i < SettingFields.Length; i++)
        {
            if (SettingFields[i].FieldType == typeof(float))
                SettingFields[i].SetValue(settings, (float)RangeSliders[SettingFields[i].Name].Value);
            else if (SettingFields[i].FieldType == typeof(bool))
                SettingFields[i].SetValue(settings, CheckBoxes[SettingFields[i].Name].Checked);
            else if (SettingFields[i].FieldType.BaseType == typeof(System.Enum))
            {
                int n = ComboBoxes[SettingFields[i].Name].SelectedIndex;
                object value = System.Enum.ToObject(SettingFields[i].FieldType, n);
                SettingFields[i].SetValue(settings, value);
            }
        }
    }

    public void SetSettings(FAttachedObjectSettings settings)
    {
        MainPanel.SuspendLayout();
        MainPanel.Controls.Clear();
        RangeSliders = new Dictionary<string, RangeSlider>();
        CheckBoxes = new Dictionary<string, CheckBox>();
        ComboBoxes = new Dictionary<string, ComboBox>();
        SettingFields = settings.GetType().GetFields();
        int lastHeight = 10;
        int heightStep = 29;
        foreach (var info in SettingFields)
        {
            if (info.FieldType == typeof(float))
            {
                FRange minMax = FRangeAttribute.GetMinMax(settings.GetType(), info.Name);

                RangeSlider fslider = new RangeSlider();
                fslider.Name = info.Name;
                fslider.Location = new Point(10, lastHeight);
                lastHeight += heightStep;
                fslider.CreateBasicSettings(minMax, GetIsEditable());
                MainPanel.Controls.Add(fslider);

                RangeSliders.Add(fslider.Name, fslider);

                fToolTip.SetToolTip(fslider.Label(), minMax.Name + ": [" + minMax.Unit + "]");
                continue;
            }

            if (info.FieldType == typeof(bool))
            {
                FRange minMax = FRangeAttribute.GetMinMax(settings.GetType(), info.Name);

                CheckBox checkBox = new CheckBox();
                checkBox.Name = info.Name;
                checkBox.Text = info.Name;
                if (minMax.Name != null)
                    checkBox.Text = minMax.Name;
                if (minMax.Name != null)
                    fToolTip.SetToolTip(checkBox, minMax.Name);
                checkBox.Width = 200;
                checkBox.BackColor = Color.Transparent;
                checkBox.Location = new Point(13, lastHeight + 3);
                lastHeight += heightStep;

                if (GetIsEditable())
                    checkBox.Enabled = minMax.Editable;

                MainPanel.Controls.Add(checkBox);


                CheckBoxes.Add(checkBox.Name, checkBox);
                continue;
            }

            if (info.FieldType.BaseType == typeof(System.Enum))
            {
                ComboBox comboBox = new ComboBox();
                comboBox.Name = info.Name;
                int itemOffset = 8;
                comboBox.Location = new Point(13, lastHeight + itemOffset);
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                lastHeight += heightStep + itemOffset;

                comboBox.DataSource = Enum.GetValues(info.FieldType)
                    .Cast<System.Enum>()
                    .Select(value => new NamedValue<string, System.Enum>(
                        (Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute).Description,
                        value))
                    .OrderBy(item => item.value)
                    .ToList();

                comboBox.DisplayMember = "Description";
                comboBox.ValueMember = "value";

                FRange minMax = FRangeAttribute.GetMinMax(settings.GetType(), info.Name);

                if (GetIsEditable())
                    comboBox.Enabled = minMax.Editable;

                if (minMax.Name != null)
                    fToolTip.SetToolTip(comboBox, minMax.Name);



                MainPanel.Controls.Add(comboBox);
                ComboBoxes.Add(comboBox.Name, comboBox);
            }
        }

        for (int i = 0; i < SettingFields.Length; i++)
        {
            if (SettingFields[i].FieldType == typeof(float))
            {
                RangeSliders[SettingFields[i].Name].Value = Convert.ToDecimal(SettingFields[i].GetValue(settings));
            }
            else if (SettingFields[i].FieldType == typeof(bool))
            {
                CheckBoxes[SettingFields[i].Name].Checked = (bool)SettingFields[i].GetValue(settings);
            }
            else if (SettingFields[i].FieldType.BaseType == typeof(System.Enum))
            {
                object value = SettingFields[i].GetValue(settings);
                var cbx = ComboBoxes[SettingFields[i].Name];

                cbx.DataSource = Enum.GetValues(SettingFields[i].FieldType)
                    .Cast<System.Enum>()
                    .Select(item => new NamedValue<string, System.Enum>(
                        (Attribute.GetCustomAttribute(item.GetType().GetField(item.ToString()), typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute).Description,
                        item))
                    .OrderBy(item => item.value)
                    .ToList();

                cbx.DisplayMember = "Description";
                cbx.ValueMember = "value";
                cbx.SelectedValue = value;
            }
        }

        foreach (KeyValuePair<string, CheckBox> value in CheckBoxes)
        {
            value.Value.CheckedChanged += CheckBox_CheckedChanged;
        }

        foreach (KeyValuePair<string, RangeSlider> value in RangeSliders)
        {
            value.Value.Value_Changed(new EventHandler(Slider_ValueChanged));
        }

        MainPanel.ResumeLayout();
    }

    public void AddChangedHandler(EventHandler handler)
    {
        SettingsChangedEvent += handler;
    }

    public void RemoveSettingChanged(EventHandler handler)
    {
        SettingsChangedEvent -= handler;
    }

    private void OnPanelResize(object sender, EventArgs e)
    {
        if (SettingsChangedEvent != null)
            SettingsChangedEvent.Invoke(this, EventArgs.Empty);
    }

    private void Slider_ValueChanged(object sender, EventArgs e)
    {
        if (SettingsChangedEvent == null)
            return;
        SettingsChangedEvent.Invoke(this, EventArgs.Empty);
    }

    private void CheckBox_CheckedChanged(object sender, EventArgs e)
    {
        if (SettingsChangedEvent == null)
            return;
        SettingsChangedEvent.Invoke(this, EventArgs.Empty);
    }

    public void SetPositionSettings(Dictionary<string, PositionSettings> settings)
    {
        foreach (KeyValuePair<string, PositionSettings> pair in settings)
        {
            if (RangeSliders.ContainsKey(pair.Key))
            {
                RangeSliders[pair.Key].Location = new Point((int)pair.Value.Origin.X, (int)pair.Value.Origin.Y);
                RangeSliders[pair.Key].Visible = pair.Value.IsLocked;
            }
            else if (CheckBoxes.ContainsKey(pair.Key))
            {
                CheckBoxes[pair.Key].Location = new Point((int)pair.Value.Origin.X, (int)pair.Value.Origin.Y);
                CheckBoxes[pair.Key].Visible = pair.Value.IsLocked;
            }
            else if (ComboBoxes.ContainsKey(pair.Key))
            {
                ComboBoxes[pair.Key].Location = new Point((int)pair.Value.Origin.X, (int)pair.Value.Origin.Y);
                ComboBoxes[pair.Key].Visible = pair.Value.IsLocked;
            }
        }
    }

    public void Initialize()
    {
        MainPanel.ResumeLayout();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttachedObjectEditor));
        this.groupBox = new GroupBox();
        this.colorStrip = new ColorStripControl();
        this.ResetButton = new Button();
        this.MainPanel = new Panel();
        this.fToolTip = new ToolTip(this.components);
        this.groupBox.SuspendLayout();
        this.SuspendLayout();
        //
        // groupBox
        //
        this.groupBox.Controls.Add(this.colorStrip);
        this.groupBox.Controls.Add(this.ResetButton);
        this.groupBox.Controls.Add(this.MainPanel);
        this.groupBox.Dock = DockStyle.Fill;
        this.groupBox.Location = new Point(0, 0);
        this.groupBox.Margin = new Padding(16);
        this.groupBox.Name = "groupBox";
        this.groupBox.Size = new Size(504, 597);
        this.groupBox.TabIndex = 87;
        this.groupBox.TabStop = false;
        //
        // colorStrip
        //
        this.colorStrip.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.colorStrip.SetLineColor(Color.LightGray);
        this.colorStrip.Location = new Point(6, 43);
        this.colorStrip.Name = "colorStrip";
        this.colorStrip.Size = new Size(492, 10);
        this.colorStrip.TabIndex = 87;
        this.colorStrip.Text = "colorStrip";
        //
        // ResetButton
        //
        this.ResetButton.AutoSize = true;
        this.ResetButton.Image = (Image)resources.GetObject("ResetButton.Image");
        this.ResetButton.ImageAlign = ContentAlignment.MiddleLeft;
        this.ResetButton.Location = new Point(6, 13);
        this.ResetButton.Name = "ResetButton";
        this.ResetButton.Size = new Size(160, 27);
        this.ResetButton.TabIndex = 91;
        this.ResetButton.Text = "Reset";
        this.ResetButton.UseVisualStyleBackColor = true;
        //
        // MainPanel
        //
        this.MainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.MainPanel.Location = new Point(6, 59);
        this.MainPanel.Name = "MainPanel";
        this.MainPanel.Size = new Size(492, 532);
        this.MainPanel.TabIndex = 88;
        //
        // AttachedObjectEditor
        //
        this.AutoScaleMode = AutoScaleMode.None;
        this.Controls.Add(this.groupBox);
        this.Name = "AttachedObjectEditor";
        this.Size = new Size(504, 597);
        this.groupBox.ResumeLayout(false);
        this.groupBox.PerformLayout();
        this.ResumeLayout(false);
    }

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

    void IUiDispatcher.SetAllowUpdate(bool value)
    {
        base.Enabled = value;
    }
}
