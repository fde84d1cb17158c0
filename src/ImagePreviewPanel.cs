/*
 * Shows a name, a text body, a zoomed image and a link in a panel whose contents callers fill,
 * show or hide through the setters. Clicking the link or the picture passes the stored target to
 * ProcessLauncher.Launch. The IUiDispatcher members forward to the control's own Invoke,
 * IsDisposed, IsHandleCreated and Enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SkiaSharp;

public sealed class ImagePreviewPanel : BaseForm, IBitmapSettingsItem, IRefreshable, IUiDispatcher
{
    private IContainer components;

    private ColorStripControl colorStrip;

    private Label nameLabel;

    private Label bodyLabel;

    private PictureBox pictureBox;

    private LinkLabel linkLabel;

    private string linkTarget = string.Empty;

    public ImagePreviewPanel()
    {
        InitializeComponent();
        ControlHelper.LocalizeControlChildren(this, null);
        ControlHelper.PrepareUserControl(this);
    }

    [SpecialName]
    public override Button ActionButton => null;

    [SpecialName]
    public void SetBitmap(SKBitmap bitmap)
    {
        // Height is set to Width before docking, but once Dock is Fill the parent's layout decides
        // the size.
        pictureBox.Image = (Image)ControlHelper.ToBitmap2(bitmap);
        ((Control)(object)pictureBox).Height = ((Control)(object)pictureBox).Width;
        ((Control)(object)pictureBox).Dock = DockStyle.Fill;
    }

    [SpecialName]
    public void SetImageVisible(bool visible)
    {
        ((Control)(object)pictureBox).Visible = visible;
    }

    [SpecialName]
    public void SetBodyText(string text)
    {
        ((Control)(object)bodyLabel).Text = text;
    }

    [SpecialName]
    public void SetBodyVisible(bool visible)
    {
        ((Control)(object)bodyLabel).Visible = visible;
    }

    [SpecialName]
    public void SetName(string name)
    {
        ((Control)(object)nameLabel).Text = name;
    }

    [SpecialName]
    public void SetLinkTarget(string target)
    {
        LinkLabel.Link link = new LinkLabel.Link();
        link.LinkData = (object)target;
        // Clearing first leaves exactly one link, whose data the LinkClicked handler reads; the
        // field copy below serves picture clicks.
        linkLabel.Links.Clear();
        linkLabel.Links.Add(link);
        linkTarget = target;
    }

    [SpecialName]
    public void SetLinkVisible(bool visible)
    {
        ((Control)(object)linkLabel).Visible = visible;
    }

    private void OnPictureBoxClick(object sender, EventArgs e)
    {
        // A null or empty target makes a picture click do nothing.
        if (!string.IsNullOrEmpty(linkTarget))
        {
            ProcessLauncher.Launch(linkTarget, null);
        }
    }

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
        nameLabel = new Label();
        bodyLabel = new Label();
        pictureBox = new PictureBox();
        linkLabel = new LinkLabel();
        colorStrip = new ColorStripControl();
        ((ISupportInitialize)pictureBox).BeginInit();
        base.SuspendLayout();
        ((Control)(object)nameLabel).AutoSize = true;
        ((Control)(object)nameLabel).Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        ((Control)(object)nameLabel).Location = new Point(5, 24);
        ((Control)(object)nameLabel).Name = "cngbcZ0KO8mIYISqkB";
        ((Control)(object)nameLabel).Size = new Size(41, 13);
        ((Control)(object)nameLabel).TabIndex = 122;
        ((Control)(object)nameLabel).Text = "Prints";
        ((Control)(object)bodyLabel).Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        ((Control)(object)bodyLabel).Location = new Point(6, 82);
        ((Control)(object)bodyLabel).Name = "usJ3JoRBc11DWg6EZF";
        ((Control)(object)bodyLabel).Size = new Size(489, 421);
        ((Control)(object)bodyLabel).TabIndex = 123;
        ((Control)(object)bodyLabel).Text = "SelectedSliceFolder";
        ((Control)(object)pictureBox).Cursor = Cursors.Hand;
        ((Control)(object)pictureBox).Location = new Point(7, 103);
        ((Control)(object)pictureBox).Name = "mqGrsWRbtxoblKhafl";
        ((Control)(object)pictureBox).Size = new Size(488, 400);
        ((PictureBox)(object)pictureBox).SizeMode = PictureBoxSizeMode.Zoom;
        ((PictureBox)(object)pictureBox).TabIndex = 124;
        ((PictureBox)(object)pictureBox).TabStop = false;
        ((Control)(object)pictureBox).Click += OnPictureBoxClick;
        ((Control)(object)linkLabel).Anchor = AnchorStyles.Top | AnchorStyles.Right;
        ((Control)(object)linkLabel).AutoSize = true;
        ((Control)(object)linkLabel).Location = new Point(461, 60);
        ((Control)(object)linkLabel).Name = "ItlRO38SJCTC8FRK9j";
        ((Control)(object)linkLabel).Size = new Size(31, 13);
        ((Control)(object)linkLabel).TabIndex = 125;
        linkLabel.TabStop = true;
        ((Control)(object)linkLabel).Text = ">>>";
        linkLabel.LinkClicked += delegate (object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessLauncher.Launch(e.Link.LinkData as string, null);
        };
        ((Control)(object)colorStrip).Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        colorStrip.SetLineColor(Color.LightGray);
        ((Control)(object)colorStrip).Location = new Point(6, 40);
        ((Control)(object)colorStrip).Name = "c9qyDHbw82VdM0Io6Y";
        ((Control)(object)colorStrip).Size = new Size(488, 23);
        ((Control)(object)colorStrip).TabIndex = 121;
        ((Control)(object)colorStrip).Text = "APrintHistoryBox1";
        base.AutoScaleMode = AutoScaleMode.None;
        base.Controls.Add((Control)(object)linkLabel);
        base.Controls.Add((Control)(object)pictureBox);
        base.Controls.Add((Control)(object)bodyLabel);
        base.Controls.Add((Control)(object)nameLabel);
        base.Controls.Add((Control)(object)colorStrip);
        base.Name = "kFp0nJDtBAMXrjszbE";
        base.Size = new Size(504, 524);
        ((ISupportInitialize)pictureBox).EndInit();
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    object IUiDispatcher.Invoke(Delegate method)
    {
        return base.Invoke(method);
    }

    bool IUiDispatcher.IsDisposed()
    {
        return base.IsDisposed;
    }

    bool IUiDispatcher.IsHandleCreated()
    {
        return base.IsHandleCreated;
    }

    void IUiDispatcher.SetAllowUpdate(bool allow)
    {
        // Updates are disallowed by disabling the whole control, so its child controls stop taking
        // input as well.
        base.Enabled = allow;
    }
}
