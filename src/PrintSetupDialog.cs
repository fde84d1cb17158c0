/*
 * Defines a fixed-size dialog where the user picks a machine and a print profile from two
 * drop-down lists, sees a preview image and a text label, and confirms with OK. Callers fill each
 * list through its setter, read the chosen items back, and attach selection-change handlers
 * through add and remove methods. Those methods pass the handlers straight to the combo boxes. The
 * interface members at the end forward show, close, invoke and handle or disposed checks to the
 * underlying form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MiteZa.fsettings;
using SkiaSharp;

[FlagAttribute2(0)]
[FlagAttribute(1)]
public sealed class PrintSetupDialog : FormBase, IMachineProfileView, IInteractive, IFormHost
{
    [FlagAttribute2(0)]
    private System.ComponentModel.IContainer components;
    [FlagAttribute2(0)]
    private System.Windows.Forms.Button btn_ok;
    [FlagAttribute2(0)]
    private ToolTip toolTip_s;
    [FlagAttribute2(0)]
    private ComboBox comboBox_Machines;
    [FlagAttribute2(0)]
    private Label label1;
    [FlagAttribute2(0)]
    private Label label2;
    [FlagAttribute2(0)]
    private ComboBox combox_parameter;
    [FlagAttribute2(0)]
    private PictureBox pictureBox_machine;
    [FlagAttribute2(0)]
    private Label label4;
    [FlagAttribute2(0)]
    private ColorStripControl splitter1;

    /// <summary>
    /// Language and theme are applied after InitializeComponent, because they work on the controls
    /// it creates.
    /// </summary>
    public PrintSetupDialog() : base(true, true, false)
    {
        this.InitializeComponent();
        ControlHelper.SetControlLang(this, null);
        ControlHelper.ApplyTheme(this);
    }
    public void SetMachines(List<Machine> machineDatas)
    {
        this.comboBox_Machines.Items.Clear();
        this.comboBox_Machines.DisplayMember = StringTable.Get(-1394860708);
        foreach(var v in machineDatas)
        {
            this.comboBox_Machines.Items.Add(v);
        }
        // Setting SelectedIndex raises SelectedIndexChanged, so handlers already attached fire
        // here; an empty list leaves nothing selected.
        if (machineDatas.Count > 0)
        {
            this.comboBox_Machines.SelectedIndex = 0;
        }
    }
    public Machine GetMachine()
    {
        // The cast relies on every item being a Machine, which SetMachines ensures.
        return (Machine)this.comboBox_Machines.SelectedItem;
    }
    public void SetMachine(Machine machine)
    {
        this.comboBox_Machines.SelectedItem = machine;
    }
    public PrintProfile GetProfile()
    {
        return (PrintProfile)this.combox_parameter.SelectedItem;
    }
    public void SetProfile(PrintProfile profile)
    {
        this.combox_parameter.SelectedItem = profile;
    }
    public void SetProfiles(List<PrintProfile> printProfiles)
    {
        this.combox_parameter.Items.Clear();
        this.combox_parameter.DisplayMember = StringTable.Get(-1394783312);
        foreach (var v in printProfiles)
        {
            this.combox_parameter.Items.Add(v);
        }
        if (printProfiles.Count > 0)
        {
            this.combox_parameter.SelectedIndex = 0;
        }
    }
    public void SetPreview(SKBitmap image)
    {
        // The white backdrop shows around the image, which the designer sets to be centred, not
        // scaled, in the 150x150 box.
        this.pictureBox_machine.BackColor = Color.White;
        // The SkiaSharp bitmap is converted because a PictureBox shows System.Drawing images, not
        // SKBitmap.
        this.pictureBox_machine.Image = ControlHelper.ToBitmap(image);
    }
    public void SetLabel(string name)
    {
        this.label4.Text = name;
    }

    /// <summary>
    /// Handlers attach directly to the combo box event, so they also run for selection changes made
    /// by SetMachines and SetMachine.
    /// </summary>
    public void AddMachineChanged(EventHandler handler)
    {
        this.comboBox_Machines.SelectedIndexChanged += handler;
    }
    public void RemoveMachineChanged(EventHandler handler)
    {
        this.comboBox_Machines.SelectedIndexChanged -= handler;
    }

    public void AddProfileChanged(EventHandler handler)
    {
        this.combox_parameter.SelectedIndexChanged += handler;
    }
    public void RemoveProfileChanged(EventHandler handler)
    {
        this.combox_parameter.SelectedIndexChanged -= handler;
    }
    protected override void Dispose(bool disposing)
    {
        // components owns the tooltip created in InitializeComponent, so disposing it releases the
        // tooltip along with the form.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Windows 窗体设计器生成的代码
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintSetupDialog));
        this.btn_ok = new System.Windows.Forms.Button();
        this.toolTip_s = new System.Windows.Forms.ToolTip(this.components);
        this.comboBox_Machines = new System.Windows.Forms.ComboBox();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.combox_parameter = new System.Windows.Forms.ComboBox();
        this.pictureBox_machine = new System.Windows.Forms.PictureBox();
        this.label4 = new System.Windows.Forms.Label();
        this.splitter1 = new ColorStripControl();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox_machine)).BeginInit();
        this.SuspendLayout();
        // 
        // btn_ok
        // 
        this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btn_ok.Location = new System.Drawing.Point(261, 183);
        this.btn_ok.Name = "btn_ok";
        this.btn_ok.Size = new System.Drawing.Size(150, 23);
        this.btn_ok.TabIndex = 11;
        this.btn_ok.Text = "OK";
        this.btn_ok.UseVisualStyleBackColor = true;
        // 
        // comboBox_Machines
        // 
        this.comboBox_Machines.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBox_Machines.FormattingEnabled = true;
        this.comboBox_Machines.Location = new System.Drawing.Point(15, 30);
        this.comboBox_Machines.Name = "comboBox_Machines";
        this.comboBox_Machines.Size = new System.Drawing.Size(230, 21);
        this.comboBox_Machines.TabIndex = 15;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.Location = new System.Drawing.Point(12, 14);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(55, 13);
        this.label1.TabIndex = 16;
        this.label1.Text = "Machine";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label2.Location = new System.Drawing.Point(12, 66);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(136, 13);
        this.label2.TabIndex = 18;
        this.label2.Text = "Resolution Parameters";
        // 
        // combox_parameter
        // 
        this.combox_parameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.combox_parameter.FormattingEnabled = true;
        this.combox_parameter.Location = new System.Drawing.Point(15, 82);
        this.combox_parameter.Name = "combox_parameter";
        this.combox_parameter.Size = new System.Drawing.Size(230, 21);
        this.combox_parameter.TabIndex = 17;
        // 
        // pictureBox_machine
        // 
        this.pictureBox_machine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pictureBox_machine.Location = new System.Drawing.Point(261, 14);
        this.pictureBox_machine.Name = "pictureBox_machine";
        this.pictureBox_machine.Size = new System.Drawing.Size(150, 150);
        this.pictureBox_machine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
        this.pictureBox_machine.TabIndex = 19;
        this.pictureBox_machine.TabStop = false;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label4.Location = new System.Drawing.Point(13, 132);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(119, 13);
        this.label4.TabIndex = 20;
        this.label4.Text = "LChaoS 4 mono";
        // 
        // splitter1
        // 
        this.splitter1.SetLineColor(System.Drawing.Color.LightGray);
        this.splitter1.Location = new System.Drawing.Point(16, 170);
        this.splitter1.Name = "splitter1";
        this.splitter1.Size = new System.Drawing.Size(395, 11);
        this.splitter1.TabIndex = 21;
        this.splitter1.Text = "splitter1";
        // 
        // PrintSetupDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.ClientSize = new System.Drawing.Size(426, 217);
        this.Controls.Add(this.splitter1);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.pictureBox_machine);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.combox_parameter);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.comboBox_Machines);
        this.Controls.Add(this.btn_ok);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "PrinterConfigForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Printer Configs";
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox_machine)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// Explicit implementations let code holding only IFormHost drive the form; each forwards to
    /// the Form member of the same name.
    /// </summary>
    void IFormHost.Show()
    {
        this.Show();
    }

    void IFormHost.Close()
    {
        this.Close();
    }

    /// <summary>
    /// Runs the delegate on the thread that owns the form's handle and returns its result.
    /// </summary>
    object IFormHost.Invoke(Delegate method)
    {
        return this.Invoke(method);
    }

    /// <summary>
    /// Lets callers check first, since Invoke needs a created handle.
    /// </summary>
    bool IFormHost.IsHandleCreated()
    {
        return this.IsHandleCreated;
    }

    bool IFormHost.IsDisposed()
    {
        return this.IsDisposed;
    }
}
