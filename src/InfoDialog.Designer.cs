partial class InfoDialog
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TextBox TextBoxOut;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        TextBoxOut = new System.Windows.Forms.TextBox();
        SuspendLayout();
        // 
        // TextBoxOut
        // 
        TextBoxOut.BackColor = System.Drawing.Color.White;
        TextBoxOut.Dock = System.Windows.Forms.DockStyle.Fill;
        TextBoxOut.Font = new System.Drawing.Font("Consolas", 9.75F);
        TextBoxOut.Location = new System.Drawing.Point(0, 0);
        TextBoxOut.Multiline = true;
        TextBoxOut.Name = "TextBoxOut";
        TextBoxOut.ReadOnly = true;
        TextBoxOut.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        TextBoxOut.Size = new System.Drawing.Size(762, 526);
        TextBoxOut.TabIndex = 0;

        AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        ClientSize = new System.Drawing.Size(762, 526);
        Controls.Add(TextBoxOut);
        Name = "CalibrateMotionTable";
        Text = "Motion table";
        ResumeLayout(false);
        PerformLayout();

    }
}
