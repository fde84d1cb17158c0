/*
 * Shows a borderless, topmost splash window centered on screen, sized to a SkiaSharp bitmap that
 * it also uses as the background. IFormHost exposes show, close, invoke and handle checks so that
 * other code can drive it, and a stored millisecond delay holds up closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Loading app form to enable a preloading UI.
/// </summary>
public sealed class SplashForm : FormBase, IPreviewHost, IInteractive, IFormHost {

    public SplashForm() : base(false, false, false) {
        InitializeComponent();
    }

    /// <summary>
    /// Closing delay in milliseconds; zero or negative skips the wait.
    /// </summary>
    private int closeDelay;

    private IContainer components;

    public int GetCloseDelay() { // Timeout In Mili-Seconds

        return closeDelay;
    }

    public void SetPreviewIndex(int value) { // Timeout In Mili-Seconds

        closeDelay = value;
    }

    public SkiaSharp.SKBitmap Preview { set => PreviewImage = value; }

    public SkiaSharp.SKBitmap PreviewImage {
        set {
            Bitmap background;

            // Minimum and maximum size are pinned to the image so the window cannot be resized; a
            // null bitmap throws here.
            this.Size = new Size(value.Width, value.Height);
            this.MinimumSize = this.Size;
            this.MaximumSize = this.Size;

            using (Bitmap source = ControlHelper.ToBitmap2(value)) {

                // Redrawing into a 24-bit bitmap drops alpha; this copy, unlike the disposed
                // source, stays with the form as its background.
                background = new Bitmap(source.Width, source.Height,
                    System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                using (Graphics graphics = Graphics.FromImage(background)) {
                    graphics.DrawImage(source, 0, 0);

                    this.BackgroundImage = background;
                }
            }
            this.BackgroundImageLayout = ImageLayout.Center;
        }
    }

    private void SplashForm_FormClosing(object sender, FormClosingEventArgs e) {

        if (GetCloseDelay() > 0) {
            // Sleeps on the UI thread, so the window stays visible but unresponsive until the
            // delay ends.
            Thread.Sleep(GetCloseDelay());
        }
    }

    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        SuspendLayout();
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new System.Drawing.Size(284, 261);
        ControlBox = false;
        FormBorderStyle = FormBorderStyle.None;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = StringTable.GetString(-1394698623);
        ShowIcon = false;
        ShowInTaskbar = false;
        SizeGripStyle = SizeGripStyle.Hide;
        StartPosition = FormStartPosition.CenterScreen;
        Text = StringTable.GetString(-1394698623);
        TopMost = true;
        FormClosing += this.SplashForm_FormClosing;
        this.ResumeLayout(false);
    }

    void IFormHost.Show() {
        this.Show();
    }

    void IFormHost.Close() {
        this.Close();
    }

    /// <summary>
    /// Runs the delegate on the form's UI thread and waits for its result, so the handle must
    /// exist.
    /// </summary>
    object IFormHost.Invoke(Delegate method) {

        object result = this.Invoke(method);

        return result;
    }

    bool IFormHost.IsHandleCreated() {

        bool handleCreated = IsHandleCreated;

        return handleCreated;
    }

    bool IFormHost.IsDisposed() {

        bool disposed = IsDisposed;

        return disposed;
    }
}
