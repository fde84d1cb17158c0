using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SkiaSharp;
using MiteZa.fsettings;

public sealed class
	SupportProfilePicker : BaseForm, IUiDispatcher, ISupportProfileHost, IRefreshable
{
	private IContainer components;
	private LinkLabel reloadSupportsLink;
	private LinkLabel setFolderLink;
	private PictureBox supportPicture;
	private ComboBox supportType;
	private LinkLabel uploadSupportLink;

	public SupportProfilePicker()
	{
		InitializeComponent();

		ControlHelper.LocalizeControlChildren(this, null);
		ControlHelper.PrepareUserControl(this);
	}

	public override Button ActionButton => null;

	public SupportProfile
		GetSupportProfile() => (SupportProfile)supportType.SelectedItem;

	public void SetSupportProfile(SupportProfile n) => supportType.SelectedItem = n;

	public void SetImage(SKBitmap n) =>
		supportPicture.Image = ControlHelper.ToBitmap2(n);

	public void SetSupportProfiles(List<SupportProfile> val)
	{
		supportType.Items.Clear();
		supportType.DisplayMember = "SName";
		supportType.ValueMember = "SInternalName";
		foreach (SupportProfile firstProfile in val.OrderBy(p => p.SName))
		{
			supportType.Items.Add(firstProfile);
		}
	}


	public void SetIsDefault(bool enabled) => reloadSupportsLink.Enabled = enabled;

	public void SetProfileName(string text) => reloadSupportsLink.Text = text;

	public void AddBaseChanged(EventHandler item) => supportType.SelectedIndexChanged += item;

	public void
		RemoveBaseChanged(EventHandler item) => supportType.SelectedIndexChanged -= item;

	public void AddTipChanged(EventHandler value) => setFolderLink.Click += value;

	public void RemoveTipChanged(EventHandler value) => setFolderLink.Click -= value;

	public void AddAnchorChanged(EventHandler value) => reloadSupportsLink.Click += value;

	public void RemoveAnchorChanged(EventHandler value) => reloadSupportsLink.Click -= value;

	public void AddSpacingChanged(EventHandler value) => uploadSupportLink.Click += value;

	public void RemoveSpacingChanged(EventHandler value) => uploadSupportLink.Click -= value;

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
		reloadSupportsLink = new LinkLabel();
		setFolderLink = new LinkLabel();
		supportPicture = new PictureBox();
		supportType = new ComboBox();
		uploadSupportLink = new LinkLabel();
		((ISupportInitialize)supportPicture).BeginInit();
		SuspendLayout();
		// 
		// reloadSupportsLink
		// 
		reloadSupportsLink.AutoSize = true;
		reloadSupportsLink.Location = new Point(64, 48);
		reloadSupportsLink.Name = "reloadSupportsLink";
		reloadSupportsLink.Size = new Size(104, 13);
		reloadSupportsLink.TabIndex = 1;
		reloadSupportsLink.TabStop = true;
		reloadSupportsLink.Text = "Reload supports list";
		// 
		// setFolderLink
		// 
		setFolderLink.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		setFolderLink.AutoSize = true;
		setFolderLink.Location = new Point(452, 52);
		setFolderLink.Name = "setFolderLink";
		setFolderLink.Size = new Size(36, 13);
		setFolderLink.TabIndex = 3;
		setFolderLink.TabStop = true;
		setFolderLink.Text = "Folder";
		// 
		// supportPicture
		// 
		supportPicture.BorderStyle = BorderStyle.FixedSingle;
		supportPicture.Location = new Point(8, 15);
		supportPicture.Name = "comp";
		supportPicture.Size = new Size(50, 50);
		supportPicture.SizeMode = PictureBoxSizeMode.StretchImage;
		supportPicture.TabIndex = 159;
		supportPicture.TabStop = false;
		// 
		// supportType
		// 
		supportType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		supportType.DropDownStyle = ComboBoxStyle.DropDownList;
		supportType.FormattingEnabled = true;
		supportType.Location = new Point(67, 15);
		supportType.MaxDropDownItems = 100;
		supportType.Name = "supportType";
		supportType.Size = new Size(421, 21);
		supportType.TabIndex = 0;
		// 
		// uploadSupportLink
		// 
		uploadSupportLink.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		uploadSupportLink.AutoSize = true;
		uploadSupportLink.Location = new Point(402, 52);
		uploadSupportLink.Name = "uploadSupportLink";
		uploadSupportLink.Size = new Size(59, 13);
		uploadSupportLink.TabIndex = 2;
		uploadSupportLink.TabStop = true;
		uploadSupportLink.Text = "Upload";
		// 
		// SupportProfilePicker
		// 
		AutoScaleMode = AutoScaleMode.None;
		AutoScroll = true;
		Controls.Add(uploadSupportLink);
		Controls.Add(reloadSupportsLink);
		Controls.Add(setFolderLink);
		Controls.Add(supportPicture);
		Controls.Add(supportType);
		Name = "SupportsSetupView";
		Size = new Size(500, 79);
		((ISupportInitialize)supportPicture).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}

	object IUiDispatcher.Invoke(Delegate method)
	{
		return Invoke(method);
	}

	bool IUiDispatcher.IsDisposed()
	{
		return IsDisposed;
	}

	bool IUiDispatcher.IsHandleCreated()
	{
		return IsHandleCreated;
	}

	void IUiDispatcher.SetAllowUpdate(bool allow)
	{
		Enabled = allow;
	}
}
