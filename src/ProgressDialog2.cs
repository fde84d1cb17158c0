/// <summary>
/// A Windows Forms panel holds a slider (0–100), two mutually exclusive option radios, an action
/// button, a progress bar that starts hidden, and several labels, all driven through small getters
/// and setters. The SelectionChanged event passes each subscription on to the slider's ValueChanged
/// and the second radio's CheckedChanged, while ActionClicked passes it on to the button's Click,
/// so handlers live on the child controls. The Add/Remove methods cross names: value handlers go to
/// SelectionChanged and selection handlers go to ActionClicked. The IUiDispatcher members let other
/// threads run work on this control's thread and check whether it is still usable.
/// </summary>
public sealed class ProgressDialog2 : BaseForm, IValueControl, IDescribedSettings, IRefreshable, IUiDispatcher
{
	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.GroupBox mainGroupBox;

	private ColorStripControl colorStrip;

	private System.Windows.Forms.Label descriptionLabel;

	private System.Windows.Forms.ProgressBar progressBar;

	private System.Windows.Forms.GroupBox optionsGroupBox;

	private System.Windows.Forms.Label trackBarLabel;

	private System.Windows.Forms.Button actionButton;

	private System.Windows.Forms.Label valueLabel;

	private System.Windows.Forms.RadioButton firstOptionRadio;

	private System.Windows.Forms.RadioButton secondOptionRadio;

	private System.Windows.Forms.TrackBar trackBar;

	private System.Windows.Forms.Label statusLabel;

	public ProgressDialog2()
	{
		// The localize and prepare calls must come after InitializeComponent, because the child
		// controls are only created there.
		InitializeComponent();
		ControlHelper.LocalizeControlChildren(this, null);
		ControlHelper.PrepareUserControl(this);
	}

	public override System.Windows.Forms.Button ActionButton
	{
		get
		{
			return actionButton;
		}
	}

	public int GetIndex()
	{
		return trackBar.Value;
	}

	public void SetIndex(int index)
	{
		// The slider's range is 0–100, set in InitializeComponent.
		ControlHelper.SetTrackBarValue(trackBar, index);
	}

	public void SetChecked(bool value) => firstOptionRadio.Checked = value;

	public void SetLabel(string value) => ValueCaption = value;

	public void SetTitle2(string value) => TrackBarCaption = value;

	/// <summary>
	/// The slider and the options recount (the reduce tool's value handler); the button starts and
	/// cancels (its selection handler, which compares the button's text).
	/// </summary>
	public void AddValueChanged(System.EventHandler value) => SelectionChanged += value;

	public void RemoveValueChanged(System.EventHandler value) => SelectionChanged -= value;

	public void AddSelectionChanged(System.EventHandler value) => ActionClicked += value;

	public void RemoveSelectionChanged(System.EventHandler value) => ActionClicked -= value;

	public string TrackBarCaption
	{
		set
		{
			((System.Windows.Forms.Control)trackBarLabel).Text = value;
		}
	}

	/// <summary>
	/// Locks the slider, button and both radios together, while SetEnabled touches only the button.
	/// </summary>
	public void SetInputsEnabled(bool enabled)
	{
		((System.Windows.Forms.Control)trackBar).Enabled = enabled;
		((System.Windows.Forms.Control)actionButton).Enabled = enabled;
		((System.Windows.Forms.Control)secondOptionRadio).Enabled = enabled;
		((System.Windows.Forms.Control)firstOptionRadio).Enabled = enabled;
	}

	public string ValueCaption
	{
		set
		{
			((System.Windows.Forms.Control)valueLabel).Text = value;
		}
	}

	public void SetAutoRotate(bool visible)
	{
		((System.Windows.Forms.Control)progressBar).Visible = visible;
	}

	/// <summary>
	/// ProgressBar keeps its default range of 0–100 here, and Value throws
	/// ArgumentOutOfRangeException outside it, so a value of 150 fails.
	/// </summary>
	public void SetLayerCount(int value)
	{
		progressBar.Value = value;
	}

	public bool IsActive()
	{
		// The designer checks the first radio by default, so this returns true until the user
		// picks the second radio.
		return firstOptionRadio.Checked;
	}

	public event System.EventHandler SelectionChanged
	{
		add
		{
			trackBar.ValueChanged += value;
			// The two radios share optionsGroupBox, so picking either one unchecks the other and
			// raises CheckedChanged on the second radio; this catches a switch in both directions.
			secondOptionRadio.CheckedChanged += value;
		}
		remove
		{
			trackBar.ValueChanged -= value;
			secondOptionRadio.CheckedChanged -= value;
		}
	}

	public event System.EventHandler ActionClicked
	{
		add
		{
			((System.Windows.Forms.Control)actionButton).Click += value;
		}
		remove
		{
			((System.Windows.Forms.Control)actionButton).Click -= value;
		}
	}

	private void OnSecondOptionCheckedChanged(object sender, System.EventArgs e)
	{
	}

	public void SetEnabled(bool enabled)
	{
		((System.Windows.Forms.Control)actionButton).Enabled = enabled;
	}

	public string StatusText
	{
		set
		{
			((System.Windows.Forms.Control)statusLabel).Text = value;
		}
	}

	public void SetSupportsDrag(bool visible)
	{
		((System.Windows.Forms.Control)statusLabel).Visible = visible;
	}

	/// <summary>
	/// The title is the action button's caption, which a click handler can read back.
	/// </summary>
	public string GetTitle() => ButtonText;

	public void SetTitle(string value) => ButtonText = value;

	public void SetDescription(string value) => StatusText = value;

	public string ButtonText
	{
		get
		{
			return ((System.Windows.Forms.Control)actionButton).Text;
		}
		set
		{
			((System.Windows.Forms.Control)actionButton).Text = value;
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

	/// <summary>
	/// SuspendLayout and BeginInit are paired with ResumeLayout and EndInit at the end, so layout
	/// and trackbar setup run once after every property is set.
	/// </summary>
	private void InitializeComponent()
	{
		mainGroupBox = new System.Windows.Forms.GroupBox();
		statusLabel = new System.Windows.Forms.Label();
		descriptionLabel = new System.Windows.Forms.Label();
		progressBar = new System.Windows.Forms.ProgressBar();
		optionsGroupBox = new System.Windows.Forms.GroupBox();
		trackBar = new System.Windows.Forms.TrackBar();
		valueLabel = new System.Windows.Forms.Label();
		firstOptionRadio = new System.Windows.Forms.RadioButton();
		secondOptionRadio = new System.Windows.Forms.RadioButton();
		trackBarLabel = new System.Windows.Forms.Label();
		actionButton = new System.Windows.Forms.Button();
		colorStrip = new ColorStripControl();
		((System.Windows.Forms.Control)mainGroupBox).SuspendLayout();
		((System.Windows.Forms.Control)optionsGroupBox).SuspendLayout();
		((System.ComponentModel.ISupportInitialize)trackBar).BeginInit();
		base.SuspendLayout();
		((System.Windows.Forms.Control)mainGroupBox).Controls.Add((System.Windows.Forms.Control)statusLabel);
		((System.Windows.Forms.Control)mainGroupBox).Controls.Add((System.Windows.Forms.Control)descriptionLabel);
		((System.Windows.Forms.Control)mainGroupBox).Controls.Add((System.Windows.Forms.Control)progressBar);
		((System.Windows.Forms.Control)mainGroupBox).Controls.Add((System.Windows.Forms.Control)optionsGroupBox);
		((System.Windows.Forms.Control)mainGroupBox).Controls.Add((System.Windows.Forms.Control)actionButton);
		((System.Windows.Forms.Control)mainGroupBox).Controls.Add((System.Windows.Forms.Control)colorStrip);
		((System.Windows.Forms.Control)mainGroupBox).Dock = System.Windows.Forms.DockStyle.Fill;
		((System.Windows.Forms.Control)mainGroupBox).Location = new System.Drawing.Point(0, 0);
		((System.Windows.Forms.Control)mainGroupBox).Margin = new System.Windows.Forms.Padding(16);
		((System.Windows.Forms.Control)mainGroupBox).Name = StringTable.lkx(-1394777559);
		((System.Windows.Forms.Control)mainGroupBox).Size = new System.Drawing.Size(435, 550);
		((System.Windows.Forms.Control)mainGroupBox).TabIndex = 0;
		mainGroupBox.TabStop = false;
		((System.Windows.Forms.Control)statusLabel).Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		((System.Windows.Forms.Control)statusLabel).Location = new System.Drawing.Point(17, 268);
		((System.Windows.Forms.Control)statusLabel).Name = StringTable.lkx(-1394777887);
		((System.Windows.Forms.Control)statusLabel).Size = new System.Drawing.Size(401, 18);
		((System.Windows.Forms.Control)statusLabel).TabIndex = 94;
		((System.Windows.Forms.Control)statusLabel).Text = StringTable.lkx(-1394775463);
		statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		((System.Windows.Forms.Control)descriptionLabel).Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		((System.Windows.Forms.Control)descriptionLabel).Location = new System.Drawing.Point(13, 26);
		((System.Windows.Forms.Control)descriptionLabel).Name = StringTable.lkx(-1394777284);
		((System.Windows.Forms.Control)descriptionLabel).Size = new System.Drawing.Size(404, 65);
		((System.Windows.Forms.Control)descriptionLabel).TabIndex = 92;
		((System.Windows.Forms.Control)descriptionLabel).Text = StringTable.lkx(-1394837520);
		((System.Windows.Forms.Control)progressBar).Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		((System.Windows.Forms.Control)progressBar).Location = new System.Drawing.Point(203, 292);
		((System.Windows.Forms.Control)progressBar).Name = StringTable.lkx(-1394777868);
		((System.Windows.Forms.Control)progressBar).Size = new System.Drawing.Size(214, 23);
		((System.Windows.Forms.Control)progressBar).TabIndex = 91;
		((System.Windows.Forms.Control)progressBar).Visible = false;
		((System.Windows.Forms.Control)optionsGroupBox).Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		((System.Windows.Forms.Control)optionsGroupBox).Controls.Add((System.Windows.Forms.Control)trackBar);
		((System.Windows.Forms.Control)optionsGroupBox).Controls.Add((System.Windows.Forms.Control)valueLabel);
		((System.Windows.Forms.Control)optionsGroupBox).Controls.Add((System.Windows.Forms.Control)firstOptionRadio);
		((System.Windows.Forms.Control)optionsGroupBox).Controls.Add((System.Windows.Forms.Control)secondOptionRadio);
		((System.Windows.Forms.Control)optionsGroupBox).Controls.Add((System.Windows.Forms.Control)trackBarLabel);
		((System.Windows.Forms.Control)optionsGroupBox).Location = new System.Drawing.Point(16, 94);
		((System.Windows.Forms.Control)optionsGroupBox).Name = StringTable.lkx(-1394777777);
		((System.Windows.Forms.Control)optionsGroupBox).Size = new System.Drawing.Size(401, 163);
		((System.Windows.Forms.Control)optionsGroupBox).TabIndex = 90;
		optionsGroupBox.TabStop = false;
		((System.Windows.Forms.Control)optionsGroupBox).Text = StringTable.lkx(-1394838119);
		((System.Windows.Forms.Control)trackBar).Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		((System.Windows.Forms.Control)trackBar).Location = new System.Drawing.Point(15, 59);
		trackBar.Maximum = 100;
		((System.Windows.Forms.Control)trackBar).Name = StringTable.lkx(-1394784510);
		((System.Windows.Forms.Control)trackBar).Size = new System.Drawing.Size(296, 45);
		((System.Windows.Forms.Control)trackBar).TabIndex = 4;
		trackBar.TickFrequency = 10;
		((System.Windows.Forms.Control)valueLabel).AutoSize = true;
		((System.Windows.Forms.Control)valueLabel).Location = new System.Drawing.Point(14, 123);
		((System.Windows.Forms.Control)valueLabel).Name = StringTable.lkx(-1394776787);
		((System.Windows.Forms.Control)valueLabel).Size = new System.Drawing.Size(177, 13);
		((System.Windows.Forms.Control)valueLabel).TabIndex = 12;
		((System.Windows.Forms.Control)valueLabel).Text = StringTable.lkx(-1394785038);
		((System.Windows.Forms.Control)firstOptionRadio).AutoSize = true;
		firstOptionRadio.Checked = true;
		((System.Windows.Forms.Control)firstOptionRadio).Location = new System.Drawing.Point(17, 28);
		((System.Windows.Forms.Control)firstOptionRadio).Name = StringTable.lkx(-1394779673);
		((System.Windows.Forms.Control)firstOptionRadio).Size = new System.Drawing.Size(104, 17);
		((System.Windows.Forms.Control)firstOptionRadio).TabIndex = 2;
		firstOptionRadio.TabStop = true;
		((System.Windows.Forms.Control)firstOptionRadio).Text = StringTable.lkx(-1394847661);
		((System.Windows.Forms.ButtonBase)firstOptionRadio).UseVisualStyleBackColor = true;
		((System.Windows.Forms.Control)secondOptionRadio).AutoSize = true;
		((System.Windows.Forms.Control)secondOptionRadio).Location = new System.Drawing.Point(208, 28);
		((System.Windows.Forms.Control)secondOptionRadio).Name = StringTable.lkx(-1394779692);
		((System.Windows.Forms.Control)secondOptionRadio).Size = new System.Drawing.Size(96, 17);
		((System.Windows.Forms.Control)secondOptionRadio).TabIndex = 3;
		((System.Windows.Forms.Control)secondOptionRadio).Text = StringTable.lkx(-1394847667);
		((System.Windows.Forms.ButtonBase)secondOptionRadio).UseVisualStyleBackColor = true;
		secondOptionRadio.CheckedChanged += new System.EventHandler(OnSecondOptionCheckedChanged);
		((System.Windows.Forms.Control)trackBarLabel).Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		((System.Windows.Forms.Control)trackBarLabel).AutoSize = true;
		((System.Windows.Forms.Control)trackBarLabel).Location = new System.Drawing.Point(339, 59);
		((System.Windows.Forms.Control)trackBarLabel).Name = StringTable.lkx(-1394777112);
		((System.Windows.Forms.Control)trackBarLabel).Size = new System.Drawing.Size(33, 13);
		((System.Windows.Forms.Control)trackBarLabel).TabIndex = 6;
		((System.Windows.Forms.Control)trackBarLabel).Text = StringTable.lkx(-1394775588);
		((System.Windows.Forms.Control)actionButton).Location = new System.Drawing.Point(16, 292);
		((System.Windows.Forms.Control)actionButton).Name = StringTable.lkx(-1394775476);
		((System.Windows.Forms.Control)actionButton).Size = new System.Drawing.Size(180, 23);
		((System.Windows.Forms.Control)actionButton).TabIndex = 0;
		((System.Windows.Forms.Control)actionButton).Text = StringTable.lkx(-1394838015);
		((System.Windows.Forms.ButtonBase)actionButton).UseVisualStyleBackColor = true;
		colorStrip.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		colorStrip.SetLineColor(System.Drawing.Color.LightGray);
		colorStrip.Location = new System.Drawing.Point(16, 334);
		colorStrip.Name = StringTable.lkx(-1394774243);
		colorStrip.Size = new System.Drawing.Size(401, 23);
		colorStrip.TabIndex = 88;
		colorStrip.Text = StringTable.lkx(-1394774243);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		base.Controls.Add((System.Windows.Forms.Control)mainGroupBox);
		base.Name = StringTable.lkx(-1394785081);
		base.Size = new System.Drawing.Size(435, 550);
		((System.Windows.Forms.Control)mainGroupBox).ResumeLayout(false);
		((System.Windows.Forms.Control)optionsGroupBox).ResumeLayout(false);
		((System.Windows.Forms.Control)optionsGroupBox).PerformLayout();
		((System.ComponentModel.ISupportInitialize)trackBar).EndInit();
		base.ResumeLayout(false);
	}

	object IUiDispatcher.Invoke(System.Delegate method)
	{
		// Control.Invoke runs the delegate on the thread that owns the handle and blocks until it
		// returns, so the handle must already exist.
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
		// Disabling this control also disables every child control.
		base.Enabled = allow;
	}
}

/// <summary>
/// Resolves a property display name from the resource strings and falls back to the key itself.
/// </summary>
internal sealed class LocalizedDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
{
	public LocalizedDisplayNameAttribute(string key)
	{
		try
		{
			DisplayNameValue = ResourceStrings.GetResourceManager().GetString(key);
			if (string.IsNullOrEmpty(DisplayNameValue))
			{
				// The key is used when the lookup returns null or empty or throws, so a key with
				// no entry shows as its own text.
				DisplayNameValue = key;
			}
		}
		catch (System.Exception)
		{
			DisplayNameValue = key;
		}
	}
}
