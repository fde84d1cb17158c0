using System.Drawing;
using System.Windows.Forms;
using SkiaSharp;

/// <summary>
/// The About box: the program's banner beside its title, version, copyright and text, with an OK
/// button. AboutViewModel fills it.
/// </summary>
public sealed class AboutForm : FormBase, IPreviewHost2
{
    private readonly PictureBox icon = new PictureBox { Dock = DockStyle.Left, Width = 140, SizeMode = PictureBoxSizeMode.Zoom };
    private readonly Label title = new Label { Dock = DockStyle.Top, Height = 32, Font = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold) };
    private readonly Label header = new Label { Dock = DockStyle.Top, Height = 24 };
    private readonly Label footer = new Label { Dock = DockStyle.Top, Height = 24 };
    private readonly Label message = new Label { Dock = DockStyle.Fill };

    public AboutForm() : base(true, true)
    {
        Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        AcceptButton = ok;
        ClientSize = new Size(520, 280);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        MaximizeBox = false;
        MinimizeBox = false;
        Panel texts = new Panel { Dock = DockStyle.Fill, Padding = new Padding(12) };
        texts.Controls.Add(message);
        texts.Controls.Add(footer);
        texts.Controls.Add(header);
        texts.Controls.Add(title);
        Controls.Add(texts);
        Controls.Add(icon);
        Controls.Add(ok);
    }

    public void SetName(string value)
    {
        Text = value;
    }

    public void SetTitle(string value)
    {
        title.Text = value;
    }

    public void SetHeader(string value)
    {
        header.Text = value;
    }

    public void SetFooter(string value)
    {
        footer.Text = value;
    }

    public void SetMessage(string value)
    {
        message.Text = value;
    }

    public void SetIcon(SKBitmap value)
    {
        icon.Image = ControlHelper.ToBitmap2(value);
    }
}
