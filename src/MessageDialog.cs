/*
 * Shows a dialog with a title, a message, an optional image on the left and an optional icon on
 * the right, plus a checkbox the caller can read afterwards. InitializeComponents first builds
 * every control at fixed pixel positions. The constructor then replaces the title and text and
 * moves the label to clear the image when one is given. Only MessageKind.Warning shows the
 * right-hand icon. IsRememberChoiceChecked reads the checkbox directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SkiaSharp;

public sealed class MessageDialog : FormBase {
    /// <summary>
    /// Owns the tooltip, which is created inside it, and is disposed in Dispose.
    /// </summary>
    private IContainer components;
    private ToolTip toolTip1;
    private Label label_Info;
    private CheckBox checkBox_Check;
    private Button button_OK;
    private PictureBox picture_image;
    private PictureBox pictureBox1;

    public MessageDialog(MessageKind t, string title, string message, SKBitmap img = null) : base(true, true, false) {
        // InitializeComponents must run first: every control field is null until it does, and the
        // title and message below replace its placeholder texts.
        InitializeComponents();
        ControlHelper.SetTooltip(this, toolTip1);
        ControlHelper.center(this);
        Text = title;
        label_Info.Text = message;
        if (img != null) {
            // The picture box uses the bitmap's width for both sides. The label then moves right
            // past it: 12 is the picture box's left edge and 10 the gap, so a 32-pixel-wide image
            // puts the label at x = 54.
            picture_image.Size = new System.Drawing.Size(img.Width, img.Width);
            picture_image.Image = ControlHelper.ToBitmap(img);
            label_Info.Left = img.Width + 12 + 10;
        } else {
            // Without an image the label starts at x = 12, the checkbox's left margin, instead of
            // its layout position 34.
            picture_image.Visible = false;
            label_Info.Left = 12;
        }
        // Only Warning shows the right-hand icon, using the system Information icon. AutoSize lets
        // the box take the icon's own size instead of 57x50, and it stays anchored to the top
        // right corner.
        if (t == MessageKind.Warning) {
            var toImage = SystemIcons.Information.ToBitmap();
            pictureBox1.Image = toImage;
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
        } else pictureBox1.Visible = false;
    }

    /// <summary>
    /// Reads the checkbox directly, so it reflects whatever state the user left it in.
    /// </summary>
    public bool IsRememberChoiceChecked() => checkBox_Check.Checked;

    protected override void Dispose(bool disposing) {
        // Disposes the container, and with it the tooltip registered there, before handing on to
        // the base class.
        if (disposing && components != null) ((IDisposable)components).Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponents() {
        // Created before the tooltip, whose constructor takes it.
        components = new System.ComponentModel.Container();
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MessageDialog));
        toolTip1 = new System.Windows.Forms.ToolTip(components);
        label_Info = new Label();
        checkBox_Check = new CheckBox();
        button_OK = new Button();
        picture_image = new PictureBox();
        pictureBox1 = new PictureBox();
        ((System.ComponentModel.ISupportInitialize)picture_image).BeginInit();
        ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
        // Layout is suspended while positions and sizes are set, and PerformLayout applies them
        // once at the end.
        SuspendLayout();
        label_Info.Location = new Point(34, 9);
        label_Info.Name = "label_Info";
        label_Info.Size = new Size(298, 53);
        label_Info.TabIndex = 19;
        label_Info.Text = "label1";
        checkBox_Check.AutoSize = true;
        checkBox_Check.Location = new Point(12, 83);
        checkBox_Check.Name = "checkBox_Check";
        checkBox_Check.Size = new Size(174, 17);
        checkBox_Check.TabIndex = 20;
        checkBox_Check.Text = "Don't show this message again";
        checkBox_Check.UseVisualStyleBackColor = true;
        // With DialogResult set, a click on OK closes a form shown with ShowDialog and returns
        // DialogResult.OK.
        button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
        button_OK.Location = new Point(303, 79);
        button_OK.Name = "button_OK";
        button_OK.Size = new Size(141, 23);
        button_OK.TabIndex = 21;
        button_OK.Text = "OK";
        button_OK.UseVisualStyleBackColor = true;
        picture_image.Location = new Point(12, 12);
        picture_image.Name = "picture_image";
        picture_image.Size = new Size(16, 16);
        picture_image.TabIndex = 22;
        picture_image.TabStop = false;
        pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        pictureBox1.Location = new Point(387, 9);
        pictureBox1.Name = "pictureBox1";
        pictureBox1.Size = new Size(57, 50);
        pictureBox1.TabIndex = 23;
        pictureBox1.TabStop = false;
        // None keeps these pixel coordinates unscaled, and the constructor's label offsets depend
        // on that.
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        ClientSize = new Size(451, 109);
        Controls.Add(pictureBox1);
        Controls.Add(picture_image);
        Controls.Add(button_OK);
        Controls.Add(checkBox_Check);
        Controls.Add(label_Info);
        // The constructor replaces this Text with the title.
        Name = "ffram";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "ffram";
        ((System.ComponentModel.ISupportInitialize)picture_image).EndInit();
        ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
