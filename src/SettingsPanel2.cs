/*
 * Presents print settings as WinForms controls: a motion group with three action buttons and a
 * status area on top, then a color strip and a five-page tab control (supports, stirring,
 * exposure, layers, tools). The controls themselves hold the values, since each Get/Is method
 * reads a control and each Set method writes one, with no separate copy kept. Public events either
 * forward control events directly or are raised from private handlers with a boxed value as
 * sender. The explicit IPrintSettingsPanel members map profile, path and notes setters onto button
 * captions and status text, and map their Add/Remove pairs onto these events. The IUiDispatcher
 * members expose the control's threading and enable state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MiteZa.fsettings;

/// <summary>
/// Because no state is cached, a setter's effect is whatever the target control accepts, and a
/// getter afterwards returns the control's value, not necessarily the argument passed in.
/// </summary>
public sealed class SettingsPanel2 : BaseForm, IPrintSettingsPanel, IRefreshable, IUiDispatcher
{
	/// <summary>
	/// Disposed in Dispose only when non-null; the shown InitializeComponent never assigns it, so
	/// the null check is what keeps Dispose from failing.
	/// </summary>
	private IContainer components;

	private GroupBox mainGroupBox;

	private TabControl tabControl;

	private TabPage supportsTabPage;

	private TabPage stirringTabPage;

	private Label colorStripLabel;

	private ColorStripControl colorStrip;

	private Label pointPlacementLabel;

	private ComboBox pointPlacementComboBox;

	private Label pointSamplingLabel;

	private ComboBox pointSamplingComboBox;

	private Label pointPlacementUnitLabel;

	private Label waitAfterLiftLabel;

	private CheckBox tiltCheckBox;

	private NumericUpDown tiltSpeedNumeric;

	private Label supportDiameterLabel;

	private Label tiltSpeedUnitLabel;

	private NumericUpDown supportDiameterNumeric;

	private Label supportStructureLabel;

	private ComboBox supportStructureComboBox;

	private Label stirringSpeedBulletLabel;

	private Label stirringDurationBulletLabel;

	private Label stirringDurationLabel;

	private Label stirringSpeedLabel;

	private Label stirringDurationUnitLabel;

	private NumericUpDown stirringDurationNumeric;

	private Label stirringSpeedUnitLabel;

	private NumericUpDown stirringSpeedNumeric;

	private CheckBox stirringCheckBox;

	/// <summary>
	/// Carries the same caption as supportEnabledCheckBox; SetIsSupportEnabled writes both, but a
	/// user click on one does not change the other, and each raises ToggleChanged on its own.
	/// </summary>
	private CheckBox stirringSupportCheckBox;

	private TabPage exposureTabPage;

	private GroupBox lightGroupBox;

	private NumericUpDown layerHeightNumeric;

	private Label layerHeightUnitLabel;

	private Label layerHeightLabel;

	private NumericUpDown lightDurationNumeric;

	private Label lightDurationUnitLabel;

	private Label lightDurationLabel;

	private NumericUpDown lightPowerNumeric;

	private Label lightPowerUnitLabel;

	private CheckBox lightSavingCheckBox;

	private TabPage layersTabPage;

	private GroupBox layersGroupBox;

	private Label fillDensityLabel;

	private Label firstLayerCountLabel;

	private NumericUpDown fillDensityNumeric;

	private CheckBox adaptiveLayersCheckBox;

	private NumericUpDown firstLayerCountNumeric;

	private TabPage toolsTabPage;

	private CheckBox pressureCompensatedCheckBox;

	private NumericUpDown tiltDelayNumeric;

	private Label tiltDelayUnitLabel;

	private Label tiltDelayLabel;

	private Button rightButton;

	private Button leftButton;

	private Button middleButton;

	private Label wallThicknessUnitLabel;

	private Label wallThicknessLabel;

	private NumericUpDown wallThicknessNumeric;

	private Button secondaryButton;

	private Button bottomButton;

	private Button topButton;

	private GroupBox motionGroupBox;

	private NumericUpDown liftSpeedNumeric;

	private Label liftSpeedUnitLabel;

	private Label liftSpeedLabel;

	private CheckBox autoPauseCheckBox;

	private Label retractSpeedUnitLabel;

	private Label retractSpeedLabel;

	private NumericUpDown retractSpeedNumeric;

	private CheckBox supportEnabledCheckBox;

	/// <summary>
	/// Spans 5..175 with default 100, the same range as exposureNumeric; SetExposureTime writes
	/// both, and both report user changes through NumberChanged.
	/// </summary>
	private TrackBar exposureTrackBar;

	private Label exposureLabel;

	private NumericUpDown exposureNumeric;

	private Label exposureUnitLabel;

	private NumericUpDown liftDistanceNumeric;

	private Label liftDistanceLabel;

	private Label liftDistanceUnitLabel;

	private GroupBox stirringGroupBox;

	private GroupBox toolsGroupBox;

	private Label fillDensityUnitLabel;

	private Label firstLayerCountUnitLabel;

	private GroupBox supportsGroupBox;

	private Label statusLabel;

	private ProgressBar progressBar;

	/// <summary>
	/// Runs in whole steps from 0 (the default minimum) to 90, with a tick every 5;
	/// waitAfterLiftValueLabel beside it is only updated by SetWaitAfterLift and AngleText.
	/// </summary>
	private TrackBar waitAfterLiftTrackBar;

	private Label waitAfterLiftValueLabel;

	private GroupBox waitGroupBox;

	private NumericUpDown normalWaitNumeric;

	private Label normalWaitUnitLabel;

	private Label normalWaitLabel;

	private NumericUpDown bottomWaitNumeric;

	private Label bottomWaitUnitLabel;

	private Label bottomWaitLabel;

	private GroupBox vatGroupBox;

	private CheckBox retractPauseCheckBox;

	private CheckBox vatHeatingCheckBox;

	private NumericUpDown vatTemperatureNumeric;

	private Label vatTemperatureUnitLabel;

	private NumericUpDown retractPauseNumeric;

	private Label retractPauseUnitLabel;

	private Label bottomLayersLabel;

	private Label bottomLayersUnitLabel;

	private NumericUpDown bottomLayersNumeric;

	public SettingsPanel2()
	{
		// Must run first, since localization, preparation and the combo bindings below all touch
		// the control fields that it creates.
		InitializeComponent();
		ControlHelper.LocalizeControlChildren(this, null);
		ControlHelper.PrepareUserControl(this);
		// The enum item lists must be bound before any Get/Set of PointPlacement, PointSampling or
		// SupportStructureType, because those methods go through SelectedValue.
		ComboBinder.BindEnumItems<PointPlacement>(pointPlacementComboBox);
		ComboBinder.BindEnumItems<PointSampling>(pointSamplingComboBox);
		ComboBinder.BindEnumItems<SupportStructureType>(supportStructureComboBox);
	}

	/// <summary>
	/// Hollowing maps to topButton, SupportEditing to middleButton, and every other Workspace.CurrentPrintStage
	/// value to leftButton.
	/// </summary>
	public override Button ActionButton
	{
		get
		{
			if (Workspace.CurrentPrintStage == Workspace.ToolKind.Hollowing)
			{
				return topButton;
			}
			if (Workspace.CurrentPrintStage == Workspace.ToolKind.SupportEditing)
			{
				return middleButton;
			}
			return leftButton;
		}
	}

	public bool GetSupportEnabled()
	{
		return supportEnabledCheckBox.Checked;
	}

	public void SetIsSupportEnabled(bool value)
	{
		// CheckedChanged fires only when Checked actually changes, so this raises ToggleChanged
		// zero, one or two times depending on each box's previous state.
		supportEnabledCheckBox.Checked = value;
		stirringSupportCheckBox.Checked = value;
	}

	public bool IsLightSaving()
	{
		return lightSavingCheckBox.Checked;
	}

	public void SetLightSaving(bool value)
	{
		lightSavingCheckBox.Checked = value;
	}

	public float GetLightPower()
	{
		// The decimal-to-float conversion can shift the last digits, so a box showing 0.1 returns
		// the nearest float to 0.1 rather than an exact tenth.
		return (float)lightPowerNumeric.Value;
	}

	public void SetLightPower(float value)
	{
		ControlHelper.SetNumericValueFromDouble(lightPowerNumeric, value);
	}

	public float GetWaitAfterLift()
	{
		// The track bar only holds integers, so this always returns a whole number, for example
		// 45f.
		return waitAfterLiftTrackBar.Value;
	}

	public void SetWaitAfterLift(float value)
	{
		// The cast truncates toward zero, so 45.7 moves the bar to 45 while the label below is
		// built from the untruncated 45.7.
		ControlHelper.SetTrackBarValue(waitAfterLiftTrackBar, (int)value);
		waitAfterLiftValueLabel.Text = value.ToString(StringTable.lkx(-1394829374)) + StringTable.lkx(-1394791038);
	}

	public string AngleText
	{
		set
		{
			// Writes the same label as SetWaitAfterLift, so whichever runs last determines the
			// text shown next to the bar.
			waitAfterLiftValueLabel.Text = value;
		}
	}

	public float GetExposureTime()
	{
		return (float)exposureNumeric.Value;
	}

	public void SetExposureTime(float value)
	{
		// The numeric box is set first; if the value changes, its ValueChanged handler raises
		// NumberChanged before the track bar is moved.
		ControlHelper.SetNumericValueFromDouble(exposureNumeric, value);
		// Truncated like SetWaitAfterLift (12.9 becomes 12); setting TrackBar.Value outside its
		// 5..175 range throws an argument exception.
		exposureTrackBar.Value = (int)value;
	}

	public float GetStirringDuration()
	{
		return (float)stirringDurationNumeric.Value;
	}

	public void SetStirringDuration(float value)
	{
		ControlHelper.SetNumericValueFromDouble(stirringDurationNumeric, value);
	}

	public float GetStirringSpeed()
	{
		return (float)stirringSpeedNumeric.Value;
	}

	public void SetStirringSpeed(float value)
	{
		ControlHelper.SetNumericValueFromDouble(stirringSpeedNumeric, value);
	}

	public float GetLiftSpeed()
	{
		return (float)liftSpeedNumeric.Value;
	}

	public void SetLiftSpeed(float value)
	{
		ControlHelper.SetNumericValueFromDouble(liftSpeedNumeric, value);
	}

	public float GetLiftDistance()
	{
		return (float)liftDistanceNumeric.Value;
	}

	public void SetLiftDistance(float value)
	{
		ControlHelper.SetNumericValueFromDouble(liftDistanceNumeric, value);
	}

	public float GetRetractSpeed()
	{
		return (float)retractSpeedNumeric.Value;
	}

	public void SetRetractSpeed(float value)
	{
		ControlHelper.SetNumericValueFromDouble(retractSpeedNumeric, value);
	}

	public bool IsVatHeatingEnabled()
	{
		return vatHeatingCheckBox.Checked;
	}

	public void SetVatHeatingEnabled(bool value)
	{
		vatHeatingCheckBox.Checked = value;
	}

	public float GetVatTemperature()
	{
		return (float)vatTemperatureNumeric.Value;
	}

	public void SetVatTemperature(float value)
	{
		ControlHelper.SetNumericValueFromDouble(vatTemperatureNumeric, value);
	}

	public bool IsRetractPauseEnabled()
	{
		return retractPauseCheckBox.Checked;
	}

	public void SetRetractPauseEnabled(bool value)
	{
		retractPauseCheckBox.Checked = value;
	}

	public float GetRetractPauseTime()
	{
		return (float)retractPauseNumeric.Value;
	}

	public void SetRetractPauseTime(float value)
	{
		ControlHelper.SetNumericValueFromDouble(retractPauseNumeric, value);
	}

	public bool IsAutoPaused()
	{
		return autoPauseCheckBox.Checked;
	}

	public void SetAutoPaused(bool value)
	{
		autoPauseCheckBox.Checked = value;
	}

	public int GetBottomLayers()
	{
		// The box has no decimal places and spans 1..4, so the truncating cast returns its
		// displayed whole number.
		return (int)bottomLayersNumeric.Value;
	}

	/// <summary>
	/// Values outside the box's Minimum..Maximum are passed straight to ControlHelper.SetNumericValue; how they
	/// are handled depends on that helper.
	/// </summary>
	public void SetBottomLayers(int value)
	{
		ControlHelper.SetNumericValue(bottomLayersNumeric, (decimal)value);
	}

	public float GetTiltDelay()
	{
		return (float)tiltDelayNumeric.Value;
	}

	public void SetTiltDelay(float value)
	{
		ControlHelper.SetNumericValueFromDouble(tiltDelayNumeric, value);
	}

	public bool IsPressureCompensated()
	{
		return pressureCompensatedCheckBox.Checked;
	}

	public void SetPressureCompensated(bool value)
	{
		pressureCompensatedCheckBox.Checked = value;
	}

	public bool IsTiltEnabled()
	{
		return tiltCheckBox.Checked;
	}

	public void SetTiltEnabled(bool value)
	{
		tiltCheckBox.Checked = value;
	}

	public float GetTiltSpeed()
	{
		return (float)tiltSpeedNumeric.Value;
	}

	public void SetTiltSpeed(float value)
	{
		ControlHelper.SetNumericValueFromDouble(tiltSpeedNumeric, value);
	}

	public float GetSupportDiameter()
	{
		return (float)supportDiameterNumeric.Value;
	}

	public void SetSupportDiameter(float value)
	{
		ControlHelper.SetNumericValueFromDouble(supportDiameterNumeric, value);
	}

	public float GetWallThickness()
	{
		return (float)wallThicknessNumeric.Value;
	}

	public void SetWallThickness(float value)
	{
		ControlHelper.SetNumericValueFromDouble(wallThicknessNumeric, value);
	}

	public PointPlacement GetPointPlacement()
	{
		// Unboxing a null SelectedValue throws, so this needs a selected item, which exists only
		// after the items are bound in the constructor.
		return (PointPlacement)pointPlacementComboBox.SelectedValue;
	}

	public void SetPointPlacement(PointPlacement value)
	{
		pointPlacementComboBox.SelectedValue = value;
	}

	public bool IsAdaptiveLayers()
	{
		return adaptiveLayersCheckBox.Checked;
	}

	public void SetAdaptiveLayers(bool value)
	{
		adaptiveLayersCheckBox.Checked = value;
	}

	public int GetFirstLayerCount()
	{
		return (int)firstLayerCountNumeric.Value;
	}

	public void SetFirstLayerCount(int value)
	{
		ControlHelper.SetNumericValue(firstLayerCountNumeric, (decimal)value);
	}

	public int GetFillDensity()
	{
		return (int)fillDensityNumeric.Value;
	}

	public void SetFillDensity(int value)
	{
		ControlHelper.SetNumericValue(fillDensityNumeric, (decimal)value);
	}

	public SupportStructureType GetSupportStructureType()
	{
		return (SupportStructureType)supportStructureComboBox.SelectedValue;
	}

	public void SetSupportStructureType(SupportStructureType value)
	{
		supportStructureComboBox.SelectedValue = value;
	}

	public PointSampling GetPointSampling()
	{
		return (PointSampling)pointSamplingComboBox.SelectedValue;
	}

	public void SetPointSampling(PointSampling value)
	{
		pointSamplingComboBox.SelectedValue = value;
	}

	public float GetLayerHeight()
	{
		return (float)layerHeightNumeric.Value;
	}

	public void SetLayerHeight(float value)
	{
		ControlHelper.SetNumericValueFromDouble(layerHeightNumeric, value);
	}

	public float GetLightDuration()
	{
		return (float)lightDurationNumeric.Value;
	}

	public void SetLightDuration(float value)
	{
		ControlHelper.SetNumericValueFromDouble(lightDurationNumeric, value);
	}

	public bool IsStirringEnabled()
	{
		return stirringCheckBox.Checked;
	}

	public void SetStirringEnabled(bool value)
	{
		stirringCheckBox.Checked = value;
	}

	public void SetShowGrid(bool value)
	{
		// Hides the whole tab control as well, taking all five pages and their controls out of
		// view together with the color strip and its label.
		colorStrip.Visible = value;
		tabControl.Visible = value;
		colorStripLabel.Visible = value;
	}

	public void SetSnapToGrid(bool value)
	{
		// Only toggles leftButton.Enabled; middleButton, rightButton and topButton have their own
		// enable setters further down.
		leftButton.Enabled = value;
	}

	public string LeftButtonText
	{
		set
		{
			leftButton.Text = value;
		}
	}

	public void SetShowLabels(bool value)
	{
		middleButton.Enabled = value;
	}

	public string MiddleButtonText
	{
		set
		{
			middleButton.Text = value;
		}
	}

	public void SetMirrored(bool value)
	{
		rightButton.Enabled = value;
	}

	public string RightButtonText
	{
		set
		{
			rightButton.Text = value;
		}
	}

	/// <summary>
	/// The add and remove accessors forward to the button's Click event, so handlers receive the
	/// Button as sender and removal needs the same delegate instance.
	/// </summary>
	public event EventHandler LeftButtonClick
	{
		add
		{
			leftButton.Click += value;
		}
		remove
		{
			leftButton.Click -= value;
		}
	}

	public event EventHandler MiddleButtonClick
	{
		add
		{
			middleButton.Click += value;
		}
		remove
		{
			middleButton.Click -= value;
		}
	}

	public event EventHandler RightButtonClick
	{
		add
		{
			rightButton.Click += value;
		}
		remove
		{
			rightButton.Click -= value;
		}
	}

	public event EventHandler SecondaryButtonClick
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

	public event EventHandler TopButtonClick
	{
		add
		{
			topButton.Click += value;
		}
		remove
		{
			topButton.Click -= value;
		}
	}

	public event EventHandler BottomButtonClick
	{
		add
		{
			bottomButton.Click += value;
		}
		remove
		{
			bottomButton.Click -= value;
		}
	}

	public void SetShowPreview(bool value)
	{
		topButton.Enabled = value;
	}

	public string TopButtonText
	{
		set
		{
			topButton.Text = value;
		}
	}

	public void SetIsLocked(bool value)
	{
		secondaryButton.Enabled = value;
	}

	public void SetUseSupports(bool value)
	{
		bottomButton.Enabled = value;
	}

	public void SetAutoRotate(bool value)
	{
		// progressBar starts hidden in InitializeComponent, so it stays invisible until this is
		// called with true.
		progressBar.Visible = value;
	}

	public void SetLayerCount(int value)
	{
		// Range checking is left to ProgressBar, which keeps its default 0..100 here, so a value
		// such as 150 throws an argument exception instead of being clamped.
		progressBar.Value = value;
	}

	public string StatusText
	{
		set
		{
			statusLabel.Text = value;
		}
	}

	public void SetSupportsDrag(bool value)
	{
		statusLabel.Visible = value;
	}

	public float GetBottomWaitTime()
	{
		return (float)bottomWaitNumeric.Value;
	}

	public void SetBottomWaitTime(float value)
	{
		ControlHelper.SetNumericValueFromDouble(bottomWaitNumeric, value);
	}

	public float GetNormalWaitTime()
	{
		return (float)normalWaitNumeric.Value;
	}

	public void SetNormalWaitTime(float value)
	{
		ControlHelper.SetNumericValueFromDouble(normalWaitNumeric, value);
	}

	public event EventHandler ScaleChanged
	{
		add
		{
			// Forwards to ValueChanged, which also fires when SetLiftDistance changes the value
			// from code, not only on user edits.
			liftDistanceNumeric.ValueChanged += value;
		}
		remove
		{
			liftDistanceNumeric.ValueChanged -= value;
		}
	}

	public event EventHandler AngleChanged
	{
		add
		{
			// Forwards to ValueChanged, so SetWaitAfterLift raises it too whenever the truncated
			// value differs from the current position.
			waitAfterLiftTrackBar.ValueChanged += value;
		}
		remove
		{
			waitAfterLiftTrackBar.ValueChanged -= value;
		}
	}

	private void mainGroupBox_Enter(object sender, EventArgs e)
	{
	}

	public event EventHandler ToggleChanged;

	private void stirringSupportCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		// The sender passed on is the boxed new Checked state, not the CheckBox, so handlers must
		// unbox a bool to read it.
		ToggleChanged?.Invoke(((CheckBox)sender).Checked, e);
	}

	private void supportEnabledCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		ToggleChanged?.Invoke(((CheckBox)sender).Checked, e);
	}

	public event EventHandler NumberChanged;

	private void exposureNumeric_ValueChanged(object sender, EventArgs e)
	{
		// The decimal is truncated to int and boxed as sender; exposureNumeric has no decimal
		// places, so for 100 the sender is the boxed int 100.
		NumberChanged?.Invoke((int)((NumericUpDown)sender).Value, e);
	}

	private void exposureTrackBar_Scroll(object sender, EventArgs e)
	{
		// Scroll fires only on user movement of the bar and never for assignments in code, so
		// SetExposureTime does not raise NumberChanged through this path; it also leaves
		// exposureNumeric untouched.
		NumberChanged?.Invoke(((TrackBar)sender).Value, e);
	}

	protected override void Dispose(bool disposing)
	{
		// The components container is disposed only on an explicit Dispose call, not on the
		// finalizer path; base disposal runs in both cases.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Layout is suspended and BeginInit is called on every numeric box and track bar so that
	/// Minimum, Maximum and Value are applied together and validated at EndInit. The decimal
	/// constructors carry the scale in bits 16–23 of the last element, so {5,0,0,65536} is 0.5 and
	/// {5,0,0,131072} is 0.05. The event handlers are attached after the initial Checked and Value
	/// assignments, so those assignments raise no ToggleChanged or NumberChanged.
	/// </summary>
	private void InitializeComponent()
	{
		mainGroupBox = new GroupBox();
		statusLabel = new Label();
		progressBar = new ProgressBar();
		motionGroupBox = new GroupBox();
		waitAfterLiftValueLabel = new Label();
		waitAfterLiftLabel = new Label();
		waitAfterLiftTrackBar = new TrackBar();
		liftSpeedNumeric = new NumericUpDown();
		liftSpeedUnitLabel = new Label();
		liftSpeedLabel = new Label();
		retractSpeedUnitLabel = new Label();
		retractSpeedLabel = new Label();
		retractSpeedNumeric = new NumericUpDown();
		supportEnabledCheckBox = new CheckBox();
		exposureTrackBar = new TrackBar();
		exposureLabel = new Label();
		exposureNumeric = new NumericUpDown();
		exposureUnitLabel = new Label();
		liftDistanceNumeric = new NumericUpDown();
		liftDistanceLabel = new Label();
		liftDistanceUnitLabel = new Label();
		rightButton = new Button();
		leftButton = new Button();
		middleButton = new Button();
		colorStripLabel = new Label();
		colorStrip = new ColorStripControl();
		tabControl = new TabControl();
		supportsTabPage = new TabPage();
		supportsGroupBox = new GroupBox();
		bottomLayersLabel = new Label();
		bottomLayersUnitLabel = new Label();
		bottomLayersNumeric = new NumericUpDown();
		pressureCompensatedCheckBox = new CheckBox();
		tiltDelayNumeric = new NumericUpDown();
		pointPlacementUnitLabel = new Label();
		tiltDelayUnitLabel = new Label();
		pointSamplingComboBox = new ComboBox();
		tiltDelayLabel = new Label();
		autoPauseCheckBox = new CheckBox();
		pointSamplingLabel = new Label();
		tiltCheckBox = new CheckBox();
		pointPlacementComboBox = new ComboBox();
		tiltSpeedNumeric = new NumericUpDown();
		pointPlacementLabel = new Label();
		supportDiameterLabel = new Label();
		supportStructureComboBox = new ComboBox();
		tiltSpeedUnitLabel = new Label();
		supportStructureLabel = new Label();
		supportDiameterNumeric = new NumericUpDown();
		stirringTabPage = new TabPage();
		stirringGroupBox = new GroupBox();
		stirringSupportCheckBox = new CheckBox();
		stirringSpeedBulletLabel = new Label();
		stirringDurationBulletLabel = new Label();
		stirringDurationLabel = new Label();
		stirringSpeedLabel = new Label();
		stirringCheckBox = new CheckBox();
		stirringDurationUnitLabel = new Label();
		stirringSpeedNumeric = new NumericUpDown();
		stirringDurationNumeric = new NumericUpDown();
		stirringSpeedUnitLabel = new Label();
		exposureTabPage = new TabPage();
		waitGroupBox = new GroupBox();
		normalWaitNumeric = new NumericUpDown();
		normalWaitUnitLabel = new Label();
		normalWaitLabel = new Label();
		bottomWaitNumeric = new NumericUpDown();
		bottomWaitUnitLabel = new Label();
		bottomWaitLabel = new Label();
		lightGroupBox = new GroupBox();
		layerHeightNumeric = new NumericUpDown();
		layerHeightUnitLabel = new Label();
		layerHeightLabel = new Label();
		lightDurationNumeric = new NumericUpDown();
		lightDurationUnitLabel = new Label();
		lightDurationLabel = new Label();
		lightPowerNumeric = new NumericUpDown();
		lightPowerUnitLabel = new Label();
		lightSavingCheckBox = new CheckBox();
		layersTabPage = new TabPage();
		vatGroupBox = new GroupBox();
		retractPauseCheckBox = new CheckBox();
		vatHeatingCheckBox = new CheckBox();
		vatTemperatureNumeric = new NumericUpDown();
		vatTemperatureUnitLabel = new Label();
		retractPauseNumeric = new NumericUpDown();
		retractPauseUnitLabel = new Label();
		layersGroupBox = new GroupBox();
		fillDensityUnitLabel = new Label();
		firstLayerCountUnitLabel = new Label();
		fillDensityLabel = new Label();
		firstLayerCountLabel = new Label();
		fillDensityNumeric = new NumericUpDown();
		adaptiveLayersCheckBox = new CheckBox();
		firstLayerCountNumeric = new NumericUpDown();
		toolsTabPage = new TabPage();
		toolsGroupBox = new GroupBox();
		topButton = new Button();
		bottomButton = new Button();
		wallThicknessUnitLabel = new Label();
		secondaryButton = new Button();
		wallThicknessLabel = new Label();
		wallThicknessNumeric = new NumericUpDown();
		mainGroupBox.SuspendLayout();
		motionGroupBox.SuspendLayout();
		((ISupportInitialize)waitAfterLiftTrackBar).BeginInit();
		((ISupportInitialize)liftSpeedNumeric).BeginInit();
		((ISupportInitialize)retractSpeedNumeric).BeginInit();
		((ISupportInitialize)exposureTrackBar).BeginInit();
		((ISupportInitialize)exposureNumeric).BeginInit();
		((ISupportInitialize)liftDistanceNumeric).BeginInit();
		tabControl.SuspendLayout();
		supportsTabPage.SuspendLayout();
		supportsGroupBox.SuspendLayout();
		((ISupportInitialize)bottomLayersNumeric).BeginInit();
		((ISupportInitialize)tiltDelayNumeric).BeginInit();
		((ISupportInitialize)tiltSpeedNumeric).BeginInit();
		((ISupportInitialize)supportDiameterNumeric).BeginInit();
		stirringTabPage.SuspendLayout();
		stirringGroupBox.SuspendLayout();
		((ISupportInitialize)stirringSpeedNumeric).BeginInit();
		((ISupportInitialize)stirringDurationNumeric).BeginInit();
		exposureTabPage.SuspendLayout();
		waitGroupBox.SuspendLayout();
		((ISupportInitialize)normalWaitNumeric).BeginInit();
		((ISupportInitialize)bottomWaitNumeric).BeginInit();
		lightGroupBox.SuspendLayout();
		((ISupportInitialize)layerHeightNumeric).BeginInit();
		((ISupportInitialize)lightDurationNumeric).BeginInit();
		((ISupportInitialize)lightPowerNumeric).BeginInit();
		layersTabPage.SuspendLayout();
		vatGroupBox.SuspendLayout();
		((ISupportInitialize)vatTemperatureNumeric).BeginInit();
		((ISupportInitialize)retractPauseNumeric).BeginInit();
		layersGroupBox.SuspendLayout();
		((ISupportInitialize)fillDensityNumeric).BeginInit();
		((ISupportInitialize)firstLayerCountNumeric).BeginInit();
		toolsTabPage.SuspendLayout();
		toolsGroupBox.SuspendLayout();
		((ISupportInitialize)wallThicknessNumeric).BeginInit();
		SuspendLayout();
		mainGroupBox.Controls.Add(statusLabel);
		mainGroupBox.Controls.Add(progressBar);
		mainGroupBox.Controls.Add(motionGroupBox);
		mainGroupBox.Controls.Add(rightButton);
		mainGroupBox.Controls.Add(leftButton);
		mainGroupBox.Controls.Add(middleButton);
		mainGroupBox.Controls.Add(colorStripLabel);
		mainGroupBox.Controls.Add(colorStrip);
		mainGroupBox.Controls.Add(tabControl);
		mainGroupBox.Dock = DockStyle.Fill;
		mainGroupBox.Location = new Point(0, 0);
		mainGroupBox.Margin = new Padding(16);
		mainGroupBox.Name = StringTable.lkx(-1394777559);
		mainGroupBox.Size = new Size(500, 602);
		mainGroupBox.TabIndex = 0;
		mainGroupBox.TabStop = false;
		mainGroupBox.Enter += new EventHandler(mainGroupBox_Enter);
		statusLabel.AutoSize = true;
		statusLabel.Location = new Point(13, 66);
		statusLabel.Name = StringTable.lkx(-1394777887);
		statusLabel.Size = new Size(35, 13);
		statusLabel.TabIndex = 158;
		statusLabel.Text = StringTable.lkx(-1394775463);
		statusLabel.TextAlign = ContentAlignment.MiddleLeft;
		statusLabel.Visible = false;
		progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		progressBar.Location = new Point(350, 61);
		progressBar.Name = StringTable.lkx(-1394777868);
		progressBar.Size = new Size(140, 23);
		progressBar.TabIndex = 157;
		progressBar.Visible = false;
		motionGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		motionGroupBox.Controls.Add(waitAfterLiftValueLabel);
		motionGroupBox.Controls.Add(waitAfterLiftLabel);
		motionGroupBox.Controls.Add(waitAfterLiftTrackBar);
		motionGroupBox.Controls.Add(liftSpeedNumeric);
		motionGroupBox.Controls.Add(liftSpeedUnitLabel);
		motionGroupBox.Controls.Add(liftSpeedLabel);
		motionGroupBox.Controls.Add(retractSpeedUnitLabel);
		motionGroupBox.Controls.Add(retractSpeedLabel);
		motionGroupBox.Controls.Add(retractSpeedNumeric);
		motionGroupBox.Controls.Add(supportEnabledCheckBox);
		motionGroupBox.Controls.Add(exposureTrackBar);
		motionGroupBox.Controls.Add(exposureLabel);
		motionGroupBox.Controls.Add(exposureNumeric);
		motionGroupBox.Controls.Add(exposureUnitLabel);
		motionGroupBox.Controls.Add(liftDistanceNumeric);
		motionGroupBox.Controls.Add(liftDistanceLabel);
		motionGroupBox.Controls.Add(liftDistanceUnitLabel);
		motionGroupBox.Location = new Point(9, 87);
		motionGroupBox.Name = StringTable.lkx(-1394777777);
		motionGroupBox.Size = new Size(481, 193);
		motionGroupBox.TabIndex = 156;
		motionGroupBox.TabStop = false;
		waitAfterLiftValueLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		waitAfterLiftValueLabel.AutoSize = true;
		waitAfterLiftValueLabel.Location = new Point(342, 132);
		waitAfterLiftValueLabel.Name = StringTable.lkx(-1394785490);
		waitAfterLiftValueLabel.Size = new Size(19, 13);
		waitAfterLiftValueLabel.TabIndex = 166;
		waitAfterLiftValueLabel.Text = StringTable.lkx(-1394785531);
		waitAfterLiftLabel.AutoSize = true;
		waitAfterLiftLabel.Location = new Point(8, 132);
		waitAfterLiftLabel.Name = StringTable.lkx(-1394785524);
		waitAfterLiftLabel.Size = new Size(88, 13);
		waitAfterLiftLabel.TabIndex = 76;
		waitAfterLiftLabel.Text = StringTable.lkx(-1394817934);
		waitAfterLiftTrackBar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		waitAfterLiftTrackBar.Location = new Point(173, 123);
		waitAfterLiftTrackBar.Maximum = 90;
		waitAfterLiftTrackBar.Name = StringTable.lkx(-1394786050);
		waitAfterLiftTrackBar.Size = new Size(160, 45);
		waitAfterLiftTrackBar.TabIndex = 94;
		waitAfterLiftTrackBar.TickFrequency = 5;
		liftSpeedNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		liftSpeedNumeric.DecimalPlaces = 1;
		liftSpeedNumeric.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
		liftSpeedNumeric.Location = new Point(341, 73);
		liftSpeedNumeric.Maximum = new decimal(new int[4] { 1316134912, 2328, 0, 0 });
		liftSpeedNumeric.Name = StringTable.lkx(-1394786094);
		liftSpeedNumeric.Size = new Size(91, 20);
		liftSpeedNumeric.TabIndex = 3;
		liftSpeedNumeric.TextAlign = HorizontalAlignment.Right;
		liftSpeedNumeric.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		liftSpeedUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		liftSpeedUnitLabel.AutoSize = true;
		liftSpeedUnitLabel.Location = new Point(438, 75);
		liftSpeedUnitLabel.Name = StringTable.lkx(-1394786126);
		liftSpeedUnitLabel.Size = new Size(29, 13);
		liftSpeedUnitLabel.TabIndex = 165;
		liftSpeedUnitLabel.Text = StringTable.lkx(-1394774970);
		liftSpeedLabel.AutoSize = true;
		liftSpeedLabel.Location = new Point(8, 75);
		liftSpeedLabel.Name = StringTable.lkx(-1394786140);
		liftSpeedLabel.Size = new Size(70, 13);
		liftSpeedLabel.TabIndex = 164;
		liftSpeedLabel.Text = StringTable.lkx(-1394865602);
		retractSpeedUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		retractSpeedUnitLabel.AutoSize = true;
		retractSpeedUnitLabel.Location = new Point(438, 101);
		retractSpeedUnitLabel.Name = StringTable.lkx(-1394775847);
		retractSpeedUnitLabel.Size = new Size(29, 13);
		retractSpeedUnitLabel.TabIndex = 161;
		retractSpeedUnitLabel.Text = StringTable.lkx(-1394774970);
		retractSpeedLabel.AutoSize = true;
		retractSpeedLabel.Location = new Point(8, 101);
		retractSpeedLabel.Name = StringTable.lkx(-1394775288);
		retractSpeedLabel.Size = new Size(59, 13);
		retractSpeedLabel.TabIndex = 160;
		retractSpeedLabel.Text = StringTable.lkx(-1394852715);
		retractSpeedNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		retractSpeedNumeric.DecimalPlaces = 1;
		retractSpeedNumeric.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
		retractSpeedNumeric.Location = new Point(341, 99);
		retractSpeedNumeric.Maximum = new decimal(new int[4] { 20, 0, 0, 0 });
		retractSpeedNumeric.Minimum = new decimal(new int[4] { 1, 0, 0, 65536 });
		retractSpeedNumeric.Name = StringTable.lkx(-1394786154);
		retractSpeedNumeric.Size = new Size(91, 20);
		retractSpeedNumeric.TabIndex = 4;
		retractSpeedNumeric.TextAlign = HorizontalAlignment.Right;
		retractSpeedNumeric.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		supportEnabledCheckBox.Checked = true;
		supportEnabledCheckBox.CheckState = CheckState.Checked;
		supportEnabledCheckBox.Location = new Point(11, 162);
		supportEnabledCheckBox.Name = StringTable.lkx(-1394786168);
		supportEnabledCheckBox.Size = new Size(218, 17);
		supportEnabledCheckBox.TabIndex = 5;
		supportEnabledCheckBox.Text = StringTable.lkx(-1394807324);
		supportEnabledCheckBox.UseVisualStyleBackColor = true;
		supportEnabledCheckBox.CheckedChanged += new EventHandler(supportEnabledCheckBox_CheckedChanged);
		exposureTrackBar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		exposureTrackBar.BackColor = SystemColors.Control;
		exposureTrackBar.Location = new Point(173, 17);
		exposureTrackBar.Maximum = 175;
		exposureTrackBar.Minimum = 5;
		exposureTrackBar.Name = StringTable.lkx(-1394785315);
		exposureTrackBar.Size = new Size(162, 45);
		exposureTrackBar.TabIndex = 0;
		exposureTrackBar.TickFrequency = 25;
		exposureTrackBar.Value = 100;
		exposureTrackBar.Scroll += new EventHandler(exposureTrackBar_Scroll);
		exposureLabel.AutoSize = true;
		exposureLabel.Location = new Point(8, 23);
		exposureLabel.Name = StringTable.lkx(-1394786195);
		exposureLabel.Size = new Size(42, 13);
		exposureLabel.TabIndex = 152;
		exposureLabel.Text = StringTable.lkx(-1394818573);
		exposureNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		exposureNumeric.Location = new Point(341, 21);
		exposureNumeric.Maximum = new decimal(new int[4] { 175, 0, 0, 0 });
		exposureNumeric.Minimum = new decimal(new int[4] { 5, 0, 0, 0 });
		exposureNumeric.Name = StringTable.lkx(-1394786209);
		exposureNumeric.Size = new Size(91, 20);
		exposureNumeric.TabIndex = 1;
		exposureNumeric.TextAlign = HorizontalAlignment.Right;
		exposureNumeric.Value = new decimal(new int[4] { 100, 0, 0, 0 });
		exposureNumeric.ValueChanged += new EventHandler(exposureNumeric_ValueChanged);
		exposureUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		exposureUnitLabel.AutoSize = true;
		exposureUnitLabel.Location = new Point(438, 23);
		exposureUnitLabel.Name = StringTable.lkx(-1394786252);
		exposureUnitLabel.Size = new Size(21, 13);
		exposureUnitLabel.TabIndex = 157;
		exposureUnitLabel.Text = StringTable.lkx(-1394785403);
		liftDistanceNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		liftDistanceNumeric.DecimalPlaces = 2;
		liftDistanceNumeric.Increment = new decimal(new int[4] { 5, 0, 0, 131072 });
		liftDistanceNumeric.Location = new Point(341, 47);
		liftDistanceNumeric.Maximum = new decimal(new int[4] { 20, 0, 0, 0 });
		liftDistanceNumeric.Name = StringTable.lkx(-1394786266);
		liftDistanceNumeric.Size = new Size(91, 20);
		liftDistanceNumeric.TabIndex = 2;
		liftDistanceNumeric.TextAlign = HorizontalAlignment.Right;
		liftDistanceNumeric.Value = new decimal(new int[4] { 5, 0, 0, 65536 });
		liftDistanceLabel.AutoSize = true;
		liftDistanceLabel.Location = new Point(8, 49);
		liftDistanceLabel.Name = StringTable.lkx(-1394786297);
		liftDistanceLabel.Size = new Size(64, 13);
		liftDistanceLabel.TabIndex = 153;
		liftDistanceLabel.Text = StringTable.lkx(-1394847024);
		liftDistanceUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		liftDistanceUnitLabel.AutoSize = true;
		liftDistanceUnitLabel.Location = new Point(438, 49);
		liftDistanceUnitLabel.Name = StringTable.lkx(-1394786295);
		liftDistanceUnitLabel.Size = new Size(29, 13);
		liftDistanceUnitLabel.TabIndex = 154;
		liftDistanceUnitLabel.Text = StringTable.lkx(-1394774970);
		rightButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		rightButton.ImageAlign = ContentAlignment.MiddleLeft;
		rightButton.Location = new Point(348, 15);
		rightButton.Name = StringTable.lkx(-1394785797);
		rightButton.Padding = new Padding(10, 0, 0, 0);
		rightButton.Size = new Size(142, 37);
		rightButton.TabIndex = 2;
		rightButton.Text = StringTable.lkx(-1394818284);
		rightButton.UseVisualStyleBackColor = true;
		leftButton.ImageAlign = ContentAlignment.MiddleLeft;
		leftButton.Location = new Point(9, 15);
		leftButton.Name = StringTable.lkx(-1394785815);
		leftButton.Padding = new Padding(10, 0, 0, 0);
		leftButton.Size = new Size(167, 37);
		leftButton.TabIndex = 0;
		leftButton.Text = StringTable.lkx(-1394785852);
		leftButton.UseVisualStyleBackColor = true;
		middleButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		middleButton.Enabled = false;
		middleButton.ImageAlign = ContentAlignment.MiddleLeft;
		middleButton.Location = new Point(182, 15);
		middleButton.Name = StringTable.lkx(-1394785872);
		middleButton.Size = new Size(160, 37);
		middleButton.TabIndex = 1;
		middleButton.Text = StringTable.lkx(-1394804127);
		middleButton.UseVisualStyleBackColor = true;
		colorStripLabel.AutoSize = true;
		colorStripLabel.Font = new Font(StringTable.lkx(-1394808919), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		colorStripLabel.Location = new Point(6, 292);
		colorStripLabel.Name = StringTable.lkx(-1394779564);
		colorStripLabel.Size = new Size(170, 13);
		colorStripLabel.TabIndex = 128;
		colorStripLabel.Text = StringTable.lkx(-1394840928);
		colorStrip.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		colorStrip.SetLineColor(Color.LightGray);
		colorStrip.Location = new Point(189, 288);
		colorStrip.Name = StringTable.lkx(-1394785873);
		colorStrip.Size = new Size(298, 23);
		colorStrip.TabIndex = 120;
		colorStrip.Text = StringTable.lkx(-1394775103);
		tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		tabControl.Controls.Add(supportsTabPage);
		tabControl.Controls.Add(stirringTabPage);
		tabControl.Controls.Add(exposureTabPage);
		tabControl.Controls.Add(layersTabPage);
		tabControl.Controls.Add(toolsTabPage);
		tabControl.Location = new Point(9, 317);
		tabControl.Name = StringTable.lkx(-1394785919);
		tabControl.SelectedIndex = 0;
		tabControl.Size = new Size(481, 277);
		tabControl.TabIndex = 2;
		supportsTabPage.Controls.Add(supportsGroupBox);
		supportsTabPage.Location = new Point(4, 22);
		supportsTabPage.Name = StringTable.lkx(-1394785928);
		supportsTabPage.Padding = new Padding(3);
		supportsTabPage.Size = new Size(473, 251);
		supportsTabPage.TabIndex = 0;
		supportsTabPage.Text = StringTable.lkx(-1394840873);
		supportsTabPage.UseVisualStyleBackColor = true;
		supportsGroupBox.Controls.Add(bottomLayersLabel);
		supportsGroupBox.Controls.Add(bottomLayersUnitLabel);
		supportsGroupBox.Controls.Add(bottomLayersNumeric);
		supportsGroupBox.Controls.Add(pressureCompensatedCheckBox);
		supportsGroupBox.Controls.Add(tiltDelayNumeric);
		supportsGroupBox.Controls.Add(pointPlacementUnitLabel);
		supportsGroupBox.Controls.Add(tiltDelayUnitLabel);
		supportsGroupBox.Controls.Add(pointSamplingComboBox);
		supportsGroupBox.Controls.Add(tiltDelayLabel);
		supportsGroupBox.Controls.Add(autoPauseCheckBox);
		supportsGroupBox.Controls.Add(pointSamplingLabel);
		supportsGroupBox.Controls.Add(tiltCheckBox);
		supportsGroupBox.Controls.Add(pointPlacementComboBox);
		supportsGroupBox.Controls.Add(tiltSpeedNumeric);
		supportsGroupBox.Controls.Add(pointPlacementLabel);
		supportsGroupBox.Controls.Add(supportDiameterLabel);
		supportsGroupBox.Controls.Add(supportStructureComboBox);
		supportsGroupBox.Controls.Add(tiltSpeedUnitLabel);
		supportsGroupBox.Controls.Add(supportStructureLabel);
		supportsGroupBox.Controls.Add(supportDiameterNumeric);
		supportsGroupBox.Dock = DockStyle.Fill;
		supportsGroupBox.Location = new Point(3, 3);
		supportsGroupBox.Name = StringTable.lkx(-1394785943);
		supportsGroupBox.Size = new Size(467, 245);
		supportsGroupBox.TabIndex = 0;
		supportsGroupBox.TabStop = false;
		bottomLayersLabel.AutoSize = true;
		bottomLayersLabel.Location = new Point(7, 171);
		bottomLayersLabel.Name = StringTable.lkx(-1394785959);
		bottomLayersLabel.Size = new Size(91, 13);
		bottomLayersLabel.TabIndex = 96;
		bottomLayersLabel.Text = StringTable.lkx(-1394856352);
		bottomLayersUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		bottomLayersUnitLabel.AutoSize = true;
		bottomLayersUnitLabel.Location = new Point(436, 171);
		bottomLayersUnitLabel.Name = StringTable.lkx(-1394785973);
		bottomLayersUnitLabel.Size = new Size(16, 13);
		bottomLayersUnitLabel.TabIndex = 95;
		bottomLayersUnitLabel.Text = StringTable.lkx(-1394774566);
		bottomLayersNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		bottomLayersNumeric.Location = new Point(334, 169);
		bottomLayersNumeric.Maximum = new decimal(new int[4] { 4, 0, 0, 0 });
		bottomLayersNumeric.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
		bottomLayersNumeric.Name = StringTable.lkx(-1394785987);
		bottomLayersNumeric.Size = new Size(92, 20);
		bottomLayersNumeric.TabIndex = 94;
		bottomLayersNumeric.TextAlign = HorizontalAlignment.Right;
		bottomLayersNumeric.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		pressureCompensatedCheckBox.AutoSize = true;
		pressureCompensatedCheckBox.Location = new Point(28, 197);
		pressureCompensatedCheckBox.Name = StringTable.lkx(-1394786024);
		pressureCompensatedCheckBox.Size = new Size(132, 17);
		pressureCompensatedCheckBox.TabIndex = 93;
		pressureCompensatedCheckBox.Text = StringTable.lkx(-1394807950);
		pressureCompensatedCheckBox.UseVisualStyleBackColor = true;
		tiltDelayNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		tiltDelayNumeric.DecimalPlaces = 1;
		tiltDelayNumeric.Location = new Point(336, 219);
		tiltDelayNumeric.Maximum = new decimal(new int[4] { 1316134912, 2328, 0, 0 });
		tiltDelayNumeric.Name = StringTable.lkx(-1394782481);
		tiltDelayNumeric.Size = new Size(90, 20);
		tiltDelayNumeric.TabIndex = 6;
		tiltDelayNumeric.TextAlign = HorizontalAlignment.Right;
		pointPlacementUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		pointPlacementUnitLabel.AutoSize = true;
		pointPlacementUnitLabel.Location = new Point(464, 14);
		pointPlacementUnitLabel.Name = StringTable.lkx(-1394782542);
		pointPlacementUnitLabel.Size = new Size(17, 13);
		pointPlacementUnitLabel.TabIndex = 78;
		pointPlacementUnitLabel.Text = StringTable.lkx(-1394775249);
		tiltDelayUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		tiltDelayUnitLabel.AutoSize = true;
		tiltDelayUnitLabel.Location = new Point(432, 221);
		tiltDelayUnitLabel.Name = StringTable.lkx(-1394782556);
		tiltDelayUnitLabel.Size = new Size(29, 13);
		tiltDelayUnitLabel.TabIndex = 92;
		tiltDelayUnitLabel.Text = StringTable.lkx(-1394774970);
		pointSamplingComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		pointSamplingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		pointSamplingComboBox.FormattingEnabled = true;
		pointSamplingComboBox.Location = new Point(202, 42);
		pointSamplingComboBox.Name = StringTable.lkx(-1394782570);
		pointSamplingComboBox.Size = new Size(223, 21);
		pointSamplingComboBox.TabIndex = 2;
		tiltDelayLabel.AutoSize = true;
		tiltDelayLabel.Location = new Point(25, 221);
		tiltDelayLabel.Name = StringTable.lkx(-1394782582);
		tiltDelayLabel.Size = new Size(215, 13);
		tiltDelayLabel.TabIndex = 90;
		tiltDelayLabel.Text = StringTable.lkx(-1394808299);
		autoPauseCheckBox.Checked = true;
		autoPauseCheckBox.CheckState = CheckState.Checked;
		autoPauseCheckBox.Location = new Point(6, 143);
		autoPauseCheckBox.Name = StringTable.lkx(-1394782596);
		autoPauseCheckBox.Size = new Size(298, 23);
		autoPauseCheckBox.TabIndex = 6;
		autoPauseCheckBox.Text = StringTable.lkx(-1394856360);
		autoPauseCheckBox.UseVisualStyleBackColor = true;
		pointSamplingLabel.AutoSize = true;
		pointSamplingLabel.Location = new Point(6, 45);
		pointSamplingLabel.Name = StringTable.lkx(-1394777100);
		pointSamplingLabel.Size = new Size(87, 13);
		pointSamplingLabel.TabIndex = 80;
		pointSamplingLabel.Text = StringTable.lkx(-1394846524);
		tiltCheckBox.Checked = true;
		tiltCheckBox.CheckState = CheckState.Checked;
		tiltCheckBox.Location = new Point(6, 120);
		tiltCheckBox.Name = StringTable.lkx(-1394782650);
		tiltCheckBox.Size = new Size(292, 17);
		tiltCheckBox.TabIndex = 85;
		tiltCheckBox.Text = StringTable.lkx(-1394864251);
		tiltCheckBox.UseVisualStyleBackColor = true;
		pointPlacementComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		pointPlacementComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		pointPlacementComboBox.FormattingEnabled = true;
		pointPlacementComboBox.Location = new Point(202, 16);
		pointPlacementComboBox.Name = StringTable.lkx(-1394782663);
		pointPlacementComboBox.Size = new Size(223, 21);
		pointPlacementComboBox.TabIndex = 1;
		tiltSpeedNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		tiltSpeedNumeric.DecimalPlaces = 1;
		tiltSpeedNumeric.Location = new Point(335, 119);
		tiltSpeedNumeric.Maximum = new decimal(new int[4] { 1316134912, 2328, 0, 0 });
		tiltSpeedNumeric.Name = StringTable.lkx(-1394782692);
		tiltSpeedNumeric.Size = new Size(90, 20);
		tiltSpeedNumeric.TabIndex = 5;
		tiltSpeedNumeric.TextAlign = HorizontalAlignment.Right;
		tiltSpeedNumeric.Value = new decimal(new int[4] { 10, 0, 0, 0 });
		pointPlacementLabel.AutoSize = true;
		pointPlacementLabel.Location = new Point(6, 19);
		pointPlacementLabel.Name = StringTable.lkx(-1394775221);
		pointPlacementLabel.Size = new Size(89, 13);
		pointPlacementLabel.TabIndex = 82;
		pointPlacementLabel.Text = StringTable.lkx(-1394838606);
		supportDiameterLabel.AutoSize = true;
		supportDiameterLabel.Location = new Point(6, 96);
		supportDiameterLabel.Name = StringTable.lkx(-1394776774);
		supportDiameterLabel.Size = new Size(103, 13);
		supportDiameterLabel.TabIndex = 88;
		supportDiameterLabel.Text = StringTable.lkx(-1394865660);
		supportStructureComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		supportStructureComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		supportStructureComboBox.FormattingEnabled = true;
		supportStructureComboBox.Location = new Point(202, 68);
		supportStructureComboBox.Name = StringTable.lkx(-1394782214);
		supportStructureComboBox.Size = new Size(223, 21);
		supportStructureComboBox.TabIndex = 3;
		tiltSpeedUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		tiltSpeedUnitLabel.AutoSize = true;
		tiltSpeedUnitLabel.Location = new Point(431, 121);
		tiltSpeedUnitLabel.Name = StringTable.lkx(-1394782265);
		tiltSpeedUnitLabel.Size = new Size(29, 13);
		tiltSpeedUnitLabel.TabIndex = 83;
		tiltSpeedUnitLabel.Text = StringTable.lkx(-1394774970);
		supportStructureLabel.AutoSize = true;
		supportStructureLabel.Location = new Point(6, 71);
		supportStructureLabel.Name = StringTable.lkx(-1394778290);
		supportStructureLabel.Size = new Size(46, 13);
		supportStructureLabel.TabIndex = 87;
		supportStructureLabel.Text = StringTable.lkx(-1394840446);
		supportDiameterNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		supportDiameterNumeric.DecimalPlaces = 1;
		supportDiameterNumeric.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
		supportDiameterNumeric.Location = new Point(335, 94);
		supportDiameterNumeric.Maximum = new decimal(new int[4] { 10, 0, 0, 0 });
		supportDiameterNumeric.Minimum = new decimal(new int[4] { 10, 0, 0, 65536 });
		supportDiameterNumeric.Name = StringTable.lkx(-1394782263);
		supportDiameterNumeric.Size = new Size(90, 20);
		supportDiameterNumeric.TabIndex = 4;
		supportDiameterNumeric.TextAlign = HorizontalAlignment.Right;
		supportDiameterNumeric.Value = new decimal(new int[4] { 11, 0, 0, 65536 });
		stirringTabPage.Controls.Add(stirringGroupBox);
		stirringTabPage.Location = new Point(4, 22);
		stirringTabPage.Name = StringTable.lkx(-1394782295);
		stirringTabPage.Padding = new Padding(3);
		stirringTabPage.Size = new Size(473, 251);
		stirringTabPage.TabIndex = 1;
		stirringTabPage.Text = StringTable.lkx(-1394814371);
		stirringTabPage.UseVisualStyleBackColor = true;
		stirringGroupBox.Controls.Add(stirringSupportCheckBox);
		stirringGroupBox.Controls.Add(stirringSpeedBulletLabel);
		stirringGroupBox.Controls.Add(stirringDurationBulletLabel);
		stirringGroupBox.Controls.Add(stirringDurationLabel);
		stirringGroupBox.Controls.Add(stirringSpeedLabel);
		stirringGroupBox.Controls.Add(stirringCheckBox);
		stirringGroupBox.Controls.Add(stirringDurationUnitLabel);
		stirringGroupBox.Controls.Add(stirringSpeedNumeric);
		stirringGroupBox.Controls.Add(stirringDurationNumeric);
		stirringGroupBox.Controls.Add(stirringSpeedUnitLabel);
		stirringGroupBox.Dock = DockStyle.Fill;
		stirringGroupBox.Location = new Point(3, 3);
		stirringGroupBox.Name = StringTable.lkx(-1394782310);
		stirringGroupBox.Size = new Size(467, 245);
		stirringGroupBox.TabIndex = 95;
		stirringGroupBox.TabStop = false;
		stirringSupportCheckBox.Checked = true;
		stirringSupportCheckBox.CheckState = CheckState.Checked;
		stirringSupportCheckBox.Location = new Point(6, 19);
		stirringSupportCheckBox.Name = StringTable.lkx(-1394782326);
		stirringSupportCheckBox.Size = new Size(218, 17);
		stirringSupportCheckBox.TabIndex = 82;
		stirringSupportCheckBox.Text = StringTable.lkx(-1394807324);
		stirringSupportCheckBox.UseVisualStyleBackColor = true;
		stirringSupportCheckBox.CheckedChanged += new EventHandler(stirringSupportCheckBox_CheckedChanged);
		stirringSpeedBulletLabel.AutoSize = true;
		stirringSpeedBulletLabel.Location = new Point(8, 67);
		stirringSpeedBulletLabel.Name = StringTable.lkx(-1394782354);
		stirringSpeedBulletLabel.Size = new Size(18, 13);
		stirringSpeedBulletLabel.TabIndex = 94;
		stirringSpeedBulletLabel.Text = StringTable.lkx(-1394781365);
		stirringDurationBulletLabel.AutoSize = true;
		stirringDurationBulletLabel.Location = new Point(8, 89);
		stirringDurationBulletLabel.Name = StringTable.lkx(-1394782384);
		stirringDurationBulletLabel.Size = new Size(18, 13);
		stirringDurationBulletLabel.TabIndex = 93;
		stirringDurationBulletLabel.Text = StringTable.lkx(-1394781365);
		stirringDurationLabel.AutoSize = true;
		stirringDurationLabel.Location = new Point(30, 89);
		stirringDurationLabel.Name = StringTable.lkx(-1394782398);
		stirringDurationLabel.Size = new Size(103, 13);
		stirringDurationLabel.TabIndex = 92;
		stirringDurationLabel.Text = StringTable.lkx(-1394814979);
		stirringSpeedLabel.AutoSize = true;
		stirringSpeedLabel.Location = new Point(30, 67);
		stirringSpeedLabel.Name = StringTable.lkx(-1394782412);
		stirringSpeedLabel.Size = new Size(89, 13);
		stirringSpeedLabel.TabIndex = 91;
		stirringSpeedLabel.Text = StringTable.lkx(-1394815020);
		stirringCheckBox.Checked = true;
		stirringCheckBox.CheckState = CheckState.Checked;
		stirringCheckBox.Location = new Point(6, 43);
		stirringCheckBox.Name = StringTable.lkx(-1394782426);
		stirringCheckBox.Size = new Size(218, 17);
		stirringCheckBox.TabIndex = 86;
		stirringCheckBox.Text = StringTable.lkx(-1394843881);
		stirringCheckBox.UseVisualStyleBackColor = true;
		stirringDurationUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		stirringDurationUnitLabel.AutoSize = true;
		stirringDurationUnitLabel.Location = new Point(436, 91);
		stirringDurationUnitLabel.Name = StringTable.lkx(-1394782457);
		stirringDurationUnitLabel.Size = new Size(29, 13);
		stirringDurationUnitLabel.TabIndex = 89;
		stirringDurationUnitLabel.Text = StringTable.lkx(-1394774970);
		stirringSpeedNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		stirringSpeedNumeric.DecimalPlaces = 1;
		stirringSpeedNumeric.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
		stirringSpeedNumeric.Location = new Point(330, 65);
		stirringSpeedNumeric.Maximum = new decimal(new int[4] { 25, 0, 0, 0 });
		stirringSpeedNumeric.Minimum = new decimal(new int[4] { 1, 0, 0, 65536 });
		stirringSpeedNumeric.Name = StringTable.lkx(-1394782455);
		stirringSpeedNumeric.Size = new Size(99, 20);
		stirringSpeedNumeric.TabIndex = 88;
		stirringSpeedNumeric.TextAlign = HorizontalAlignment.Right;
		stirringSpeedNumeric.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		stirringDurationNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		stirringDurationNumeric.DecimalPlaces = 1;
		stirringDurationNumeric.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
		stirringDurationNumeric.Location = new Point(330, 90);
		stirringDurationNumeric.Maximum = new decimal(new int[4] { 25, 0, 0, 0 });
		stirringDurationNumeric.Minimum = new decimal(new int[4] { 1, 0, 0, 65536 });
		stirringDurationNumeric.Name = StringTable.lkx(-1394783018);
		stirringDurationNumeric.Size = new Size(99, 20);
		stirringDurationNumeric.TabIndex = 90;
		stirringDurationNumeric.TextAlign = HorizontalAlignment.Right;
		stirringDurationNumeric.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		stirringSpeedUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		stirringSpeedUnitLabel.AutoSize = true;
		stirringSpeedUnitLabel.Location = new Point(436, 67);
		stirringSpeedUnitLabel.Name = StringTable.lkx(-1394783056);
		stirringSpeedUnitLabel.Size = new Size(29, 13);
		stirringSpeedUnitLabel.TabIndex = 87;
		stirringSpeedUnitLabel.Text = StringTable.lkx(-1394774970);
		exposureTabPage.Controls.Add(waitGroupBox);
		exposureTabPage.Controls.Add(lightGroupBox);
		exposureTabPage.Location = new Point(4, 22);
		exposureTabPage.Name = StringTable.lkx(-1394783070);
		exposureTabPage.Padding = new Padding(3);
		exposureTabPage.Size = new Size(473, 251);
		exposureTabPage.TabIndex = 2;
		exposureTabPage.Text = StringTable.lkx(-1394867738);
		exposureTabPage.UseVisualStyleBackColor = true;
		waitGroupBox.Controls.Add(normalWaitNumeric);
		waitGroupBox.Controls.Add(normalWaitUnitLabel);
		waitGroupBox.Controls.Add(normalWaitLabel);
		waitGroupBox.Controls.Add(bottomWaitNumeric);
		waitGroupBox.Controls.Add(bottomWaitUnitLabel);
		waitGroupBox.Controls.Add(bottomWaitLabel);
		waitGroupBox.Dock = DockStyle.Top;
		waitGroupBox.Location = new Point(3, 3);
		waitGroupBox.Name = StringTable.lkx(-1394783085);
		waitGroupBox.Size = new Size(467, 116);
		waitGroupBox.TabIndex = 125;
		waitGroupBox.TabStop = false;
		waitGroupBox.Text = StringTable.lkx(-1394867738);
		normalWaitNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		normalWaitNumeric.DecimalPlaces = 1;
		normalWaitNumeric.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
		normalWaitNumeric.Location = new Point(328, 42);
		normalWaitNumeric.Maximum = new decimal(new int[4] { 10, 0, 0, 0 });
		normalWaitNumeric.Minimum = new decimal(new int[4] { 1, 0, 0, int.MinValue });
		normalWaitNumeric.Name = StringTable.lkx(-1394783101);
		normalWaitNumeric.Size = new Size(99, 20);
		normalWaitNumeric.TabIndex = 29;
		normalWaitNumeric.TextAlign = HorizontalAlignment.Right;
		normalWaitNumeric.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		normalWaitUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		normalWaitUnitLabel.AutoSize = true;
		normalWaitUnitLabel.Location = new Point(433, 45);
		normalWaitUnitLabel.Name = StringTable.lkx(-1394776787);
		normalWaitUnitLabel.Size = new Size(29, 13);
		normalWaitUnitLabel.TabIndex = 30;
		normalWaitUnitLabel.Text = StringTable.lkx(-1394774970);
		normalWaitLabel.AutoSize = true;
		normalWaitLabel.Location = new Point(8, 44);
		normalWaitLabel.Name = StringTable.lkx(-1394777125);
		normalWaitLabel.Size = new Size(88, 13);
		normalWaitLabel.TabIndex = 28;
		normalWaitLabel.Text = StringTable.lkx(-1394847002);
		bottomWaitNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		bottomWaitNumeric.DecimalPlaces = 1;
		bottomWaitNumeric.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
		bottomWaitNumeric.Location = new Point(328, 18);
		bottomWaitNumeric.Maximum = new decimal(new int[4] { 10, 0, 0, 0 });
		bottomWaitNumeric.Minimum = new decimal(new int[4] { 1, 0, 0, 65536 });
		bottomWaitNumeric.Name = StringTable.lkx(-1394783136);
		bottomWaitNumeric.Size = new Size(99, 20);
		bottomWaitNumeric.TabIndex = 26;
		bottomWaitNumeric.TextAlign = HorizontalAlignment.Right;
		bottomWaitNumeric.Value = new decimal(new int[4] { 14, 0, 0, 65536 });
		bottomWaitUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		bottomWaitUnitLabel.AutoSize = true;
		bottomWaitUnitLabel.Location = new Point(433, 21);
		bottomWaitUnitLabel.Name = StringTable.lkx(-1394783155);
		bottomWaitUnitLabel.Size = new Size(29, 13);
		bottomWaitUnitLabel.TabIndex = 27;
		bottomWaitUnitLabel.Text = StringTable.lkx(-1394774970);
		bottomWaitLabel.AutoSize = true;
		bottomWaitLabel.Location = new Point(6, 20);
		bottomWaitLabel.Name = StringTable.lkx(-1394783169);
		bottomWaitLabel.Size = new Size(91, 13);
		bottomWaitLabel.TabIndex = 25;
		bottomWaitLabel.Text = StringTable.lkx(-1394846452);
		lightGroupBox.Controls.Add(layerHeightNumeric);
		lightGroupBox.Controls.Add(layerHeightUnitLabel);
		lightGroupBox.Controls.Add(layerHeightLabel);
		lightGroupBox.Controls.Add(lightDurationNumeric);
		lightGroupBox.Controls.Add(lightDurationUnitLabel);
		lightGroupBox.Controls.Add(lightDurationLabel);
		lightGroupBox.Controls.Add(lightPowerNumeric);
		lightGroupBox.Controls.Add(lightPowerUnitLabel);
		lightGroupBox.Controls.Add(lightSavingCheckBox);
		lightGroupBox.Dock = DockStyle.Bottom;
		lightGroupBox.Location = new Point(3, 141);
		lightGroupBox.Name = StringTable.lkx(-1394783199);
		lightGroupBox.Size = new Size(467, 107);
		lightGroupBox.TabIndex = 124;
		lightGroupBox.TabStop = false;
		lightGroupBox.Text = StringTable.lkx(-1394808727);
		layerHeightNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		layerHeightNumeric.DecimalPlaces = 1;
		layerHeightNumeric.Location = new Point(328, 68);
		layerHeightNumeric.Maximum = new decimal(new int[4] { 10000, 0, 0, 0 });
		layerHeightNumeric.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
		layerHeightNumeric.Name = StringTable.lkx(-1394783216);
		layerHeightNumeric.Size = new Size(99, 20);
		layerHeightNumeric.TabIndex = 29;
		layerHeightNumeric.TextAlign = HorizontalAlignment.Right;
		layerHeightNumeric.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		layerHeightUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		layerHeightUnitLabel.AutoSize = true;
		layerHeightUnitLabel.Location = new Point(433, 71);
		layerHeightUnitLabel.Name = StringTable.lkx(-1394782721);
		layerHeightUnitLabel.Size = new Size(29, 13);
		layerHeightUnitLabel.TabIndex = 30;
		layerHeightUnitLabel.Text = StringTable.lkx(-1394774970);
		layerHeightLabel.AutoSize = true;
		layerHeightLabel.Location = new Point(8, 70);
		layerHeightLabel.Name = StringTable.lkx(-1394782751);
		layerHeightLabel.Size = new Size(96, 13);
		layerHeightLabel.TabIndex = 28;
		layerHeightLabel.Text = StringTable.lkx(-1394845774);
		lightDurationNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		lightDurationNumeric.DecimalPlaces = 1;
		lightDurationNumeric.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
		lightDurationNumeric.Location = new Point(328, 44);
		lightDurationNumeric.Maximum = new decimal(new int[4] { 25, 0, 0, 65536 });
		lightDurationNumeric.Minimum = new decimal(new int[4] { 5, 0, 0, 65536 });
		lightDurationNumeric.Name = StringTable.lkx(-1394782765);
		lightDurationNumeric.Size = new Size(99, 20);
		lightDurationNumeric.TabIndex = 26;
		lightDurationNumeric.TextAlign = HorizontalAlignment.Right;
		lightDurationNumeric.Value = new decimal(new int[4] { 14, 0, 0, 65536 });
		lightDurationUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		lightDurationUnitLabel.AutoSize = true;
		lightDurationUnitLabel.Location = new Point(433, 47);
		lightDurationUnitLabel.Name = StringTable.lkx(-1394782787);
		lightDurationUnitLabel.Size = new Size(29, 13);
		lightDurationUnitLabel.TabIndex = 27;
		lightDurationUnitLabel.Text = StringTable.lkx(-1394774970);
		lightDurationLabel.AutoSize = true;
		lightDurationLabel.Location = new Point(6, 46);
		lightDurationLabel.Name = StringTable.lkx(-1394782801);
		lightDurationLabel.Size = new Size(138, 13);
		lightDurationLabel.TabIndex = 25;
		lightDurationLabel.Text = StringTable.lkx(-1394846937);
		lightPowerNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		lightPowerNumeric.DecimalPlaces = 1;
		lightPowerNumeric.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
		lightPowerNumeric.Location = new Point(328, 19);
		lightPowerNumeric.Maximum = new decimal(new int[4] { 10, 0, 0, 0 });
		lightPowerNumeric.Name = StringTable.lkx(-1394782831);
		lightPowerNumeric.Size = new Size(99, 20);
		lightPowerNumeric.TabIndex = 12;
		lightPowerNumeric.TextAlign = HorizontalAlignment.Right;
		lightPowerNumeric.Value = new decimal(new int[4] { 5, 0, 0, 65536 });
		lightPowerUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		lightPowerUnitLabel.AutoSize = true;
		lightPowerUnitLabel.Location = new Point(433, 22);
		lightPowerUnitLabel.Name = StringTable.lkx(-1394782863);
		lightPowerUnitLabel.Size = new Size(29, 13);
		lightPowerUnitLabel.TabIndex = 13;
		lightPowerUnitLabel.Text = StringTable.lkx(-1394774970);
		lightSavingCheckBox.AutoSize = true;
		lightSavingCheckBox.Location = new Point(8, 21);
		lightSavingCheckBox.Name = StringTable.lkx(-1394782877);
		lightSavingCheckBox.Size = new Size(87, 17);
		lightSavingCheckBox.TabIndex = 0;
		lightSavingCheckBox.Text = StringTable.lkx(-1394817122);
		lightSavingCheckBox.UseVisualStyleBackColor = true;
		layersTabPage.Controls.Add(vatGroupBox);
		layersTabPage.Controls.Add(layersGroupBox);
		layersTabPage.Location = new Point(4, 22);
		layersTabPage.Name = StringTable.lkx(-1394782888);
		layersTabPage.Padding = new Padding(3);
		layersTabPage.Size = new Size(473, 251);
		layersTabPage.TabIndex = 3;
		layersTabPage.Text = StringTable.lkx(-1394841578);
		layersTabPage.UseVisualStyleBackColor = true;
		vatGroupBox.Controls.Add(retractPauseCheckBox);
		vatGroupBox.Controls.Add(vatHeatingCheckBox);
		vatGroupBox.Controls.Add(vatTemperatureNumeric);
		vatGroupBox.Controls.Add(vatTemperatureUnitLabel);
		vatGroupBox.Controls.Add(retractPauseNumeric);
		vatGroupBox.Controls.Add(retractPauseUnitLabel);
		vatGroupBox.Dock = DockStyle.Top;
		vatGroupBox.Location = new Point(3, 100);
		vatGroupBox.Name = StringTable.lkx(-1394774351);
		vatGroupBox.Size = new Size(467, 76);
		vatGroupBox.TabIndex = 117;
		vatGroupBox.TabStop = false;
		vatGroupBox.Text = StringTable.lkx(-1394859379);
		retractPauseCheckBox.AutoSize = true;
		retractPauseCheckBox.Location = new Point(7, 45);
		retractPauseCheckBox.Name = StringTable.lkx(-1394782903);
		retractPauseCheckBox.Size = new Size(157, 17);
		retractPauseCheckBox.TabIndex = 13;
		retractPauseCheckBox.Text = StringTable.lkx(-1394859451);
		retractPauseCheckBox.UseVisualStyleBackColor = true;
		vatHeatingCheckBox.AutoSize = true;
		vatHeatingCheckBox.Location = new Point(7, 20);
		vatHeatingCheckBox.Name = StringTable.lkx(-1394782932);
		vatHeatingCheckBox.Size = new Size(153, 17);
		vatHeatingCheckBox.TabIndex = 0;
		vatHeatingCheckBox.Text = StringTable.lkx(-1394859284);
		vatHeatingCheckBox.UseVisualStyleBackColor = true;
		vatTemperatureNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		vatTemperatureNumeric.DecimalPlaces = 1;
		vatTemperatureNumeric.Location = new Point(331, 19);
		vatTemperatureNumeric.Maximum = new decimal(new int[4] { 1316134912, 2328, 0, 0 });
		vatTemperatureNumeric.Name = StringTable.lkx(-1394782976);
		vatTemperatureNumeric.Size = new Size(100, 20);
		vatTemperatureNumeric.TabIndex = 9;
		vatTemperatureNumeric.TextAlign = HorizontalAlignment.Right;
		vatTemperatureUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		vatTemperatureUnitLabel.AutoSize = true;
		vatTemperatureUnitLabel.Location = new Point(434, 22);
		vatTemperatureUnitLabel.Name = StringTable.lkx(-1394777112);
		vatTemperatureUnitLabel.Size = new Size(29, 13);
		vatTemperatureUnitLabel.TabIndex = 11;
		vatTemperatureUnitLabel.Text = StringTable.lkx(-1394774970);
		retractPauseNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		retractPauseNumeric.DecimalPlaces = 1;
		retractPauseNumeric.Location = new Point(331, 45);
		retractPauseNumeric.Maximum = new decimal(new int[4] { 1316134912, 2328, 0, 0 });
		retractPauseNumeric.Name = StringTable.lkx(-1394783505);
		retractPauseNumeric.Size = new Size(100, 20);
		retractPauseNumeric.TabIndex = 10;
		retractPauseNumeric.TextAlign = HorizontalAlignment.Right;
		retractPauseUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		retractPauseUnitLabel.AutoSize = true;
		retractPauseUnitLabel.Location = new Point(435, 47);
		retractPauseUnitLabel.Name = StringTable.lkx(-1394777889);
		retractPauseUnitLabel.Size = new Size(32, 13);
		retractPauseUnitLabel.TabIndex = 12;
		retractPauseUnitLabel.Text = StringTable.lkx(-1394783539);
		layersGroupBox.Controls.Add(fillDensityUnitLabel);
		layersGroupBox.Controls.Add(firstLayerCountUnitLabel);
		layersGroupBox.Controls.Add(fillDensityLabel);
		layersGroupBox.Controls.Add(firstLayerCountLabel);
		layersGroupBox.Controls.Add(fillDensityNumeric);
		layersGroupBox.Controls.Add(adaptiveLayersCheckBox);
		layersGroupBox.Controls.Add(firstLayerCountNumeric);
		layersGroupBox.Dock = DockStyle.Top;
		layersGroupBox.Location = new Point(3, 3);
		layersGroupBox.Name = StringTable.lkx(-1394775687);
		layersGroupBox.Size = new Size(467, 97);
		layersGroupBox.TabIndex = 116;
		layersGroupBox.TabStop = false;
		fillDensityUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		fillDensityUnitLabel.AutoSize = true;
		fillDensityUnitLabel.Location = new Point(431, 66);
		fillDensityUnitLabel.Name = StringTable.lkx(-1394775861);
		fillDensityUnitLabel.Size = new Size(16, 13);
		fillDensityUnitLabel.TabIndex = 80;
		fillDensityUnitLabel.Text = StringTable.lkx(-1394774566);
		firstLayerCountUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		firstLayerCountUnitLabel.AutoSize = true;
		firstLayerCountUnitLabel.Location = new Point(431, 40);
		firstLayerCountUnitLabel.Name = StringTable.lkx(-1394777284);
		firstLayerCountUnitLabel.Size = new Size(16, 13);
		firstLayerCountUnitLabel.TabIndex = 79;
		firstLayerCountUnitLabel.Text = StringTable.lkx(-1394774566);
		fillDensityLabel.AutoSize = true;
		fillDensityLabel.Location = new Point(6, 66);
		fillDensityLabel.Name = StringTable.lkx(-1394774118);
		fillDensityLabel.Size = new Size(55, 13);
		fillDensityLabel.TabIndex = 19;
		fillDensityLabel.Text = StringTable.lkx(-1394850244);
		firstLayerCountLabel.AutoSize = true;
		firstLayerCountLabel.Location = new Point(6, 45);
		firstLayerCountLabel.Name = StringTable.lkx(-1394774121);
		firstLayerCountLabel.Size = new Size(55, 13);
		firstLayerCountLabel.TabIndex = 18;
		firstLayerCountLabel.Text = StringTable.lkx(-1394845428);
		fillDensityNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		fillDensityNumeric.Location = new Point(334, 64);
		fillDensityNumeric.Maximum = new decimal(new int[4] { 1316134912, 2328, 0, 0 });
		fillDensityNumeric.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
		fillDensityNumeric.Name = StringTable.lkx(-1394783567);
		fillDensityNumeric.Size = new Size(91, 20);
		fillDensityNumeric.TabIndex = 17;
		fillDensityNumeric.TextAlign = HorizontalAlignment.Right;
		fillDensityNumeric.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		adaptiveLayersCheckBox.AutoSize = true;
		adaptiveLayersCheckBox.Location = new Point(7, 21);
		adaptiveLayersCheckBox.Name = StringTable.lkx(-1394783596);
		adaptiveLayersCheckBox.Size = new Size(180, 17);
		adaptiveLayersCheckBox.TabIndex = 14;
		adaptiveLayersCheckBox.Text = StringTable.lkx(-1394817268);
		adaptiveLayersCheckBox.UseVisualStyleBackColor = true;
		firstLayerCountNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		firstLayerCountNumeric.Location = new Point(334, 38);
		firstLayerCountNumeric.Maximum = new decimal(new int[4] { 1316134912, 2328, 0, 0 });
		firstLayerCountNumeric.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
		firstLayerCountNumeric.Name = StringTable.lkx(-1394783603);
		firstLayerCountNumeric.Size = new Size(91, 20);
		firstLayerCountNumeric.TabIndex = 15;
		firstLayerCountNumeric.TextAlign = HorizontalAlignment.Right;
		firstLayerCountNumeric.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		toolsTabPage.Controls.Add(toolsGroupBox);
		toolsTabPage.Location = new Point(4, 22);
		toolsTabPage.Name = StringTable.lkx(-1394783648);
		toolsTabPage.Padding = new Padding(3);
		toolsTabPage.Size = new Size(473, 251);
		toolsTabPage.TabIndex = 4;
		toolsTabPage.Text = StringTable.lkx(-1394816167);
		toolsTabPage.UseVisualStyleBackColor = true;
		toolsGroupBox.Controls.Add(topButton);
		toolsGroupBox.Controls.Add(bottomButton);
		toolsGroupBox.Controls.Add(wallThicknessUnitLabel);
		toolsGroupBox.Controls.Add(secondaryButton);
		toolsGroupBox.Controls.Add(wallThicknessLabel);
		toolsGroupBox.Controls.Add(wallThicknessNumeric);
		toolsGroupBox.Dock = DockStyle.Fill;
		toolsGroupBox.Location = new Point(3, 3);
		toolsGroupBox.Name = StringTable.lkx(-1394783663);
		toolsGroupBox.Size = new Size(467, 245);
		toolsGroupBox.TabIndex = 80;
		toolsGroupBox.TabStop = false;
		topButton.ImageAlign = ContentAlignment.MiddleLeft;
		topButton.Location = new Point(6, 14);
		topButton.Name = StringTable.lkx(-1394783679);
		topButton.Size = new Size(223, 36);
		topButton.TabIndex = 73;
		topButton.Text = StringTable.lkx(-1394816220);
		topButton.UseVisualStyleBackColor = true;
		bottomButton.Location = new Point(9, 140);
		bottomButton.Name = StringTable.lkx(-1394783688);
		bottomButton.Size = new Size(225, 36);
		bottomButton.TabIndex = 74;
		bottomButton.Text = StringTable.lkx(-1394838386);
		bottomButton.UseVisualStyleBackColor = true;
		wallThicknessUnitLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		wallThicknessUnitLabel.AutoSize = true;
		wallThicknessUnitLabel.Location = new Point(431, 120);
		wallThicknessUnitLabel.Name = StringTable.lkx(-1394775235);
		wallThicknessUnitLabel.Size = new Size(29, 13);
		wallThicknessUnitLabel.TabIndex = 78;
		wallThicknessUnitLabel.Text = StringTable.lkx(-1394774970);
		secondaryButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		secondaryButton.Location = new Point(235, 14);
		secondaryButton.Name = StringTable.lkx(-1394783717);
		secondaryButton.Size = new Size(225, 36);
		secondaryButton.TabIndex = 75;
		secondaryButton.Text = StringTable.lkx(-1394819007);
		secondaryButton.UseVisualStyleBackColor = true;
		wallThicknessLabel.AutoSize = true;
		wallThicknessLabel.Location = new Point(6, 120);
		wallThicknessLabel.Name = StringTable.lkx(-1394783247);
		wallThicknessLabel.Size = new Size(77, 13);
		wallThicknessLabel.TabIndex = 77;
		wallThicknessLabel.Text = StringTable.lkx(-1394838550);
		wallThicknessNumeric.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		wallThicknessNumeric.DecimalPlaces = 2;
		wallThicknessNumeric.Increment = new decimal(new int[4] { 5, 0, 0, 131072 });
		wallThicknessNumeric.Location = new Point(334, 118);
		wallThicknessNumeric.Maximum = new decimal(new int[4] { 20, 0, 0, 0 });
		wallThicknessNumeric.Name = StringTable.lkx(-1394783261);
		wallThicknessNumeric.Size = new Size(91, 20);
		wallThicknessNumeric.TabIndex = 76;
		wallThicknessNumeric.TextAlign = HorizontalAlignment.Right;
		wallThicknessNumeric.Value = new decimal(new int[4] { 4, 0, 0, 0 });
		base.AutoScaleMode = AutoScaleMode.None;
		base.Controls.Add(mainGroupBox);
		base.Name = StringTable.lkx(-1394783294);
		base.Size = new Size(500, 602);
		mainGroupBox.ResumeLayout(false);
		mainGroupBox.PerformLayout();
		motionGroupBox.ResumeLayout(false);
		motionGroupBox.PerformLayout();
		((ISupportInitialize)waitAfterLiftTrackBar).EndInit();
		((ISupportInitialize)liftSpeedNumeric).EndInit();
		((ISupportInitialize)retractSpeedNumeric).EndInit();
		((ISupportInitialize)exposureTrackBar).EndInit();
		((ISupportInitialize)exposureNumeric).EndInit();
		((ISupportInitialize)liftDistanceNumeric).EndInit();
		tabControl.ResumeLayout(false);
		supportsTabPage.ResumeLayout(false);
		supportsGroupBox.ResumeLayout(false);
		supportsGroupBox.PerformLayout();
		((ISupportInitialize)bottomLayersNumeric).EndInit();
		((ISupportInitialize)tiltDelayNumeric).EndInit();
		((ISupportInitialize)tiltSpeedNumeric).EndInit();
		((ISupportInitialize)supportDiameterNumeric).EndInit();
		stirringTabPage.ResumeLayout(false);
		stirringGroupBox.ResumeLayout(false);
		stirringGroupBox.PerformLayout();
		((ISupportInitialize)stirringSpeedNumeric).EndInit();
		((ISupportInitialize)stirringDurationNumeric).EndInit();
		exposureTabPage.ResumeLayout(false);
		waitGroupBox.ResumeLayout(false);
		waitGroupBox.PerformLayout();
		((ISupportInitialize)normalWaitNumeric).EndInit();
		((ISupportInitialize)bottomWaitNumeric).EndInit();
		lightGroupBox.ResumeLayout(false);
		lightGroupBox.PerformLayout();
		((ISupportInitialize)layerHeightNumeric).EndInit();
		((ISupportInitialize)lightDurationNumeric).EndInit();
		((ISupportInitialize)lightPowerNumeric).EndInit();
		layersTabPage.ResumeLayout(false);
		vatGroupBox.ResumeLayout(false);
		vatGroupBox.PerformLayout();
		((ISupportInitialize)vatTemperatureNumeric).EndInit();
		((ISupportInitialize)retractPauseNumeric).EndInit();
		layersGroupBox.ResumeLayout(false);
		layersGroupBox.PerformLayout();
		((ISupportInitialize)fillDensityNumeric).EndInit();
		((ISupportInitialize)firstLayerCountNumeric).EndInit();
		toolsTabPage.ResumeLayout(false);
		toolsGroupBox.ResumeLayout(false);
		toolsGroupBox.PerformLayout();
		((ISupportInitialize)wallThicknessNumeric).EndInit();
		ResumeLayout(false);
	}

	/// <summary>
	/// The six interface setters write display text: the profile name goes to the status label, the
	/// export path, notes, material and description go to the left, middle, right and top button
	/// captions, and the machine name goes to the label next to the wait-after-lift bar.
	/// </summary>
	void IPrintSettingsPanel.SetProfileName(string p0) => StatusText = p0;
	void IPrintSettingsPanel.SetExportPath(string p0) => LeftButtonText = p0;
	void IPrintSettingsPanel.SetNotes(string p0) => MiddleButtonText = p0;
	void IPrintSettingsPanel.SetMaterialName(string p0) => RightButtonText = p0;
	void IPrintSettingsPanel.SetDescription(string p0) => TopButtonText = p0;
	void IPrintSettingsPanel.SetMachineName(string p0) => AngleText = p0;
	/// <summary>
	/// Each Add/Remove pair forwards to one event of this class, so settings, layout, preview,
	/// selection, data and status handlers all receive button clicks, model and job handlers
	/// receive value changes, and material and profile-list handlers receive the boxed-value
	/// events.
	/// </summary>
	void IPrintSettingsPanel.AddSettingsChanged(EventHandler p0) => LeftButtonClick += p0;
	void IPrintSettingsPanel.RemoveSettingsChanged(EventHandler p0) => LeftButtonClick -= p0;
	void IPrintSettingsPanel.AddLayoutChanged(EventHandler p0) => MiddleButtonClick += p0;
	void IPrintSettingsPanel.RemoveLayoutChanged(EventHandler p0) => MiddleButtonClick -= p0;
	void IPrintSettingsPanel.AddPreviewChanged(EventHandler p0) => RightButtonClick += p0;
	void IPrintSettingsPanel.RemovePreviewChanged(EventHandler p0) => RightButtonClick -= p0;
	void IPrintSettingsPanel.AddSelectionChanged(EventHandler p0) => SecondaryButtonClick += p0;
	void IPrintSettingsPanel.RemoveSelectionChanged(EventHandler p0) => SecondaryButtonClick -= p0;
	void IPrintSettingsPanel.AddDataChanged(EventHandler p0) => TopButtonClick += p0;
	void IPrintSettingsPanel.RemoveDataChanged(EventHandler p0) => TopButtonClick -= p0;
	void IPrintSettingsPanel.AddStatusChanged(EventHandler p0) => BottomButtonClick += p0;
	void IPrintSettingsPanel.RemoveStatusChanged(EventHandler p0) => BottomButtonClick -= p0;
	void IPrintSettingsPanel.AddModelChanged(EventHandler p0) => ScaleChanged += p0;
	void IPrintSettingsPanel.RemoveModelChanged(EventHandler p0) => ScaleChanged -= p0;
	void IPrintSettingsPanel.AddJobChanged(EventHandler p0) => AngleChanged += p0;
	void IPrintSettingsPanel.RemoveJobChanged(EventHandler p0) => AngleChanged -= p0;
	void IPrintSettingsPanel.AddMaterialChanged(EventHandler p0) => ToggleChanged += p0;
	void IPrintSettingsPanel.RemoveMaterialChanged(EventHandler p0) => ToggleChanged -= p0;
	void IPrintSettingsPanel.AddProfileListChanged(EventHandler p0) => NumberChanged += p0;
	void IPrintSettingsPanel.RemoveProfileListChanged(EventHandler p0) => NumberChanged -= p0;

	object IUiDispatcher.Invoke(Delegate method)
	{
		// Control.Invoke runs the delegate on the thread that owns the handle and blocks until it
		// returns; it throws if no handle exists yet, which callers can check with
		// IsHandleCreated.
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

	void IUiDispatcher.SetAllowUpdate(bool value)
	{
		// Setting Enabled on the panel disables or re-enables every child control at once, without
		// changing any child's own Enabled value.
		base.Enabled = value;
	}
}
