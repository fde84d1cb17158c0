/*
 * Dialog with title, author and version text boxes, a progress bar, a status label and three
 * buttons, driven through interface members that forward directly to those controls. Button clicks
 * surface as events, the progress value and status text are set through properties, and closing
 * the form raises PathChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public sealed class ProgressDialog4 : Form, IPackageInfo, IFormHost {
	private IContainer components;
	private GroupBox titleGroupBox;
	private TextBox titleTextBox;
	private Label titleLabel;
	private GroupBox detailsGroupBox;
	private TextBox authorTextBox;
	private Button cancelButton;
	private Button startButton;
	private Label statusLabel;
	private ProgressBar progressBar;
	private Button browseButton;
	private TextBox versionTextBox;
	private Label versionLabel;

	public event EventHandler PathChanged;

	public ProgressDialog4(string caption = null) {
		this.InitializeComponent();
		ControlHelper.LocalizeForm(this, null);
		ControlHelper.ConfigureDialogForm(this);
	}

	public string Author {
		get {
			return this.authorTextBox.Text;
		}
		set {
			this.authorTextBox.Text = value;
		}
	}

	public string Title {
		get {
			return this.titleTextBox.Text;
		}
		set {
			this.titleTextBox.Text = value;
		}
	}

	/// <summary>
	/// Sets the bar's value directly. With the default 0..100 range left in place, a value outside
	/// it throws ArgumentOutOfRangeException.
	/// </summary>
	public int SortOrder {
		set {
			this.progressBar.Value = value;
		}
	}

	public string SourcePath {
		set {
			this.statusLabel.Text = value;
		}
	}

	public string Version {
		get {
			return this.versionTextBox.Text;
		}
		set {
			this.versionTextBox.Text = value;
		}
	}

	/// <summary>
	/// true shows the version label and text box; false hides both.
	/// </summary>
	public bool IsReadOnly {
		set {
			this.versionLabel.Visible = value;
			this.versionTextBox.Visible = value;
		}
	}

	/// <summary>
	/// Handlers attach straight to a button's Click, so the sender is the button. VersionChanged
	/// uses cancelButton, TitleChanged uses browseButton and AuthorChanged uses startButton.
	/// </summary>
	public event EventHandler VersionChanged {
		add {
			this.cancelButton.Click += value;
		}
		remove {
			this.cancelButton.Click -= value;
		}
	}

	public event EventHandler TitleChanged {
		add {
			this.browseButton.Click += value;
		}
		remove {
			this.browseButton.Click -= value;
		}
	}

	public event EventHandler AuthorChanged {
		add {
			this.startButton.Click += value;
		}
		remove {
			this.startButton.Click -= value;
		}
	}

	/// <summary>
	/// true enables start, browse and the three text boxes and disables cancel; false reverses each
	/// of them.
	/// </summary>
	public void SetIsHidden(bool hidden) {
		this.startButton.Enabled = hidden;
		this.cancelButton.Enabled = !hidden;
		browseButton.Enabled = hidden;
		authorTextBox.Enabled = hidden;
		titleTextBox.Enabled = hidden;
		versionTextBox.Enabled = hidden;
	}

	/// <summary>
	/// Raises PathChanged with EventArgs.Empty each time the form begins closing.
	/// </summary>
	private void ProgressDialog4_FormClosing(object sender, FormClosingEventArgs e) {
		EventHandler handler = this.PathChanged;
		if (handler != null) {
			handler.Invoke(this, EventArgs.Empty);
		}
	}

	void IFormHost.ShowDialog() {
		base.ShowDialog();
	}

	protected override void Dispose(bool disposing) {
		if (disposing && this.components != null) {
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		this.titleGroupBox = new GroupBox();
		this.titleTextBox = new TextBox();
		this.titleLabel = new Label();
		this.detailsGroupBox = new GroupBox();
		this.versionLabel = new Label();
		this.versionTextBox = new TextBox();
		this.browseButton = new Button();
		this.authorTextBox = new TextBox();
		this.cancelButton = new Button();
		this.startButton = new Button();
		this.statusLabel = new Label();
		this.progressBar = new ProgressBar();
		this.titleGroupBox.SuspendLayout();
		this.detailsGroupBox.SuspendLayout();
		base.SuspendLayout();
		this.titleGroupBox.Controls.Add(this.titleTextBox);
		this.titleGroupBox.Controls.Add(this.titleLabel);
		this.titleGroupBox.Location = new System.Drawing.Point(12, 5);
		this.titleGroupBox.Name = StringTable.GetString(-1394777559);
		this.titleGroupBox.Size = new System.Drawing.Size(522, 60);
		this.titleGroupBox.TabIndex = 0;
		this.titleGroupBox.TabStop = false;
		this.titleGroupBox.Text = StringTable.GetString(-1394835998);
		this.titleTextBox.Location = new System.Drawing.Point(255, 21);
		this.titleTextBox.Name = StringTable.GetString(-1394688599);
		this.titleTextBox.Size = new System.Drawing.Size(261, 20);
		this.titleTextBox.TabIndex = 1;
		this.titleLabel.AutoSize = true;
		this.titleLabel.Location = new System.Drawing.Point(11, 24);
		this.titleLabel.Name = StringTable.GetString(-1394777284);
		this.titleLabel.Size = new System.Drawing.Size(149, 13);
		this.titleLabel.TabIndex = 0;
		this.titleLabel.Text = StringTable.GetString(-1394858592);
		this.detailsGroupBox.Controls.Add(this.versionLabel);
		this.detailsGroupBox.Controls.Add(this.versionTextBox);
		this.detailsGroupBox.Controls.Add(this.browseButton);
		this.detailsGroupBox.Controls.Add(this.authorTextBox);
		this.detailsGroupBox.Location = new System.Drawing.Point(12, 71);
		this.detailsGroupBox.Name = StringTable.GetString(-1394690780);
		this.detailsGroupBox.Size = new System.Drawing.Size(522, 101);
		this.detailsGroupBox.TabIndex = 1;
		this.detailsGroupBox.TabStop = false;
		this.detailsGroupBox.Text = StringTable.GetString(-1394865991);
		this.versionLabel.AutoSize = true;
		this.versionLabel.Location = new System.Drawing.Point(11, 68);
		this.versionLabel.Name = StringTable.GetString(-1394688638);
		this.versionLabel.Size = new System.Drawing.Size(27, 13);
		this.versionLabel.TabIndex = 7;
		this.versionLabel.Text = StringTable.GetString(-1394847151);
		this.versionTextBox.Location = new System.Drawing.Point(81, 65);
		this.versionTextBox.Name = StringTable.GetString(-1394688642);
		this.versionTextBox.Size = new System.Drawing.Size(287, 20);
		this.versionTextBox.TabIndex = 5;
		this.browseButton.Location = new System.Drawing.Point(374, 31);
		this.browseButton.Name = StringTable.GetString(-1394688664);
		this.browseButton.Size = new System.Drawing.Size(142, 23);
		this.browseButton.TabIndex = 4;
		this.browseButton.Text = StringTable.GetString(-1394835804);
		this.browseButton.UseVisualStyleBackColor = true;
		this.authorTextBox.Location = new System.Drawing.Point(14, 32);
		this.authorTextBox.Name = StringTable.GetString(-1394688691);
		this.authorTextBox.Size = new System.Drawing.Size(354, 20);
		this.authorTextBox.TabIndex = 3;
		this.cancelButton.Enabled = false;
		this.cancelButton.Location = new System.Drawing.Point(12, 211);
		this.cancelButton.Name = StringTable.GetString(-1394776749);
		this.cancelButton.Size = new System.Drawing.Size(81, 23);
		this.cancelButton.TabIndex = 3;
		this.cancelButton.Text = StringTable.GetString(-1394811690);
		this.cancelButton.UseVisualStyleBackColor = true;
		this.startButton.Location = new System.Drawing.Point(382, 211);
		this.startButton.Name = StringTable.GetString(-1394691504);
		this.startButton.Size = new System.Drawing.Size(152, 23);
		this.startButton.TabIndex = 2;
		this.startButton.Text = StringTable.GetString(-1394843812);
		this.startButton.UseVisualStyleBackColor = true;
		this.statusLabel.AutoSize = true;
		this.statusLabel.Location = new System.Drawing.Point(99, 216);
		this.statusLabel.Name = StringTable.GetString(-1394777100);
		this.statusLabel.Size = new System.Drawing.Size(35, 13);
		this.statusLabel.TabIndex = 6;
		this.statusLabel.Text = StringTable.GetString(-1394775463);
		this.progressBar.Location = new System.Drawing.Point(12, 180);
		this.progressBar.Name = StringTable.GetString(-1394777868);
		this.progressBar.Size = new System.Drawing.Size(522, 23);
		this.progressBar.TabIndex = 7;
		base.AutoScaleMode = AutoScaleMode.None;
		base.ClientSize = new System.Drawing.Size(546, 243);
		base.Controls.Add(this.progressBar);
		base.Controls.Add(this.statusLabel);
		base.Controls.Add(this.cancelButton);
		base.Controls.Add(this.startButton);
		base.Controls.Add(this.detailsGroupBox);
		base.Controls.Add(this.titleGroupBox);
		base.Name = StringTable.GetString(-1394688729);
		this.Text = StringTable.GetString(-1394858996);
		base.FormClosing += this.ProgressDialog4_FormClosing;
		this.titleGroupBox.ResumeLayout(false);
		this.titleGroupBox.PerformLayout();
		this.detailsGroupBox.ResumeLayout(false);
		this.detailsGroupBox.PerformLayout();
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	void IFormHost.Show() {
		base.Show();
	}

	void IFormHost.Close() {
		base.Close();
	}

	/// <summary>
	/// Control.Invoke runs the delegate on the form's UI thread and needs the window handle, which
	/// IsHandleCreated lets callers check first.
	/// </summary>
	object IFormHost.Invoke(Delegate method) {
		return base.Invoke(method);
	}

	bool IFormHost.IsHandleCreated() {
		return base.IsHandleCreated;
	}

	bool IFormHost.IsDisposed() {
		return base.IsDisposed;
	}
}
