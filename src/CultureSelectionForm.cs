/*
 * Dialog that lets the user pick a culture from a drop-down, view a list of page names with a
 * status line, and choose between two radio-button scopes, each with a description label. Outside
 * code drives it through explicit ILocalizationSettings and IFormHost members, which forward to
 * the public properties and to the Form's own Show, Close and Invoke. Event accessors hand
 * subscriptions straight to control events, so handlers receive the control, not the form, as
 * sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

public sealed class CultureSelectionForm : FormBase, ILocalizationSettings, IInteractive, IFormHost
{
    private IContainer components;
    private Button okButton;
    private ToolTip toolTip;
    private ComboBox cultureComboBox;
    private RadioButton currentRadioButton;
    private RadioButton defaultRadioButton;
    private Label currentDescriptionLabel;
    private Label defaultDescriptionLabel;
    private GroupBox languageGroupBox;
    private GroupBox scopeGroupBox;
    private GroupBox pagesGroupBox;
    private Label pagesLabel;
    private ListBox pagesListBox;
    private Label pageStatusLabel;

    public CultureSelectionForm()
    {
        InitializeComponent();
        ControlHelper.LocalizeForm(this, null);
        ControlHelper.ConfigureDialogForm(this);
        // The designer code creates the list disabled, so this line must stay after
        // InitializeComponent to take effect.
        pagesListBox.Enabled = true;
    }

    public List<CultureInfo> Cultures
    {
        set
        {
            // Items are CultureInfo objects, so the combo box shows the property named here rather
            // than ToString.
            cultureComboBox.DisplayMember = StringTable.lkx(-1394691883);
            foreach (CultureInfo culture in value)
            {
                cultureComboBox.Items.Add(culture);
            }
        }
    }

    public CultureInfo SelectedCulture
    {
        get
        {
            // The cast of a null SelectedItem yields null when nothing is selected.
            return (CultureInfo)cultureComboBox.SelectedItem;
        }
        set
        {
            cultureComboBox.SelectedItem = value;
        }
    }

    public event EventHandler SelectedCultureChanged
    {
        add
        {
            // Fires on every index change, including selections made in code through
            // SelectedCulture.
            cultureComboBox.SelectedIndexChanged += value;
        }
        remove
        {
            cultureComboBox.SelectedIndexChanged -= value;
        }
    }

    public void ApplyLocalizedText()
    {
        // Each control gets the same key the designer code assigned, passed through
        // FileTypeMapper.Localize, so calling this again after a culture change relabels these
        // controls.
        Text = FileTypeMapper.Localize(StringTable.lkx(-1394836859));
        pagesGroupBox.Text = FileTypeMapper.Localize(StringTable.lkx(-1394691901));
        pagesLabel.Text = FileTypeMapper.Localize(StringTable.lkx(-1394836793));
        scopeGroupBox.Text = FileTypeMapper.Localize(StringTable.lkx(-1394857810));
        currentRadioButton.Text = FileTypeMapper.Localize(StringTable.lkx(-1394814200));
        defaultRadioButton.Text = FileTypeMapper.Localize(StringTable.lkx(-1394808641));
        currentDescriptionLabel.Text = FileTypeMapper.Localize(StringTable.lkx(-1394814749));
        defaultDescriptionLabel.Text = FileTypeMapper.Localize(StringTable.lkx(-1394808681));
        okButton.Text = FileTypeMapper.Localize(StringTable.lkx(-1394813291));
    }

    public bool IsDefaultChecked
    {
        get
        {
            return defaultRadioButton.Checked;
        }
        set
        {
            defaultRadioButton.Checked = value;
            // Both radio buttons share scopeGroupBox, so checking the default one unchecks the
            // current one before these colors are read. For example, true gives a black default
            // label and a gray current label. False unchecks the default button without checking
            // the other, so both labels turn gray.
            currentDescriptionLabel.ForeColor = currentRadioButton.Checked ? Color.Black : Color.Gray;
            defaultDescriptionLabel.ForeColor = defaultRadioButton.Checked ? Color.Black : Color.Gray;
        }
    }

    public event EventHandler ScopeChanged
    {
        add
        {
            // Switching scope changes both buttons, so a handler added here usually runs twice per
            // switch, once for each button.
            defaultRadioButton.CheckedChanged += value;
            currentRadioButton.CheckedChanged += value;
        }
        remove
        {
            defaultRadioButton.CheckedChanged -= value;
            currentRadioButton.CheckedChanged -= value;
        }
    }

    public List<string> Pages
    {
        set
        {
            // The list is cleared before refilling, so repeated calls replace the names. A null
            // list throws in the loop after the clear.
            pagesListBox.Items.Clear();
            foreach (string page in value)
            {
                pagesListBox.Items.Add(page);
            }
        }
    }

    public int SelectedPageIndex
    {
        get
        {
            return pagesListBox.SelectedIndex;
        }
        set
        {
            // -1 clears the selection. Other values outside the item range make the ListBox throw.
            pagesListBox.SelectedIndex = value;
        }
    }

    public string PageStatus
    {
        set
        {
            pageStatusLabel.Text = value;
        }
    }

    /// <summary>
    /// These explicit members let a controller work only through ILocalizationSettings. Each one
    /// forwards to the matching public property or event.
    /// </summary>
    void ILocalizationSettings.SetAvailableLanguages(List<CultureInfo> languages) => Cultures = languages;

    CultureInfo ILocalizationSettings.GetSelectedLanguage() => SelectedCulture;

    void ILocalizationSettings.SetSelectedLanguage(CultureInfo language) => SelectedCulture = language;

    void ILocalizationSettings.SetItemNames(List<string> names) => Pages = names;

    void ILocalizationSettings.SetStatusText(string text) => PageStatus = text;

    void ILocalizationSettings.SetLanguageChangedHandler(EventHandler handler) => SelectedCultureChanged += handler;

    protected override void Dispose(bool disposing)
    {
        // components owns the ToolTip, so disposing it also releases the tooltip.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Layout is suspended while controls are built and nested in the three group boxes. The pages
    /// list starts disabled and the default radio button starts checked.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        okButton = new Button();
        toolTip = new ToolTip(components);
        cultureComboBox = new ComboBox();
        currentRadioButton = new RadioButton();
        defaultRadioButton = new RadioButton();
        currentDescriptionLabel = new Label();
        defaultDescriptionLabel = new Label();
        languageGroupBox = new GroupBox();
        scopeGroupBox = new GroupBox();
        pagesGroupBox = new GroupBox();
        pageStatusLabel = new Label();
        pagesLabel = new Label();
        pagesListBox = new ListBox();
        languageGroupBox.SuspendLayout();
        scopeGroupBox.SuspendLayout();
        pagesGroupBox.SuspendLayout();
        SuspendLayout();
        okButton.DialogResult = DialogResult.OK;
        okButton.Location = new Point(275, 446);
        okButton.Name = StringTable.lkx(-1394774814);
        okButton.Size = new Size(139, 23);
        okButton.TabIndex = 11;
        okButton.Text = StringTable.lkx(-1394813291);
        okButton.UseVisualStyleBackColor = true;
        cultureComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        cultureComboBox.FormattingEnabled = true;
        cultureComboBox.Location = new Point(16, 29);
        cultureComboBox.Name = StringTable.lkx(-1394691916);
        cultureComboBox.Size = new Size(364, 21);
        cultureComboBox.TabIndex = 15;
        currentRadioButton.AutoSize = true;
        currentRadioButton.Cursor = Cursors.Hand;
        currentRadioButton.Location = new Point(16, 29);
        currentRadioButton.Name = StringTable.lkx(-1394691923);
        currentRadioButton.Size = new Size(93, 17);
        currentRadioButton.TabIndex = 18;
        currentRadioButton.Text = StringTable.lkx(-1394814200);
        currentRadioButton.UseVisualStyleBackColor = true;
        defaultRadioButton.AutoSize = true;
        defaultRadioButton.Checked = true;
        defaultRadioButton.Cursor = Cursors.Hand;
        defaultRadioButton.Location = new Point(207, 29);
        defaultRadioButton.Name = StringTable.lkx(-1394691962);
        defaultRadioButton.Size = new Size(116, 17);
        defaultRadioButton.TabIndex = 19;
        defaultRadioButton.TabStop = true;
        defaultRadioButton.Text = StringTable.lkx(-1394808641);
        defaultRadioButton.UseVisualStyleBackColor = true;
        currentDescriptionLabel.Cursor = Cursors.Hand;
        currentDescriptionLabel.ForeColor = SystemColors.ControlText;
        currentDescriptionLabel.Location = new Point(13, 58);
        currentDescriptionLabel.Name = StringTable.lkx(-1394691972);
        currentDescriptionLabel.Size = new Size(172, 99);
        currentDescriptionLabel.TabIndex = 20;
        currentDescriptionLabel.Text = StringTable.lkx(-1394814749);
        defaultDescriptionLabel.Cursor = Cursors.Hand;
        defaultDescriptionLabel.ForeColor = SystemColors.ControlText;
        defaultDescriptionLabel.Location = new Point(204, 58);
        defaultDescriptionLabel.Name = StringTable.lkx(-1394692009);
        defaultDescriptionLabel.Size = new Size(176, 99);
        defaultDescriptionLabel.TabIndex = 21;
        defaultDescriptionLabel.Text = StringTable.lkx(-1394808681);
        languageGroupBox.Controls.Add(cultureComboBox);
        languageGroupBox.Location = new Point(15, 13);
        languageGroupBox.Name = StringTable.lkx(-1394777559);
        languageGroupBox.Size = new Size(399, 68);
        languageGroupBox.TabIndex = 22;
        languageGroupBox.TabStop = false;
        languageGroupBox.Text = StringTable.lkx(-1394856312);
        scopeGroupBox.Controls.Add(currentRadioButton);
        scopeGroupBox.Controls.Add(defaultRadioButton);
        scopeGroupBox.Controls.Add(defaultDescriptionLabel);
        scopeGroupBox.Controls.Add(currentDescriptionLabel);
        scopeGroupBox.Location = new Point(15, 263);
        scopeGroupBox.Name = StringTable.lkx(-1394777777);
        scopeGroupBox.Size = new Size(399, 177);
        scopeGroupBox.TabIndex = 23;
        scopeGroupBox.TabStop = false;
        scopeGroupBox.Text = StringTable.lkx(-1394857810);
        pagesGroupBox.Controls.Add(pageStatusLabel);
        pagesGroupBox.Controls.Add(pagesLabel);
        pagesGroupBox.Controls.Add(pagesListBox);
        pagesGroupBox.Location = new Point(15, 87);
        pagesGroupBox.Name = StringTable.lkx(-1394774351);
        pagesGroupBox.Size = new Size(399, 170);
        pagesGroupBox.TabIndex = 24;
        pagesGroupBox.TabStop = false;
        pagesGroupBox.Text = StringTable.lkx(-1394691901);
        pageStatusLabel.Cursor = Cursors.Hand;
        pageStatusLabel.ForeColor = SystemColors.ControlText;
        pageStatusLabel.Location = new Point(15, 146);
        pageStatusLabel.Name = StringTable.lkx(-1394777887);
        pageStatusLabel.Size = new Size(365, 21);
        pageStatusLabel.TabIndex = 22;
        pageStatusLabel.Text = StringTable.lkx(-1394775463);
        pagesLabel.Cursor = Cursors.Hand;
        pagesLabel.ForeColor = SystemColors.ControlText;
        pagesLabel.Location = new Point(13, 26);
        pagesLabel.Name = StringTable.lkx(-1394776774);
        pagesLabel.Size = new Size(367, 18);
        pagesLabel.TabIndex = 21;
        pagesLabel.Text = StringTable.lkx(-1394836793);
        pagesListBox.Enabled = false;
        pagesListBox.FormattingEnabled = true;
        pagesListBox.Location = new Point(16, 47);
        pagesListBox.Name = StringTable.lkx(-1394692017);
        pagesListBox.Size = new Size(364, 95);
        pagesListBox.TabIndex = 0;
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new Size(426, 478);
        Controls.Add(pagesGroupBox);
        Controls.Add(scopeGroupBox);
        Controls.Add(languageGroupBox);
        Controls.Add(okButton);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = StringTable.lkx(-1394692063);
        StartPosition = FormStartPosition.CenterScreen;
        Text = StringTable.lkx(-1394836859);
        languageGroupBox.ResumeLayout(false);
        scopeGroupBox.ResumeLayout(false);
        scopeGroupBox.PerformLayout();
        pagesGroupBox.ResumeLayout(false);
        ResumeLayout(false);
    }

    void IFormHost.Show()
    {
        Show();
    }

    void IFormHost.Close()
    {
        Close();
    }

    object IFormHost.Invoke(Delegate method)
    {
        // Control.Invoke runs the delegate on the UI thread and blocks until it returns. It needs
        // a created handle, which callers can check with IsHandleCreated.
        return Invoke(method);
    }

    bool IFormHost.IsHandleCreated()
    {
        return base.IsHandleCreated;
    }

    bool IFormHost.IsDisposed()
    {
        return base.IsDisposed;
    }
}
