/*
 * Shows a caption and message above four buttons. Each click handler stores a ChoiceResult and
 * closes the form, so a caller reads the answer through GetResult once the form has closed. The
 * buttons map Print to Ok, Echo to Ignore, Retry to Retry and Cancel to Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class ChoiceDialog : FormBase
{
    private IContainer components;

    Button buttonPrint;
    Button buttonCancel;
    Button buttonRetry;
    Button buttonEcho;
    Label label6;

    public ChoiceDialog(string caption, string message) : base(false, false, false)
    {
        InitializeComponent();
        ControlHelper.apply(this);
        ControlHelper.setOnBack(this, null);

        // These are set after InitializeComponent, because the designer code assigns its own title
        // and label text, which would otherwise stay.
        Text = caption;
        label6.Text = message;
    }

    /// <summary>
    /// Stays at default(ChoiceResult) when the form is closed without a button click, such as from
    /// the title bar.
    /// </summary>
    ChoiceResult result;

    public ChoiceResult GetResult()
    {
        return result;
    }

    public void SetResult(ChoiceResult value)
    {
        result = value;
    }

    void OpenSocket_Click(object sender, EventArgs e)
    {
        SetResult(ChoiceResult.Ok);
        Close();
    }

    void Button3_Click(object sender, EventArgs e)
    {
        SetResult(ChoiceResult.Ignore);
        Close();
    }

    void ButtonRetry_Click(object sender, EventArgs e)
    {
        SetResult(ChoiceResult.Retry);
        Close();
    }

    void ClearQuery_Click(object sender, EventArgs e)
    {
        SetResult(ChoiceResult.Cancel);
        Close();
    }

    #region Windows Form Designer generated code
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChoiceDialog));
        buttonPrint = new System.Windows.Forms.Button();
        label6 = new System.Windows.Forms.Label();
        buttonCancel = new System.Windows.Forms.Button();
        buttonRetry = new System.Windows.Forms.Button();
        buttonEcho = new System.Windows.Forms.Button();
        SuspendLayout();
        // 
        // buttonPrint
        // 
        buttonPrint.Location = new Point(186, 88);
        buttonPrint.Name = "buttonPrint";
        buttonPrint.Size = new Size(81, 23);
        buttonPrint.TabIndex = 0;
        buttonPrint.Text = "Print";
        buttonPrint.UseVisualStyleBackColor = true;
        buttonPrint.Click += new EventHandler(OpenSocket_Click);
        // 
        // label6
        // 
        label6.Location = new Point(12, 21);
        label6.Name = "label6";
        label6.Size = new Size(342, 55);
        label6.TabIndex = 1;
        label6.Text = "Are you sure that you want to print the loaded model?";
        // 
        // buttonCancel
        // 
        buttonCancel.Location = new Point(273, 88);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new Size(81, 23);
        buttonCancel.TabIndex = 2;
        buttonCancel.Text = "Cancel";
        buttonCancel.UseVisualStyleBackColor = true;
        buttonCancel.Click += new EventHandler(ClearQuery_Click);
        // 
        // buttonRetry
        // 
        buttonRetry.Location = new Point(99, 88);
        buttonRetry.Name = "buttonRetry";
        buttonRetry.Size = new Size(81, 23);
        buttonRetry.TabIndex = 3;
        buttonRetry.Text = "Retry";
        buttonRetry.UseVisualStyleBackColor = true;
        buttonRetry.Click += new EventHandler(ButtonRetry_Click);
        // 
        // buttonEcho
        // 
        buttonEcho.Location = new Point(12, 88);
        buttonEcho.Name = "buttonEcho";
        buttonEcho.Size = new Size(81, 23);
        buttonEcho.TabIndex = 4;
        buttonEcho.Text = "Echo";
        buttonEcho.UseVisualStyleBackColor = true;
        buttonEcho.Click += new EventHandler(Button3_Click);
        // 
        // ChoiceDialog
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new Size(371, 123);
        Controls.Add(buttonEcho);
        Controls.Add(buttonRetry);
        Controls.Add(buttonCancel);
        Controls.Add(label6);
        Controls.Add(buttonPrint);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "PrintDialog";
        StartPosition = FormStartPosition.CenterScreen;
        Text = StringTable.Get(-1394699246);
        ResumeLayout(false);
    }
    #endregion
}
