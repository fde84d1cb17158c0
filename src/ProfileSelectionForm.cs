/*
 * Presents a dialog that outside code drives only through small getter, setter and
 * event-subscription methods, without touching the WinForms controls directly. Each text box, the
 * combo box of profile titles, the three radio options, the checkbox, the progress bar and the
 * labels maps to one accessor. Button clicks and combo selection changes are forwarded as
 * subscribable events. The form keeps no state beyond its controls.
 */
using MiteZa.ui;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public sealed class ProfileSelectionForm : FormBase, INanoDlpSettings, IInteractive, IFormHost
{
    /// <summary>
    /// The controls are built by InitializeComponent before the form is passed to the ControlHelper
    /// calls, so those calls receive a complete form.
    /// </summary>
    public ProfileSelectionForm() : base(true, true, false)
    {
        InitializeComponent();

        ControlHelper.LocalizeForm(this, null);

        ControlHelper.ConfigureDialogForm(this);
    }

    public void SetAddress(string value) => BTN_Runonce.Text = value;
    public void SetVerbose(bool value) => TB_Profile.Enabled = value;
    public void SetCompression(bool value) { TB_DefaultFile.Enabled = value; RBTN_DefaultNetwork.Enabled = value; }
    public void SetLogging(bool value) { BTN_Runonce.Enabled = value; BTN_Printing.Enabled = value; GB_Printer.Enabled = value; }
    /// <summary>
    /// Because each child is enabled explicitly, SetVisible(true) also re-enables the boxes and
    /// radio button that SetVerbose or SetCompression turned off, so those must be called after it.
    /// </summary>
    public void SetVisible(bool value) { GB_Printer.Enabled = value; foreach (Control item in GB_Printer.Controls) item.Enabled = value; }
    public void AddLoaded(EventHandler value) => BTN_Printing.Click += value;
    public void RemoveLoaded(EventHandler value) => BTN_Printing.Click -= value;
    public void AddShown(EventHandler value) => Shown += value;
    public void AddClosed(EventHandler value) => Closed += value;
    public void SetRetryEnabled(bool value) => BTN_Printing.Enabled = value;
    public string GetDescription() => TB_Filename.Text;
    public void SetDescription(string value) => TB_Filename.Text = value;
    /// <summary>
    /// Clearing the items resets the selection to -1, and selecting index 0 then raises
    /// SelectedIndexChanged, so handlers added through AddConnected run when a non-empty list
    /// loads.
    /// </summary>
    public void SetProfiles(List<NanoDLPProfile> value) { CMB_Printers.Items.Clear(); foreach (var item in value) CMB_Printers.Items.Add(item.Title); if (value.Count > 0) CMB_Printers.SelectedIndex = 0; }
    /// <summary>
    /// Returns the selected position, not a count: after three titles load it returns 0, and with
    /// no items it returns -1.
    /// </summary>
    public int GetProfileCount() { if (CMB_Printers.Items.Count > 0) return CMB_Printers.SelectedIndex; return -1; }
    public string GetToken() => TB_Profile.Text;
    public void SetToken(string value) => TB_Profile.Text = value;
    public string GetUrl() => TB_DefaultFile.Text;
    public void SetUrl(string value) => TB_DefaultFile.Text = value;
    /// <summary>
    /// ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum to Maximum, which stays
    /// at the default 0 to 100 because neither is set here.
    /// </summary>
    public void SetTimeout(int value) => PB_DefaultFile.Value = value;
    public void SetIgnoreErrors(bool value) => PB_DefaultFile.Visible = value;
    public bool IsBusy() => CHK_RequirePrintButton.Checked;
    public void SetBusy(bool value) => CHK_RequirePrintButton.Checked = value;
    public void SetPassword(string value) => LB_PrinterBrand.Text = value;
    public void SetApiKey(string value) => LB_DefaultFile.Text = value;
    public string GetName() => Text;
    public void SetName(string value) => Text = value;
    public bool IsEnabled() => RBTN_DefaultNetwork.Checked;
    /// <summary>
    /// Each of the three radio setters checks its own option and clears the other two, so exactly
    /// one is checked afterwards.
    /// </summary>
    public void SetEnabled(bool value) { RBTN_DefaultNetwork.Checked = true; RBTN_DefaultUSB.Checked = false; RBTN_DefaultInternal.Checked = false; }
    public bool IsAutoSync() => RBTN_DefaultInternal.Checked;
    public void SetAutoSync(bool value) { RBTN_DefaultNetwork.Checked = false; RBTN_DefaultUSB.Checked = false; RBTN_DefaultInternal.Checked = true; }
    public bool IsSecure() => RBTN_DefaultUSB.Checked;
    public void SetSecure(bool value) { RBTN_DefaultNetwork.Checked = false; RBTN_DefaultUSB.Checked = true; RBTN_DefaultInternal.Checked = false; }
    public void AddStarted(EventHandler value) => BTN_Runonce.Click += value;
    public void RemoveStarted(EventHandler value) => BTN_Runonce.Click -= value;
    public void AddConnected(EventHandler value) => CMB_Printers.SelectedIndexChanged += value;
    public void RemoveConnected(EventHandler value) => CMB_Printers.SelectedIndexChanged -= value;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.GB_JSONFile = new GroupBox();
        this.LB_PrinterBrand = new Label();
        this.BTN_Runonce = new Button();
        this.CMB_Printers = new ComboBox();
        this.LB_Printer = new Label();
        this.TB_Filename = new TextBox();
        this.LB_Filename = new Label();
        this.GB_Printer = new GroupBox();
        this.RBTN_DefaultInternal = new RadioButton();
        this.TB_Profile = new TextBox();
        this.LB_Profile = new Label();
        this.CHK_RequirePrintButton = new CheckBox();
        this.RBTN_DefaultUSB = new RadioButton();
        this.RBTN_DefaultNetwork = new RadioButton();
        this.TB_DefaultFile = new TextBox();
        this.BTN_Cancel = new Button();
        this.BTN_Printing = new Button();
        this.LB_DefaultFile = new Label();
        this.PB_DefaultFile = new ProgressBar();
        this.GB_JSONFile.SuspendLayout();
        this.GB_Printer.SuspendLayout();
        this.SuspendLayout();
        // 
        // GB_JSONFile
        // 
        this.GB_JSONFile.Controls.Add(this.LB_PrinterBrand);
        this.GB_JSONFile.Controls.Add(this.BTN_Runonce);
        this.GB_JSONFile.Controls.Add(this.CMB_Printers);
        this.GB_JSONFile.Controls.Add(this.LB_Printer);
        this.GB_JSONFile.Controls.Add(this.TB_Filename);
        this.GB_JSONFile.Controls.Add(this.LB_Filename);
        this.GB_JSONFile.Location = new System.Drawing.Point(12, 5);
        this.GB_JSONFile.Name = "GB_JSONFile";
        this.GB_JSONFile.Size = new System.Drawing.Size(522, 105);
        this.GB_JSONFile.TabIndex = 0;
        this.GB_JSONFile.TabStop = false;
        this.GB_JSONFile.Text = "JSON File";
        // 
        // LB_PrinterBrand
        // 
        this.LB_PrinterBrand.AutoSize = true;
        this.LB_PrinterBrand.Location = new System.Drawing.Point(216, 79);
        this.LB_PrinterBrand.Name = "LB_PrinterBrand";
        this.LB_PrinterBrand.Size = new System.Drawing.Size(133, 13);
        this.LB_PrinterBrand.TabIndex = 5;
        this.LB_PrinterBrand.Text = "Switching Destination API";
        // 
        // BTN_Runonce
        // 
        this.BTN_Runonce.Location = new System.Drawing.Point(443, 50);
        this.BTN_Runonce.Name = "BTN_Runonce";
        this.BTN_Runonce.Size = new System.Drawing.Size(73, 23);
        this.BTN_Runonce.TabIndex = 4;
        this.BTN_Runonce.Text = "Run once";
        this.BTN_Runonce.UseVisualStyleBackColor = true;
        // 
        // CMB_Printers
        // 
        this.CMB_Printers.DropDownStyle = ComboBoxStyle.DropDownList;
        this.CMB_Printers.FormattingEnabled = true;
        this.CMB_Printers.Location = new System.Drawing.Point(216, 51);
        this.CMB_Printers.Name = "CMB_Printers";
        this.CMB_Printers.Size = new System.Drawing.Size(221, 21);
        this.CMB_Printers.TabIndex = 3;
        // 
        // LB_Printer
        // 
        this.LB_Printer.AutoSize = true;
        this.LB_Printer.Location = new System.Drawing.Point(11, 54);
        this.LB_Printer.Name = "LB_Printer";
        this.LB_Printer.Size = new System.Drawing.Size(88, 13);
        this.LB_Printer.TabIndex = 2;
        this.LB_Printer.Text = "NanoDLP Profile";
        // 
        // TB_Filename
        // 
        this.TB_Filename.Location = new System.Drawing.Point(216, 21);
        this.TB_Filename.Name = "TB_Filename";
        this.TB_Filename.Size = new System.Drawing.Size(300, 20);
        this.TB_Filename.TabIndex = 1;
        // 
        // LB_Filename
        // 
        this.LB_Filename.AutoSize = true;
        this.LB_Filename.Location = new System.Drawing.Point(11, 24);
        this.LB_Filename.Name = "LB_Filename";
        this.LB_Filename.Size = new System.Drawing.Size(142, 13);
        this.LB_Filename.TabIndex = 0;
        this.LB_Filename.Text = "Default JSON file destination";
        // 
        // GB_Printer
        // 
        this.GB_Printer.Controls.Add(this.RBTN_DefaultInternal);
        this.GB_Printer.Controls.Add(this.TB_Profile);
        this.GB_Printer.Controls.Add(this.LB_Profile);
        this.GB_Printer.Controls.Add(this.CHK_RequirePrintButton);
        this.GB_Printer.Controls.Add(this.RBTN_DefaultUSB);
        this.GB_Printer.Controls.Add(this.RBTN_DefaultNetwork);
        this.GB_Printer.Controls.Add(this.TB_DefaultFile);
        this.GB_Printer.Location = new System.Drawing.Point(12, 116);
        this.GB_Printer.Name = "GB_Printer";
        this.GB_Printer.Size = new System.Drawing.Size(522, 180);
        this.GB_Printer.TabIndex = 1;
        this.GB_Printer.TabStop = false;
        this.GB_Printer.Text = "Printer stuff";
        // 
        // RBTN_DefaultInternal
        // 
        this.RBTN_DefaultInternal.AutoSize = true;
        this.RBTN_DefaultInternal.Location = new System.Drawing.Point(14, 102);
        this.RBTN_DefaultInternal.Name = "RBTN_DefaultInternal";
        this.RBTN_DefaultInternal.Size = new System.Drawing.Size(123, 17);
        this.RBTN_DefaultInternal.TabIndex = 10;
        this.RBTN_DefaultInternal.TabStop = true;
        this.RBTN_DefaultInternal.Text = "Direct Control (Ø28)";
        this.RBTN_DefaultInternal.UseVisualStyleBackColor = true;
        // 
        // TB_Profile
        // 
        this.TB_Profile.Location = new System.Drawing.Point(216, 19);
        this.TB_Profile.Name = "TB_Profile";
        this.TB_Profile.Size = new System.Drawing.Size(300, 20);
        this.TB_Profile.TabIndex = 9;
        // 
        // LB_Profile
        // 
        this.LB_Profile.AutoSize = true;
        this.LB_Profile.Location = new System.Drawing.Point(11, 22);
        this.LB_Profile.Name = "LB_Profile";
        this.LB_Profile.Size = new System.Drawing.Size(70, 13);
        this.LB_Profile.TabIndex = 8;
        this.LB_Profile.Text = "L291 Profile";
        // 
        // CHK_RequirePrintButton
        // 
        this.CHK_RequirePrintButton.AutoSize = true;
        this.CHK_RequirePrintButton.Location = new System.Drawing.Point(14, 135);
        this.CHK_RequirePrintButton.Name = "CHK_RequirePrintButton";
        this.CHK_RequirePrintButton.Size = new System.Drawing.Size(113, 17);
        this.CHK_RequirePrintButton.TabIndex = 6;
        this.CHK_RequirePrintButton.Text = "Require print button";
        this.CHK_RequirePrintButton.UseVisualStyleBackColor = true;
        // 
        // RBTN_DefaultUSB
        // 
        this.RBTN_DefaultUSB.AutoSize = true;
        this.RBTN_DefaultUSB.Location = new System.Drawing.Point(14, 75);
        this.RBTN_DefaultUSB.Name = "RBTN_DefaultUSB";
        this.RBTN_DefaultUSB.Size = new System.Drawing.Size(120, 17);
        this.RBTN_DefaultUSB.TabIndex = 5;
        this.RBTN_DefaultUSB.TabStop = true;
        this.RBTN_DefaultUSB.Text = "Direct Control (COM)";
        this.RBTN_DefaultUSB.UseVisualStyleBackColor = true;
        // 
        // RBTN_DefaultNetwork
        // 
        this.RBTN_DefaultNetwork.AutoSize = true;
        this.RBTN_DefaultNetwork.Location = new System.Drawing.Point(14, 48);
        this.RBTN_DefaultNetwork.Name = "RBTN_DefaultNetwork";
        this.RBTN_DefaultNetwork.Size = new System.Drawing.Size(111, 17);
        this.RBTN_DefaultNetwork.TabIndex = 4;
        this.RBTN_DefaultNetwork.TabStop = true;
        this.RBTN_DefaultNetwork.Text = "NanoDLP (REST)";
        this.RBTN_DefaultNetwork.UseVisualStyleBackColor = true;
        // 
        // TB_DefaultFile
        // 
        this.TB_DefaultFile.Location = new System.Drawing.Point(216, 45);
        this.TB_DefaultFile.Name = "TB_DefaultFile";
        this.TB_DefaultFile.Size = new System.Drawing.Size(300, 20);
        this.TB_DefaultFile.TabIndex = 3;
        // 
        // BTN_Cancel
        // 
        this.BTN_Cancel.DialogResult = DialogResult.Cancel;
        this.BTN_Cancel.Location = new System.Drawing.Point(12, 335);
        this.BTN_Cancel.Name = "BTN_Cancel";
        this.BTN_Cancel.Size = new System.Drawing.Size(81, 23);
        this.BTN_Cancel.TabIndex = 3;
        this.BTN_Cancel.Text = "Cancel";
        this.BTN_Cancel.UseVisualStyleBackColor = true;
        // 
        // BTN_Printing
        // 
        this.BTN_Printing.Location = new System.Drawing.Point(382, 335);
        this.BTN_Printing.Name = "BTN_Printing";
        this.BTN_Printing.Size = new System.Drawing.Size(152, 23);
        this.BTN_Printing.TabIndex = 2;
        this.BTN_Printing.Text = "Start printing";
        this.BTN_Printing.UseVisualStyleBackColor = true;
        // 
        // LB_DefaultFile
        // 
        this.LB_DefaultFile.AutoSize = true;
        this.LB_DefaultFile.Location = new System.Drawing.Point(99, 340);
        this.LB_DefaultFile.Name = "LB_DefaultFile";
        this.LB_DefaultFile.Size = new System.Drawing.Size(35, 13);
        this.LB_DefaultFile.TabIndex = 6;
        this.LB_DefaultFile.Text = "label3";
        // 
        // PB_DefaultFile
        // 
        this.PB_DefaultFile.Location = new System.Drawing.Point(12, 302);
        this.PB_DefaultFile.Name = "PB_DefaultFile";
        this.PB_DefaultFile.Size = new System.Drawing.Size(522, 23);
        this.PB_DefaultFile.TabIndex = 7;
        // 
        // ProfileSelectionForm
        // 
        this.AutoScaleMode = AutoScaleMode.None;
        this.ClientSize = new System.Drawing.Size(546, 366);
        this.Controls.Add(this.PB_DefaultFile);
        this.Controls.Add(this.LB_DefaultFile);
        this.Controls.Add(this.BTN_Cancel);
        this.Controls.Add(this.BTN_Printing);
        this.Controls.Add(this.GB_Printer);
        this.Controls.Add(this.GB_JSONFile);
        this.Name = "GarleRio";
        this.Text = "Create GarleRio toolpath";
        this.GB_JSONFile.ResumeLayout(false);
        this.GB_JSONFile.PerformLayout();
        this.GB_Printer.ResumeLayout(false);
        this.GB_Printer.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    System.ComponentModel.IContainer components;
    /// <summary>
    /// These control fields are created and laid out in InitializeComponent, and the accessor
    /// methods above are the only way outside code reaches them.
    /// </summary>
    GroupBox GB_JSONFile;
    Label LB_PrinterBrand;
    Button BTN_Runonce;
    ComboBox CMB_Printers;
    Label LB_Printer;
    TextBox TB_Filename;
    Label LB_Filename;
    GroupBox GB_Printer;
    CheckBox CHK_RequirePrintButton;
    RadioButton RBTN_DefaultUSB;
    RadioButton RBTN_DefaultNetwork;
    TextBox TB_DefaultFile;
    TextBox TB_Profile;
    Label LB_Profile;
    Button BTN_Cancel;
    Button BTN_Printing;
    Label LB_DefaultFile;
    ProgressBar PB_DefaultFile;
    RadioButton RBTN_DefaultInternal;

    /// <summary>
    /// These explicit implementations forward to the Form members, and Invoke runs the delegate on
    /// the thread that owns the form's handle.
    /// </summary>
    void IFormHost.Show() => Show();
    void IFormHost.Close() => Close();
    object IFormHost.Invoke(Delegate a) => Invoke(a);
    bool IFormHost.IsHandleCreated() => IsHandleCreated;
    bool IFormHost.IsDisposed() => IsDisposed;
}
