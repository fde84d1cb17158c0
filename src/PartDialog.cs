/*
 * Hosts an editor control, passed in through Post, inside a fixed-size dialog with a group box and
 * OK and Cancel buttons. The form is localized and configured as a dialog at construction. The
 * IFormHost members forward to the Form's own Show, Close, Invoke, IsHandleCreated and IsDisposed,
 * so callers can drive it through that interface. Post is what fills the empty group box and sets
 * the title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Dialogs and Popup Windows
/// </summary>
public sealed class PartDialog : FormBase, IMessageSink, IInteractive, IFormHost
{
    private System.ComponentModel.IContainer components;
    private ToolTip ToolTip1;
    private Button btnOk;
    private Button btnCancel;
    private GroupBox grpMain;

    /// <summary>
    /// constructor
    /// </summary>
    public PartDialog() : base(true, true, false)
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
        ControlHelper.LocalizeForm(this, ToolTip1);
        ControlHelper.ConfigureDialogForm(this);
    }
    private AttachedObjectEditor ItemControl { get; set; }
    /// <summary>
    /// show value editor
    /// </summary>
    /// <param name="item"></param>
    /// <param name="disableHide"></param>
    public void Post(ISettingsEditor item, string disableHide)
    {
        Text = ResourceStrings.PartDialogTitle() + " - " + disableHide;
        // The item is cast to AttachedObjectEditor through object, so passing any other
        // ISettingsEditor throws InvalidCastException here, before the title is shown.
        ItemControl = (AttachedObjectEditor)(object)item;
        ((Control)ItemControl).Dock = DockStyle.Fill;
        // Dock is set to Fill before the control is added, so the editor takes up the whole group
        // box area.
        grpMain.Controls.Add((Control)ItemControl);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// init components
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        ToolTip1 = new ToolTip(components);
        btnOk = new Button();
        btnCancel = new Button();
        grpMain = new GroupBox();
        SuspendLayout();
        //
        // btnOk
        //
        btnOk.DialogResult = DialogResult.OK;
        btnOk.Location = new Point(454, 669);
        btnOk.Name = "btnOk";
        btnOk.Size = new Size(140, 23);
        btnOk.TabIndex = 1;
        btnOk.Text = "OK";
        btnOk.UseVisualStyleBackColor = true;
        //
        // btnCancel
        //
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.Location = new Point(308, 669);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new Size(140, 23);
        btnCancel.TabIndex = 124;
        btnCancel.Text = "Cancel";
        btnCancel.UseVisualStyleBackColor = true;
        //
        // grpMain
        //
        grpMain.Location = new Point(9, 4);
        grpMain.Name = "grpMain";
        grpMain.Size = new Size(585, 659);
        grpMain.TabIndex = 125;
        grpMain.TabStop = false;
        //
        // PartDialog
        //
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new Size(606, 698);
        Controls.Add(grpMain);
        Controls.Add(btnCancel);
        Controls.Add(btnOk);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmPopupDialog";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "WindowHollowAdvanced";
        ResumeLayout(false);
    }
    #endregion

    void IFormHost.Show()
    {
        Show();
    }

    void IFormHost.Close()
    {
        Close();
    }

    /// <summary>
    /// Invoke runs the delegate on the form's UI thread and returns its result.
    /// </summary>
    object IFormHost.Invoke(Delegate method)
    {
        return Invoke(method);
    }

    bool IFormHost.IsHandleCreated()
    {
        return IsHandleCreated;
    }

    bool IFormHost.IsDisposed()
    {
        return IsDisposed;
    }
}
