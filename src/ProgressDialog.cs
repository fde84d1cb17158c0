/*
 * Builds a fixed settings form: one group box filling the form holds five radio buttons, two
 * numeric boxes, a track bar, a progress bar and three buttons, and public methods read, write,
 * enable or hide these controls for the interfaces the class implements. The only state kept
 * outside the controls is _path, which backs PageTitle, and _disablePostProcess, which backs
 * IsBusy. The events have custom accessors that attach handlers straight to control Click or
 * ValueChanged events, and the Add…Handler methods route through those events. The IUiDispatcher
 * members pass through to the Control members of the same name, except SetAllowUpdate, which sets
 * Enabled. InitializeComponent runs in the constructor, before any of these members can touch the
 * control fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class ProgressDialog : BaseForm, ISliceSettingsView, IDescribedSettings, IRefreshable, IUiDispatcher
{
	/// <summary>
	/// Stays null until SetDescription or the PageTitle setter runs, and the getter returns it with
	/// the null-forgiving operator, so callers can still receive null.
	/// </summary>
	private string? _path;
	/// <summary>
	/// Read only by IsBusy and written only by SetSupportsDrag; no control uses it.
	/// </summary>
	private bool _disablePostProcess;
	private IContainer components;

	private Button btnStartNewProcess;

	private GroupBox gbAdvanced;

	private RadioButton rbURGBPLayReverseRL;

	private RadioButton rbURGBPLayReverseLR;

	private RadioButton rbURGBPlay;

	private ProgressBar forDebugging;

	private Button btnStopProcess;

	private Button btnSaveProcessValues;

	private Label forDebuggingreverse;

	private ColorStripControl fpcRasterMasksFolder;

	private ColorStripControl fpcRasterPostProcessMasksFolder;

	private Label lRasterPostProcessMasks;

	private ColorStripControl fpcRasterPlateMasksFolder;

	private NumericUpDown nudRasterPlateThickness;

	private Label lPlateThickness;

	private Label lRasterFrameNumbers;

	private NumericUpDown nudRasterLastFrameNumber;

	private Label lRasterLastFrameNumber;

	private TrackBar tbSleepDelayMs;

	private Label lSleepDelayMs;

	private Label lSleepDelayMsCaption;

	private RadioButton rbStaticLight2;
    private RadioButton rbDynamicLight;

    public ProgressDialog()
	{
		// Must come first, since the skin calls and every accessor read control fields that stay
		// null until it runs.
		InitializeComponent();
		ControlHelper.UpdateSkinControls(this, null);
		ControlHelper.SetSkinControl(this);
	}

	public override Button ActionButton
	{
		get
		{
			return btnStartNewProcess;
		}
	}

	/// <summary>
	/// Only the visibility of the ten advanced controls follows the flag; the position shift below
	/// runs on false and is never reversed on true.
	/// </summary>
	public void SetOptionsVisible(bool advanced)
	{
		lRasterPostProcessMasks.Visible = advanced;
		fpcRasterPostProcessMasksFolder.Visible = advanced;
		lRasterFrameNumbers.Visible = advanced;
		lPlateThickness.Visible = advanced;
		lSleepDelayMs.Visible = advanced;
		tbSleepDelayMs.Visible = advanced;
		nudRasterPlateThickness.Visible = advanced;
		nudRasterLastFrameNumber.Visible = advanced;
		lRasterLastFrameNumber.Visible = advanced;
		lSleepDelayMsCaption.Visible = advanced;
		if (!advanced)
		{
			// The shift is relative to the current Top, so btnStartNewProcess moves from 315 to
			// 135, and a second call with false moves it again, to -45.
			int num = 180;
			btnStopProcess.Top -= num;
			btnStartNewProcess.Top -= num;
			btnSaveProcessValues.Top -= num;
			fpcRasterPlateMasksFolder.Top -= num;
			fpcRasterMasksFolder.Top -= num;
			forDebugging.Top -= num;
		}
	}

	public int GetLayerCount()
	{
		// Reads the track bar, which ranges from 4 to 18 and starts at 8, not the progress bar
		// that SetLayerCount writes.
		return tbSleepDelayMs.Value;
	}

	public void SetLevel(int value)
	{
		ControlHelper.SetTrackBarAdvice(tbSleepDelayMs, value);
	}

	public void SetStartEnabled(bool enable)
	{
		// Pairs with StartClicked, which also binds to btnStopProcess.
		btnStopProcess.Enabled = enable;
	}

	public void SetCancelEnabled(bool enable)
	{
		// Pairs with CancelText and CancelClicked, which also use btnSaveProcessValues.
		btnSaveProcessValues.Enabled = enable;
	}

	public string CancelText
	{
		set
		{
			btnSaveProcessValues.Text = value;
		}
	}

	public string LevelUnitText
	{
		set
		{
			lSleepDelayMs.Text = value;
		}
	}

	public float GetWidth()
	{
		// The decimal is cast to float; InitializeComponent limits the control to 10 through 90.
		return (float)nudRasterPlateThickness.Value;
	}

	public void SetWidth(float value)
	{
		ControlHelper.SetNumericAdvice(nudRasterPlateThickness, value);
	}

	public void SetWidthEnabled(bool enable)
	{
		nudRasterPlateThickness.Enabled = enable;
	}

	public float GetThreshold()
	{
		// The control shows one decimal place and keeps the NumericUpDown default range of 0 to
		// 100, starting at 5.
		return (float)nudRasterLastFrameNumber.Value;
	}

	public void SetThreshold(float value)
	{
		ControlHelper.SetNumericAdvice(nudRasterLastFrameNumber, value);
	}

	public void SetThresholdEnabled(bool enable)
	{
		nudRasterLastFrameNumber.Enabled = enable;
	}

	public void SetDefaultModeEnabled(bool enable)
	{
		// rbDynamicLight is not in this group, so it stays enabled while the other four are
		// disabled.
		rbURGBPLayReverseLR.Enabled = enable;
		rbURGBPlay.Enabled = enable;
		rbURGBPLayReverseRL.Enabled = enable;
		rbStaticLight2.Enabled = enable;
	}

	/// <summary>
	/// The radio buttons are checked in this order. If none of the four is checked, the result is
	/// MaximumAmountOfObjectsToPrint, which SetGoal maps to rbURGBPLayReverseRL.
	/// </summary>
	public OptimizationGoal GetGoal()
	{
		// All five radios share gbAdvanced, so at most one is checked and the order of the tests
		// matters only when none is.
		if (rbURGBPLayReverseLR.Checked)
		{
			return OptimizationGoal.MinimumCriticalSurface;
		}
		if (rbURGBPlay.Checked)
		{
			return OptimizationGoal.MinimumBuildTime;
		}
		if (rbStaticLight2.Checked)
		{
			return OptimizationGoal.LargestFlatSurface;
		}
		if (rbDynamicLight.Checked)
		{
			return OptimizationGoal.MinimizeIslandCount;
		}
		return OptimizationGoal.MaximumAmountOfObjectsToPrint;
	}

	/// <summary>
	/// Any goal other than these four, MaximumAmountOfObjectsToPrint included, checks rbURGBPLayReverseRL, so GetGoal
	/// after SetGoal returns the same goal for all five modes.
	/// </summary>
	public void SetGoal(OptimizationGoal goal)
	{
		// Checking one radio unchecks its checked sibling, and both raise CheckedChanged, so goal
		// handlers run inside SetGoal.
		if (goal == OptimizationGoal.MinimumCriticalSurface)
		{
			rbURGBPLayReverseLR.Checked = true;
		}
		else if (goal == OptimizationGoal.MinimumBuildTime)
		{
			rbURGBPlay.Checked = true;
		}
		else if (goal == OptimizationGoal.LargestFlatSurface)
		{
			rbStaticLight2.Checked = true;
		}
		else if (goal == OptimizationGoal.MinimizeIslandCount)
		{
			rbDynamicLight.Checked = true;
		}
		else
		{
			rbURGBPLayReverseRL.Checked = true;
		}
	}

	public void SetLevelEnabled(bool enable)
	{
		tbSleepDelayMs.Enabled = enable;
	}

	public void SetAutoRotate(bool visible)
	{
		forDebugging.Visible = visible;
	}

	public void SetLayerCount(int value)
	{
		// ProgressBar.Value throws ArgumentOutOfRangeException outside its Minimum and Maximum,
		// which keep the defaults of 0 and 100.
		forDebugging.Value = value;
	}

	public void SetEnabled(bool enable)
	{
		btnStartNewProcess.Enabled = enable;
	}

	public string GetTitle() => ActionText;

	public void SetTitle(string value) => ActionText = value;

	/// <summary>
	/// The description lands in _path only; no control shows it.
	/// </summary>
	public void SetDescription(string value) => PageTitle = value;

	public void SetGoalDescription(string text) => CancelText = text;

	public void SetProgressText(string text) => LevelUnitText = text;

	public void AddStartClickHandler(EventHandler handler) => StartClicked += handler;

	public void AddCancelClickHandler(EventHandler handler) => CancelClicked += handler;

	/// <summary>
	/// After this call the handler watches all five radios, so a single user change runs it twice:
	/// once for the radio that clears and once for the radio that checks.
	/// </summary>
	public void AddGoalChangedHandler(EventHandler handler)
	{
		AddDefaultModeChangedHandler(handler);
		rbDynamicLight.CheckedChanged += handler;
	}

	public void AddLevelChangedHandler(EventHandler handler) => LevelChanged += handler;

	public void AddThresholdChangedHandler(EventHandler handler) => nudRasterLastFrameNumber.ValueChanged += handler;

	public void AddWidthChangedHandler(EventHandler handler) => nudRasterPlateThickness.ValueChanged += handler;

	/// <summary>
	/// The same four radios that SetDefaultModeEnabled switches.
	/// </summary>
	public void AddDefaultModeChangedHandler(EventHandler handler)
	{
		rbURGBPLayReverseLR.CheckedChanged += handler;
		rbURGBPlay.CheckedChanged += handler;
		rbURGBPLayReverseRL.CheckedChanged += handler;
		rbStaticLight2.CheckedChanged += handler;
	}

	/// <summary>
	/// Shares btnStartNewProcess with ActionClicked and ActionButton.
	/// </summary>
	public void AddOptionsClickHandler(EventHandler handler) => ActionClicked += handler;

	public string ActionText
	{
		get
		{
			return btnStartNewProcess.Text;
		}
		set
		{
			btnStartNewProcess.Text = value;
		}
	}

	public string PageTitle
	{
		get
		{
			return _path!;
		}
		set
		{
			_path = value;
		}
	}

	public bool IsBusy()
	{
		return _disablePostProcess;
	}

	public void SetSupportsDrag(bool value)
	{
		_disablePostProcess = value;
	}

	/// <summary>
	/// No delegate is stored on the form, so removal works only with the same delegate instance
	/// that was attached to the button.
	/// </summary>
	public event EventHandler ActionClicked
	{
		add
		{
			btnStartNewProcess.Click += value;
		}
		remove
		{
			btnStartNewProcess.Click -= value;
		}
	}

	public event EventHandler StartClicked
	{
		add
		{
			btnStopProcess.Click += value;
		}
		remove
		{
			btnStopProcess.Click -= value;
		}
	}

	public event EventHandler CancelClicked
	{
		add
		{
			btnSaveProcessValues.Click += value;
		}
		remove
		{
			btnSaveProcessValues.Click -= value;
		}
	}

	public event EventHandler LevelChanged
	{
		add
		{
			tbSleepDelayMs.ValueChanged += value;
		}
		remove
		{
			tbSleepDelayMs.ValueChanged -= value;
		}
	}

	protected override void Dispose(bool disposing)
	{
		// Disposes the designer container only when disposing from code; the base call runs in
		// both cases.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// BeginInit and SuspendLayout defer range checks and layout until EndInit and ResumeLayout, so
	/// each Value can be set next to its Minimum and Maximum without an order error.
	/// </summary>
	private void InitializeComponent()
	{
		btnStartNewProcess = new Button();
		gbAdvanced = new GroupBox();
		rbDynamicLight = new RadioButton();
		rbStaticLight2 = new RadioButton();
		lRasterPostProcessMasks = new Label();
		fpcRasterPostProcessMasksFolder = new ColorStripControl();
		nudRasterPlateThickness = new NumericUpDown();
		lPlateThickness = new Label();
		lRasterFrameNumbers = new Label();
		nudRasterLastFrameNumber = new NumericUpDown();
		lRasterLastFrameNumber = new Label();
		tbSleepDelayMs = new TrackBar();
		lSleepDelayMs = new Label();
		lSleepDelayMsCaption = new Label();
		fpcRasterPlateMasksFolder = new ColorStripControl();
		fpcRasterMasksFolder = new ColorStripControl();
		forDebuggingreverse = new Label();
		rbURGBPLayReverseRL = new RadioButton();
		forDebugging = new ProgressBar();
		rbURGBPlay = new RadioButton();
		btnStopProcess = new Button();
		btnSaveProcessValues = new Button();
		rbURGBPLayReverseLR = new RadioButton();
		gbAdvanced.SuspendLayout();
		((ISupportInitialize)nudRasterPlateThickness).BeginInit();
		((ISupportInitialize)nudRasterLastFrameNumber).BeginInit();
		((ISupportInitialize)tbSleepDelayMs).BeginInit();
		SuspendLayout();
		btnStartNewProcess.Location = new Point(16, 315);
		btnStartNewProcess.Name = "btnStartNewProcess";
		btnStartNewProcess.Size = new Size(234, 23);
		btnStartNewProcess.TabIndex = 6;
		btnStartNewProcess.Text = "Calculator metaspēlē visas vajadzīgās ekspozīcijas!";
		btnStartNewProcess.UseVisualStyleBackColor = true;
		gbAdvanced.Controls.Add(rbDynamicLight);
		gbAdvanced.Controls.Add(rbStaticLight2);
		gbAdvanced.Controls.Add(lRasterPostProcessMasks);
		gbAdvanced.Controls.Add(fpcRasterPostProcessMasksFolder);
		gbAdvanced.Controls.Add(nudRasterPlateThickness);
		gbAdvanced.Controls.Add(lPlateThickness);
		gbAdvanced.Controls.Add(lRasterFrameNumbers);
		gbAdvanced.Controls.Add(lRasterLastFrameNumber);
		gbAdvanced.Controls.Add(nudRasterLastFrameNumber);
		gbAdvanced.Controls.Add(lSleepDelayMs);
		gbAdvanced.Controls.Add(tbSleepDelayMs);
		gbAdvanced.Controls.Add(lSleepDelayMsCaption);
		gbAdvanced.Controls.Add(fpcRasterPlateMasksFolder);
		gbAdvanced.Controls.Add(fpcRasterMasksFolder);
		gbAdvanced.Controls.Add(forDebuggingreverse);
		gbAdvanced.Controls.Add(btnStartNewProcess);
		gbAdvanced.Controls.Add(rbURGBPLayReverseRL);
		gbAdvanced.Controls.Add(forDebugging);
		gbAdvanced.Controls.Add(rbURGBPlay);
		gbAdvanced.Controls.Add(btnStopProcess);
		gbAdvanced.Controls.Add(btnSaveProcessValues);
		gbAdvanced.Controls.Add(rbURGBPLayReverseLR);
		gbAdvanced.Dock = DockStyle.Fill;
		gbAdvanced.Location = new Point(0, 0);
		gbAdvanced.Name = "gbAdvanced";
		gbAdvanced.Size = new Size(438, 511);
		gbAdvanced.TabIndex = 0;
		gbAdvanced.TabStop = false;
		rbDynamicLight.AutoSize = true;
		rbDynamicLight.Location = new Point(17, 142);
		rbDynamicLight.Name = "rbDynamicLight";
		rbDynamicLight.Size = new Size(121, 17);
		rbDynamicLight.TabIndex = 159;
		rbDynamicLight.Text = "Komstrukciias gaisma";
		rbDynamicLight.UseVisualStyleBackColor = true;
		rbStaticLight2.AutoSize = true;
		rbStaticLight2.Location = new Point(17, 119);
		rbStaticLight2.Name = "rbStaticLight2";
		rbStaticLight2.Size = new Size(114, 17);
		rbStaticLight2.TabIndex = 158;
		rbStaticLight2.Text = "8 bitu statiskā gaisma";
		rbStaticLight2.UseVisualStyleBackColor = true;
		lRasterPostProcessMasks.BackColor = Color.Transparent;
		lRasterPostProcessMasks.Location = new Point(13, 174);
		lRasterPostProcessMasks.Name = "lRasterPostProcessMasks";
		lRasterPostProcessMasks.Size = new Size(121, 17);
		lRasterPostProcessMasks.TabIndex = 157;
		lRasterPostProcessMasks.Text = "Post Process mask:";
		fpcRasterPostProcessMasksFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		fpcRasterPostProcessMasksFolder.SetLineColor(Color.LightGray);
		fpcRasterPostProcessMasksFolder.Location = new Point(149, 168);
		fpcRasterPostProcessMasksFolder.Name = "fpcRasterPostProcessMasksFolder";
		fpcRasterPostProcessMasksFolder.Size = new Size(268, 23);
		fpcRasterPostProcessMasksFolder.TabIndex = 156;
		fpcRasterPostProcessMasksFolder.Text = "fpcRasterPostProcessMasksFolder";
		nudRasterPlateThickness.Location = new Point(256, 277);
		nudRasterPlateThickness.Maximum = new decimal(new int[4] { 90, 0, 0, 0 });
		nudRasterPlateThickness.Minimum = new decimal(new int[4] { 10, 0, 0, 0 });
		nudRasterPlateThickness.Name = "nudRasterPlateThickness";
		nudRasterPlateThickness.Size = new Size(114, 20);
		nudRasterPlateThickness.TabIndex = 5;
		nudRasterPlateThickness.TextAlign = HorizontalAlignment.Right;
		nudRasterPlateThickness.Value = new decimal(new int[4] { 10, 0, 0, 0 });
		lPlateThickness.AutoSize = true;
		lPlateThickness.Location = new Point(14, 277);
		lPlateThickness.Name = "lPlateThickness";
		lPlateThickness.Size = new Size(88, 13);
		lPlateThickness.TabIndex = 154;
		lPlateThickness.Text = "Plate Thickness:";
		lRasterFrameNumbers.AutoSize = true;
		lRasterFrameNumbers.Location = new Point(14, 248);
		lRasterFrameNumbers.Name = "lRasterFrameNumbers";
		lRasterFrameNumbers.Size = new Size(147, 13);
		lRasterFrameNumbers.TabIndex = 153;
		lRasterFrameNumbers.Text = "Raster Last frame number:";
		lRasterLastFrameNumber.AutoSize = true;
		lRasterLastFrameNumber.Location = new Point(389, 253);
		lRasterLastFrameNumber.Name = "lRasterLastFrameNumber";
		lRasterLastFrameNumber.Size = new Size(23, 13);
		lRasterLastFrameNumber.TabIndex = 152;
		lRasterLastFrameNumber.Text = "131";
		nudRasterLastFrameNumber.DecimalPlaces = 1;
		nudRasterLastFrameNumber.Location = new Point(256, 251);
		nudRasterLastFrameNumber.Name = "nudRasterLastFrameNumber";
		nudRasterLastFrameNumber.Size = new Size(114, 20);
		nudRasterLastFrameNumber.TabIndex = 4;
		nudRasterLastFrameNumber.TextAlign = HorizontalAlignment.Right;
		nudRasterLastFrameNumber.Value = new decimal(new int[4] { 5, 0, 0, 0 });
		lSleepDelayMs.AutoSize = true;
		lSleepDelayMs.Location = new Point(393, 201);
		lSleepDelayMs.Name = "lSleepDelayMs";
		lSleepDelayMs.Size = new Size(19, 13);
		lSleepDelayMs.TabIndex = 150;
		lSleepDelayMs.Text = "512";
		tbSleepDelayMs.Location = new Point(256, 201);
		tbSleepDelayMs.Maximum = 18;
		tbSleepDelayMs.Minimum = 4;
		tbSleepDelayMs.Name = "tbSleepDelayMs";
		tbSleepDelayMs.Size = new Size(117, 45);
		tbSleepDelayMs.TabIndex = 3;
		tbSleepDelayMs.Value = 8;
		lSleepDelayMsCaption.BackColor = Color.Transparent;
		lSleepDelayMsCaption.Location = new Point(14, 201);
		lSleepDelayMsCaption.Name = "lSleepDelayMs";
		lSleepDelayMsCaption.Size = new Size(121, 45);
		lSleepDelayMsCaption.TabIndex = 148;
		lSleepDelayMsCaption.Text = "Sleep Delay milliseconds:";
		fpcRasterPlateMasksFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		fpcRasterPlateMasksFolder.SetLineColor(Color.LightGray);
		fpcRasterPlateMasksFolder.Location = new Point(17, 407);
		fpcRasterPlateMasksFolder.Name = "fpcRasterPlateMasksFolder";
		fpcRasterPlateMasksFolder.Size = new Size(402, 23);
		fpcRasterPlateMasksFolder.TabIndex = 8;
		fpcRasterPlateMasksFolder.Text = "fpcRasterPlateMasksFolder";
		fpcRasterMasksFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		fpcRasterMasksFolder.SetLineColor(Color.LightGray);
		fpcRasterMasksFolder.Location = new Point(16, 348);
		fpcRasterMasksFolder.Name = "fpcRasterMasksFolder";
		fpcRasterMasksFolder.Size = new Size(402, 23);
		fpcRasterMasksFolder.TabIndex = 6;
		fpcRasterMasksFolder.Text = "fpcRasterMasksFolder";
		forDebuggingreverse.AutoSize = true;
		forDebuggingreverse.Location = new Point(14, 29);
		forDebuggingreverse.Name = "forDebuggingreverse";
		forDebuggingreverse.Size = new Size(113, 13);
		forDebuggingreverse.TabIndex = 0;
		forDebuggingreverse.Text = "Reverse left to right.";
		rbURGBPLayReverseRL.AutoSize = true;
		rbURGBPLayReverseRL.Location = new Point(17, 96);
		rbURGBPLayReverseRL.Name = "rbURGBPLayReverseRL";
		rbURGBPLayReverseRL.Size = new Size(186, 17);
		rbURGBPLayReverseRL.TabIndex = 2;
		rbURGBPLayReverseRL.Text = "URGBPLay calcualted, reverse R L.";
		rbURGBPLayReverseRL.UseVisualStyleBackColor = true;
		forDebugging.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		forDebugging.Location = new Point(256, 315);
		forDebugging.Name = "forDebugging";
		forDebugging.Size = new Size(162, 23);
		forDebugging.TabIndex = 1;
		rbURGBPlay.AutoSize = true;
		rbURGBPlay.Location = new Point(17, 73);
		rbURGBPlay.Name = "rbURGBPlay";
		rbURGBPlay.Size = new Size(112, 17);
		rbURGBPlay.TabIndex = 1;
		rbURGBPlay.Text = "Drukāejama zona";
		rbURGBPlay.UseVisualStyleBackColor = true;
		btnStopProcess.Location = new Point(17, 437);
		btnStopProcess.Name = "btnStopProcess";
		btnStopProcess.Size = new Size(234, 23);
		btnStopProcess.TabIndex = 8;
		btnStopProcess.Text = "Stop the current process";
		btnStopProcess.UseVisualStyleBackColor = true;
		btnSaveProcessValues.Location = new Point(17, 377);
		btnSaveProcessValues.Name = "btnSaveProcessValues";
		btnSaveProcessValues.Size = new Size(234, 23);
		btnSaveProcessValues.TabIndex = 7;
		btnSaveProcessValues.Text = "Uzliec šos vīrtībīnas!";
		btnSaveProcessValues.UseVisualStyleBackColor = true;
        rbURGBPLayReverseLR.AutoSize = true;
        rbURGBPLayReverseLR.Checked = true;
        rbURGBPLayReverseLR.Location = new Point(17, 50);
        rbURGBPLayReverseLR.Name = "rbURGBPLayReverseLR";
        rbURGBPLayReverseLR.Size = new Size(134, 17);
        rbURGBPLayReverseLR.TabIndex = 0;
        rbURGBPLayReverseLR.TabStop = true;
        rbURGBPLayReverseLR.Text = "Reversētais režīms";
        rbURGBPLayReverseLR.UseVisualStyleBackColor = true;
		base.AutoScaleMode = AutoScaleMode.None;
		Controls.Add(gbAdvanced);
		Name = "PanelProcessRaster";
		Size = new Size(438, 511);
		gbAdvanced.ResumeLayout(false);
		gbAdvanced.PerformLayout();
		((ISupportInitialize)nudRasterPlateThickness).EndInit();
		((ISupportInitialize)nudRasterLastFrameNumber).EndInit();
		((ISupportInitialize)tbSleepDelayMs).EndInit();
		ResumeLayout(false);
	}

	object IUiDispatcher.Invoke(Delegate method)
	{
		// Control.Invoke runs the delegate on the form's UI thread, blocks until it finishes and
		// returns its result; it needs a created handle.
		object result = base.Invoke(method);
		return result;
	}

	bool IUiDispatcher.IsDisposed()
	{
		bool isDisposed = base.IsDisposed;
		return isDisposed;
	}

	bool IUiDispatcher.IsHandleCreated()
	{
		bool isHandleCreated = base.IsHandleCreated;
		return isHandleCreated;
	}

	void IUiDispatcher.SetAllowUpdate(bool bValue)
	{
		// Disabling the form also disables every child control, so the user cannot interact with
		// them.
		base.Enabled = bValue;
	}
}
