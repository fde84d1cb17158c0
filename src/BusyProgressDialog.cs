/// <summary>
/// A modal WinForms dialog with title and details text boxes, an error label, three buttons, a
/// progress bar and a status label, offered to callers through two interfaces. IPrinterInfo maps
/// header, footer and version onto the details, title and error text, and its printed, send and
/// closed handlers onto the secondary, tertiary and primary button clicks. IFormHost forwards show,
/// close, invoke and handle or disposal queries to the Form base.
/// </summary>
public sealed class BusyProgressDialog : System.Windows.Forms.Form, IPrinterInfo, IFormHost
{
	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.GroupBox inputGroupBox;

	private System.Windows.Forms.Label detailsLabel;

	private System.Windows.Forms.TextBox detailsTextBox;

	private System.Windows.Forms.TextBox titleTextBox;

	private System.Windows.Forms.Label errorLabel;

	private System.Windows.Forms.Button primaryButton;

	private System.Windows.Forms.Button secondaryButton;

	private System.Windows.Forms.Button tertiaryButton;

	private System.Windows.Forms.Panel headerPanel;

	private System.Windows.Forms.Label headerSubtitleLabel;

	private System.Windows.Forms.Label headerTitleLabel;

	private System.Windows.Forms.Label titleHintLabel;

	private System.Windows.Forms.Label introLabel;

	private System.Windows.Forms.Label titleLabel;

	private System.Windows.Forms.PictureBox logoPictureBox;

	private System.Windows.Forms.ProgressBar progressBar;

	private System.Windows.Forms.Label statusLabel;

	public BusyProgressDialog()
	{
		InitializeComponent();
		// Runs after InitializeComponent because the controls it works on must already exist.
		ControlHelper.LocalizeForm(this, null);
	}

	public void SetTertiaryVisible(bool a)
	{
		tertiaryButton.Visible = a;
	}

	public string TitleText
	{
		get
		{
			return titleTextBox.Text;
		}
		set
		{
			titleTextBox.Text = value;
		}
	}

	public string DetailsText
	{
		get
		{
			return detailsTextBox.Text;
		}
		set
		{
			detailsTextBox.Text = value;
		}
	}

	public string ErrorText
	{
		get
		{
			return errorLabel.Text;
		}
		set
		{
			errorLabel.Text = value;
		}
	}

	/// <summary>
	/// Passing true enables all three buttons and hides the progress bar and status label; false
	/// disables the buttons and shows progress, so input is blocked while progress is visible.
	/// </summary>
	public void SetBusy(bool a)
	{
		primaryButton.Enabled = a;
		tertiaryButton.Enabled = a;
		secondaryButton.Enabled = a;
		progressBar.Visible = !a;
		statusLabel.Visible = !a;
	}

	public void SetProgress(int a)
	{
		// Outside the bar's range, which is 0 to 100 since the designer sets neither bound,
		// ProgressBar.Value throws ArgumentOutOfRangeException.
		progressBar.Value = a;
	}

	public string StatusText
	{
		set
		{
			statusLabel.Text = value;
		}
	}

	/// <summary>
	/// Handlers attach straight to the button's Click, so the sender they receive is the button,
	/// not the dialog.
	/// </summary>
	public event System.EventHandler PrimaryClicked
	{
		add
		{
			primaryButton.Click += value;
		}
		remove
		{
			primaryButton.Click -= value;
		}
	}

	public event System.EventHandler TertiaryClicked
	{
		add
		{
			tertiaryButton.Click += value;
		}
		remove
		{
			tertiaryButton.Click -= value;
		}
	}

	public event System.EventHandler SecondaryClicked
	{
		add
		{
			secondaryButton.Click += value;
		}
		remove
		{
			secondaryButton.Click -= value;
		}
	}

	/// <summary>
	/// Hides Form.Show with new, so it runs only through a BusyProgressDialog reference. The logo
	/// is scaled to 37 by 37 to match the picture box, or the box is hidden when no logo exists.
	/// </summary>
	public new void Show()
	{
		ControlHelper.ConfigureDialogForm(this);
		if (RenderDefaults.GetLogoImage() != null)
		{
			logoPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			logoPictureBox.Image = ControlHelper.ToScaledBitmap(RenderDefaults.GetLogoImage(), 37, 37);
		}
		else
		{
			logoPictureBox.Visible = false;
		}
		// Blocks until the dialog closes.
		ShowDialog();
	}

	/// <summary>
	/// Opens modally without the configuration and logo steps that Show performs.
	/// </summary>
	void IFormHost.ShowDialog()
	{
		base.ShowDialog();
	}

	protected override void Dispose(bool A_0)
	{
		if (A_0)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(A_0);
	}

	private void InitializeComponent()
	{
		inputGroupBox = new System.Windows.Forms.GroupBox();
		logoPictureBox = new System.Windows.Forms.PictureBox();
		titleHintLabel = new System.Windows.Forms.Label();
		introLabel = new System.Windows.Forms.Label();
		titleLabel = new System.Windows.Forms.Label();
		detailsLabel = new System.Windows.Forms.Label();
		detailsTextBox = new System.Windows.Forms.TextBox();
		titleTextBox = new System.Windows.Forms.TextBox();
		primaryButton = new System.Windows.Forms.Button();
		secondaryButton = new System.Windows.Forms.Button();
		tertiaryButton = new System.Windows.Forms.Button();
		headerPanel = new System.Windows.Forms.Panel();
		headerSubtitleLabel = new System.Windows.Forms.Label();
		headerTitleLabel = new System.Windows.Forms.Label();
		errorLabel = new System.Windows.Forms.Label();
		progressBar = new System.Windows.Forms.ProgressBar();
		statusLabel = new System.Windows.Forms.Label();
		inputGroupBox.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)logoPictureBox).BeginInit();
		headerPanel.SuspendLayout();
		SuspendLayout();
		inputGroupBox.Controls.Add(logoPictureBox);
		inputGroupBox.Controls.Add(titleHintLabel);
		inputGroupBox.Controls.Add(introLabel);
		inputGroupBox.Controls.Add(titleLabel);
		inputGroupBox.Controls.Add(detailsLabel);
		inputGroupBox.Controls.Add(detailsTextBox);
		inputGroupBox.Controls.Add(titleTextBox);
		inputGroupBox.Location = new System.Drawing.Point(14, 128);
		inputGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		inputGroupBox.Name = StringTable.lkx(-1394777559);
		inputGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
		inputGroupBox.Size = new System.Drawing.Size(642, 280);
		inputGroupBox.TabIndex = 0;
		inputGroupBox.TabStop = false;
		inputGroupBox.Text = StringTable.lkx(-1394838353);
		logoPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		logoPictureBox.Location = new System.Drawing.Point(590, 25);
		logoPictureBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		logoPictureBox.Name = StringTable.lkx(-1394777575);
		logoPictureBox.Size = new System.Drawing.Size(37, 37);
		logoPictureBox.TabIndex = 2;
		logoPictureBox.TabStop = false;
		titleHintLabel.AutoSize = true;
		titleHintLabel.Location = new System.Drawing.Point(530, 241);
		titleHintLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		titleHintLabel.Name = StringTable.lkx(-1394777100);
		titleHintLabel.Size = new System.Drawing.Size(53, 15);
		titleHintLabel.TabIndex = 6;
		titleHintLabel.Text = StringTable.lkx(-1394777113);
		introLabel.Location = new System.Drawing.Point(12, 25);
		introLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		introLabel.Name = StringTable.lkx(-1394777112);
		introLabel.Size = new System.Drawing.Size(479, 74);
		introLabel.TabIndex = 5;
		introLabel.Text = StringTable.lkx(-1394864786);
		titleLabel.AutoSize = true;
		titleLabel.Location = new System.Drawing.Point(15, 241);
		titleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		titleLabel.Name = StringTable.lkx(-1394777125);
		titleLabel.Size = new System.Drawing.Size(36, 15);
		titleLabel.TabIndex = 4;
		titleLabel.Text = StringTable.lkx(-1394777138);
		detailsLabel.Location = new System.Drawing.Point(15, 102);
		detailsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		detailsLabel.Name = StringTable.lkx(-1394776774);
		detailsLabel.Size = new System.Drawing.Size(192, 129);
		detailsLabel.TabIndex = 3;
		detailsLabel.Text = StringTable.lkx(-1394864669);
		detailsTextBox.Location = new System.Drawing.Point(223, 103);
		detailsTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		detailsTextBox.Multiline = true;
		detailsTextBox.Name = StringTable.lkx(-1394777166);
		detailsTextBox.Size = new System.Drawing.Size(404, 127);
		detailsTextBox.TabIndex = 2;
		titleTextBox.Location = new System.Drawing.Point(223, 238);
		titleTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		titleTextBox.Name = StringTable.lkx(-1394777196);
		titleTextBox.Size = new System.Drawing.Size(299, 23);
		titleTextBox.TabIndex = 1;
		primaryButton.Location = new System.Drawing.Point(449, 465);
		primaryButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		primaryButton.Name = StringTable.lkx(-1394777215);
		primaryButton.Size = new System.Drawing.Size(206, 27);
		primaryButton.TabIndex = 1;
		primaryButton.Text = StringTable.lkx(-1394815993);
		primaryButton.UseVisualStyleBackColor = true;
		secondaryButton.Location = new System.Drawing.Point(237, 465);
		secondaryButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		secondaryButton.Name = StringTable.lkx(-1394777220);
		secondaryButton.Size = new System.Drawing.Size(205, 27);
		secondaryButton.TabIndex = 2;
		secondaryButton.Text = StringTable.lkx(-1394836738);
		secondaryButton.UseVisualStyleBackColor = true;
		tertiaryButton.Location = new System.Drawing.Point(14, 465);
		tertiaryButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		tertiaryButton.Name = StringTable.lkx(-1394777264);
		tertiaryButton.Size = new System.Drawing.Size(216, 27);
		tertiaryButton.TabIndex = 3;
		tertiaryButton.Text = StringTable.lkx(-1394839366);
		tertiaryButton.UseVisualStyleBackColor = true;
		headerPanel.BackColor = System.Drawing.Color.RoyalBlue;
		headerPanel.Controls.Add(headerSubtitleLabel);
		headerPanel.Controls.Add(headerTitleLabel);
		headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
		headerPanel.Location = new System.Drawing.Point(0, 0);
		headerPanel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		headerPanel.Name = StringTable.lkx(-1394777271);
		headerPanel.Size = new System.Drawing.Size(670, 67);
		headerPanel.TabIndex = 4;
		headerSubtitleLabel.AutoSize = true;
		headerSubtitleLabel.Font = new System.Drawing.Font(StringTable.lkx(-1394808919), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
		headerSubtitleLabel.ForeColor = System.Drawing.Color.White;
		headerSubtitleLabel.Location = new System.Drawing.Point(14, 35);
		headerSubtitleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		headerSubtitleLabel.Name = StringTable.lkx(-1394776787);
		headerSubtitleLabel.Size = new System.Drawing.Size(198, 13);
		headerSubtitleLabel.TabIndex = 1;
		headerSubtitleLabel.Text = StringTable.lkx(-1394845526);
		headerTitleLabel.AutoSize = true;
		headerTitleLabel.Font = new System.Drawing.Font(StringTable.lkx(-1394808919), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
		headerTitleLabel.ForeColor = System.Drawing.Color.White;
		headerTitleLabel.Location = new System.Drawing.Point(14, 14);
		headerTitleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		headerTitleLabel.Name = StringTable.lkx(-1394777284);
		headerTitleLabel.Size = new System.Drawing.Size(178, 13);
		headerTitleLabel.TabIndex = 0;
		headerTitleLabel.Text = StringTable.lkx(-1394865741);
		errorLabel.Font = new System.Drawing.Font(StringTable.lkx(-1394808919), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
		errorLabel.ForeColor = System.Drawing.Color.Red;
		errorLabel.Location = new System.Drawing.Point(14, 76);
		errorLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		errorLabel.Name = StringTable.lkx(-1394777297);
		errorLabel.Size = new System.Drawing.Size(641, 49);
		errorLabel.TabIndex = 0;
		errorLabel.Text = StringTable.lkx(-1394777337);
		progressBar.Location = new System.Drawing.Point(14, 414);
		progressBar.Name = StringTable.lkx(-1394777868);
		progressBar.Size = new System.Drawing.Size(641, 23);
		progressBar.TabIndex = 5;
		statusLabel.AutoSize = true;
		statusLabel.Location = new System.Drawing.Point(14, 443);
		statusLabel.Name = StringTable.lkx(-1394777887);
		statusLabel.Size = new System.Drawing.Size(38, 15);
		statusLabel.TabIndex = 6;
		statusLabel.Text = StringTable.lkx(-1394777889);
		base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(670, 504);
		base.Controls.Add(statusLabel);
		base.Controls.Add(progressBar);
		base.Controls.Add(headerPanel);
		base.Controls.Add(tertiaryButton);
		base.Controls.Add(errorLabel);
		base.Controls.Add(secondaryButton);
		base.Controls.Add(primaryButton);
		base.Controls.Add(inputGroupBox);
		base.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		base.Name = StringTable.lkx(-1394777918);
		Text = StringTable.lkx(-1394813534);
		inputGroupBox.ResumeLayout(false);
		inputGroupBox.PerformLayout();
		((System.ComponentModel.ISupportInitialize)logoPictureBox).EndInit();
		headerPanel.ResumeLayout(false);
		headerPanel.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}

	string IPrinterInfo.GetHeader() => DetailsText;
	void IPrinterInfo.SetHeader(string value) => DetailsText = value;
	string IPrinterInfo.GetFooter() => TitleText;
	void IPrinterInfo.SetFooter(string value) => TitleText = value;
	string IPrinterInfo.GetVersion() => ErrorText;
	void IPrinterInfo.SetVersion(string value) => ErrorText = value;
	void IPrinterInfo.AddPrinted(System.EventHandler handler) => SecondaryClicked += handler;
	void IPrinterInfo.RemovePrinted(System.EventHandler handler) => SecondaryClicked -= handler;
	void IPrinterInfo.AddSend(System.EventHandler handler) => TertiaryClicked += handler;
	void IPrinterInfo.RemoveSend(System.EventHandler handler) => TertiaryClicked -= handler;
	void IPrinterInfo.AddClosed(System.EventHandler handler) => PrimaryClicked += handler;
	void IPrinterInfo.RemoveClosed(System.EventHandler handler) => PrimaryClicked -= handler;
	void IPrinterInfo.SetReportEnabled(bool value) => SetTertiaryVisible(value);
	void IPrinterInfo.SetStatus(string value) => StatusText = value;

	/// <summary>
	/// Closes the form instead of hiding it, which ends any ShowDialog call in progress.
	/// </summary>
	void IPrinterInfo.Hide()
	{
		Close();
	}

	/// <summary>
	/// Opens the form non-modally, again skipping the logo setup.
	/// </summary>
	void IFormHost.Show()
	{
		base.Show();
	}

	void IFormHost.Close()
	{
		Close();
	}

	/// <summary>
	/// Control.Invoke needs a created window handle, which IsHandleCreated and IsDisposed let
	/// callers check first.
	/// </summary>
	object IFormHost.Invoke(System.Delegate A_1)
	{
		return Invoke(A_1);
	}

	bool IFormHost.IsHandleCreated()
	{
		return base.IsHandleCreated;
	}

	bool IFormHost.IsDisposed()
	{
		return base.IsDisposed;
	}
}
