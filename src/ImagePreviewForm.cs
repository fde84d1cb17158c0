using System;
using System.Drawing;
using System.Windows.Forms;
using SkiaSharp;

/// <summary>
/// An image panel: a title and a message above a picture, with an overlay image drawn over it, and a
/// progress bar below. Rendered is raised after the picture has been painted.
/// </summary>
public sealed class ImagePreviewForm : BaseForm, IImageCanvas
{
    private readonly Label title = new Label { Dock = DockStyle.Top, AutoSize = true };
    private readonly Label description = new Label { Dock = DockStyle.Top, AutoSize = true };
    private readonly Label source = new Label { Dock = DockStyle.Bottom, AutoSize = true };
    private readonly ProgressBar progress = new ProgressBar { Dock = DockStyle.Bottom, Visible = false };
    private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
    private readonly ToolTip tips = new ToolTip();
    private Image overlay;
    private EventHandler rendered;

    public ImagePreviewForm()
    {
        Controls.Add(picture);
        Controls.Add(source);
        Controls.Add(progress);
        Controls.Add(description);
        Controls.Add(title);
        picture.Paint += OnPicturePaint;
    }

    private void OnPicturePaint(object sender, PaintEventArgs e)
    {
        if (overlay != null)
        {
            e.Graphics.DrawImage(overlay, picture.ClientRectangle);
        }
        rendered?.Invoke(this, EventArgs.Empty);
    }

    public void AddRendered(EventHandler handler) => rendered += handler;

    public void RemoveRendered(EventHandler handler) => rendered -= handler;

    public void SetImage(SKBitmap value) => picture.Image = value == null ? null : ControlHelper.ToBitmap2(value);

    public void SetOverlay(SKBitmap value)
    {
        overlay = value == null ? null : ControlHelper.ToBitmap2(value);
        picture.Invalidate();
    }

    public SKSize GetSize() => picture.Image == null ? SKSize.Empty : new SKSize(picture.Image.Width, picture.Image.Height);

    public SKSize GetMaxSize() => new SKSize(picture.ClientSize.Width, picture.ClientSize.Height);

    public void SetSource(string value) => source.Text = value;

    public void SetTooltip2(string value) => tips.SetToolTip(picture, value);

    public void SetAutoRotate(bool p0) => progress.Visible = p0;

    public void SetLayerCount(int p0) => progress.Value = p0;

    public void SetEnabled(bool p0) => Enabled = p0;

    public string GetTitle() => title.Text;

    public void SetTitle(string p0) => title.Text = p0;

    public void SetDescription(string p0) => description.Text = p0;

    public void SetSupportsDrag(bool p0) => description.Visible = p0;
}
