/// <summary>
/// Modal form that shows an SKBitmap in a docked, stretched picture box; Save writes no file and
/// only shows the bitmap with the path as the title. ShowImage sets the client area to the bitmap
/// size, then fits the form to 80% of its screen while keeping the aspect ratio, first by width and
/// then by height, or the other way round. Example: a 2000x1000 bitmap on a 1920x1080 screen gives
/// Width 1536 and Height 768, which is under 864, so it stays. ShowDialog then blocks until the
/// form closes. The IFormHost members forward to the matching Form members.
/// </summary>
public sealed class ImagePreviewForm2 : FormBase, IImageWriter, IInteractive, IFormHost, System.IDisposable {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox pictureBox;
    private void InitializeComponent() {
        pictureBox = new System.Windows.Forms.PictureBox();
        ((System.ComponentModel.ISupportInitialize)pictureBox).BeginInit();
        SuspendLayout();
        pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
        pictureBox.Location = new System.Drawing.Point(0, 0);
        pictureBox.Name = StringTable.Get(-1394777525);
        pictureBox.Size = new System.Drawing.Size(284, 261);
        pictureBox.TabIndex = 0;
        pictureBox.TabStop = false;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(284, 261);
        Controls.Add(pictureBox);
        Name = StringTable.Get(-1394777543);
        Text = StringTable.Get(-1394777543);
        ((System.ComponentModel.ISupportInitialize)pictureBox).EndInit();
        ResumeLayout(false);
    }

    public ImagePreviewForm2() : base(true, true, false)
    {
        InitializeComponent();
        ControlHelper.ApplyStyle((IFormHost)this);
    }

    public void Save(SkiaSharp.SKBitmap bitmap, string path) => ShowImage(bitmap, path);

    public void ShowImage(SkiaSharp.SKBitmap skbitmap, string control)
    {
        Text = control;
        ClientSize = new System.Drawing.Size(skbitmap.Width, skbitmap.Height);
        ControlBox = true;
        pictureBox.Image = ((System.Drawing.Image)ControlHelper.ToBitmap(skbitmap));
        pictureBox.Size = new System.Drawing.Size(skbitmap.Width, skbitmap.Height);
        pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        System.Drawing.Rectangle bounds = System.Windows.Forms.Screen.FromControl(this).Bounds;
        if ((float)skbitmap.Width > 0.8 * bounds.Width)
        {
            Width = (int)(0.8f * bounds.Width);
            Height = (int)(float)((float)skbitmap.Height / (float)skbitmap.Width * Width);
            if (Height > 0.8 * bounds.Height)
            {
                Height = (int)(0.8 * (float)bounds.Height);
                Width = (int)(float)((float)skbitmap.Width / (float)skbitmap.Height * Height);
            }
        }
        else if (Height > 0.8 * bounds.Height)
        {
            Height = (int)(0.8 * (float)bounds.Height);
            Width = (int)(float)((float)skbitmap.Width / (float)skbitmap.Height * Height);
            if ((float)Width > 0.8 * bounds.Width)
            {
                Width = (int)(0.8f * bounds.Width);
                Height = (int)(float)((float)skbitmap.Height / (float)skbitmap.Width * Width);
            }
        }
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        base.ShowDialog();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    void IFormHost.Show()
        => Show();

    void IFormHost.Close()
        => Close();

    object IFormHost.Invoke(System.Delegate d)
        => Invoke(d);

    bool IFormHost.IsHandleCreated()
        => IsHandleCreated;

    bool IFormHost.IsDisposed()
        => IsDisposed;
}
