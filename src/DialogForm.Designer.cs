using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class DialogForm
{
    private IContainer components;

    private Button okButton;

    private ProgressBar waitingProgressbar;

    private Label waitingLabel;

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogForm));
        okButton = new System.Windows.Forms.Button();
        waitingProgressbar = new System.Windows.Forms.ProgressBar();
        waitingLabel = new System.Windows.Forms.Label();
        SuspendLayout();
        okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        okButton.Location = new System.Drawing.Point(259, 70);
        okButton.Name = "okButton";
        okButton.Size = new System.Drawing.Size(151, 23);
        okButton.TabIndex = 0;
        okButton.Text = "abord";
        okButton.UseVisualStyleBackColor = true;
        waitingProgressbar.Location = new System.Drawing.Point(12, 39);
        waitingProgressbar.Name = "waitingProgressbar";
        waitingProgressbar.Size = new System.Drawing.Size(398, 23);
        waitingProgressbar.TabIndex = 1;
        waitingLabel.AutoSize = true;
        waitingLabel.Location = new System.Drawing.Point(10, 20);
        waitingLabel.Name = "waitingLabel";
        waitingLabel.Size = new System.Drawing.Size(60, 13);
        waitingLabel.TabIndex = 2;
        waitingLabel.Text = "operationrunning";
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        base.ClientSize = new System.Drawing.Size(422, 99);
        base.ControlBox = false;
        base.Controls.Add(waitingLabel);
        base.Controls.Add(waitingProgressbar);
        base.Controls.Add(okButton);
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "pleaseWaitForm";
        Text = "waitingform";
        base.Shown += new System.EventHandler(Form_ShowEvent);
        ResumeLayout(false);
        PerformLayout();
    }
}
