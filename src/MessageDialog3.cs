/*
 * A fixed-size message dialog with an OK button and three optional content areas. The constructor
 * builds the controls, localizes and configures the form, and sets the caption to friendlyName. It
 * then shows details, miscInfo and exceptionMessage only when each is non-empty, and hides it
 * otherwise. Because the defaults are empty strings, omitted arguments leave their control hidden.
 */
using System.ComponentModel;
using System.Windows.Forms;

public sealed class MessageDialog3 : FormBase
{
    private IContainer components;
    private Button okButton;
    private Label detailsLabel;
    private Label miscInfoLabel;
    private TextBox exceptionTextBox;

    public MessageDialog3(string friendlyName, string details = "", string miscInfo = "", string exceptionMessage = "")
    {
        InitializeComponent();
        ControlHelper.LocalizeForm(this, null); ControlHelper.ConfigureDialogForm(this); Text = friendlyName;
        if (!string.IsNullOrEmpty(details))
        {
            detailsLabel.Visible = true;
            detailsLabel.Text = details;
        }
        else
        {
            detailsLabel.Visible = false;
        }
        if (!string.IsNullOrEmpty(miscInfo))
        {
            miscInfoLabel.Visible = true;
            miscInfoLabel.Text = miscInfo;
        }
        else
        {
            miscInfoLabel.Visible = false;
        }
        if (!string.IsNullOrEmpty(exceptionMessage))
        {
            exceptionTextBox.Visible = true;
            exceptionTextBox.Text = exceptionMessage;
        }
        else
        {
            exceptionTextBox.Visible = false;
        }
    }

    /// <summary>
    /// The components container is disposed only on an explicit dispose, before the base form
    /// cleans up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Controls sit at fixed pixel positions with AutoScaleMode.None, so a hidden control leaves
    /// its space empty. The OK button's DialogResult.OK closes the dialog when it is shown modally.
    /// </summary>
    private void InitializeComponent()
    {
        var componentResourceManager = new ComponentResourceManager(typeof(MessageDialog3));
        okButton = new Button();
        detailsLabel = new Label();
        miscInfoLabel = new Label();
        exceptionTextBox = new TextBox();
        SuspendLayout();
        //
        // button1
        //
        okButton.DialogResult = DialogResult.OK;
        okButton.Location = new System.Drawing.Point(405, 171);
        okButton.Name = StringTable.lkx(-1394775476);
        okButton.Size = new System.Drawing.Size(124, 23);
        okButton.TabIndex = 0;
        okButton.Text = StringTable.lkx(-1394866866);
        okButton.UseVisualStyleBackColor = true;
        //
        // label1
        //
        detailsLabel.AutoSize = true;
        detailsLabel.Location = new System.Drawing.Point(12, 9);
        detailsLabel.Name = StringTable.lkx(-1394699171);
        detailsLabel.Size = new System.Drawing.Size(35, 13);
        detailsLabel.TabIndex = 1;
        detailsLabel.Text = StringTable.lkx(-1394777284);
        //
        // label2
        //
        miscInfoLabel.AutoSize = true;
        miscInfoLabel.Location = new System.Drawing.Point(12, 30);
        miscInfoLabel.Name = StringTable.lkx(-1394699189);
        miscInfoLabel.Size = new System.Drawing.Size(35, 13);
        miscInfoLabel.TabIndex = 2;
        miscInfoLabel.Text = StringTable.lkx(-1394777284);
        //
        // textBox1
        //
        exceptionTextBox.Location = new System.Drawing.Point(12, 50);
        exceptionTextBox.Multiline = true;
        exceptionTextBox.Name = StringTable.lkx(-1394690667);
        exceptionTextBox.Size = new System.Drawing.Size(517, 115);
        exceptionTextBox.TabIndex = 3;
        //
        // WbDialog
        //
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new System.Drawing.Size(541, 206);
        Controls.Add(exceptionTextBox);
        Controls.Add(miscInfoLabel);
        Controls.Add(detailsLabel);
        Controls.Add(okButton);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = StringTable.lkx(-1394699208);
        StartPosition = FormStartPosition.CenterParent;
        Text = StringTable.lkx(-1394699246);
        ResumeLayout(false);
        PerformLayout();
    }
}
