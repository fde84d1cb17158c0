/*
 * Wraps a group of numeric fields, a checkbox and colored marker panels so callers read and write
 * them as floats and bools and get button clicks through two events. The six buttons in the first
 * section raise ColorChosen and the six in the third raise SwatchSelected. Each passes the clicked
 * button's Name string as sender, so one handler can tell them apart. The color setters paint one
 * color onto three marker panels, one per section. IUiDispatcher forwards to the base control's
 * invoke, lifetime and enabled members.
 */
using System;
using System.Windows.Forms;

using SkiaSharp;

public sealed partial class ColorAdjustPanel : BaseForm, IGeometryControl, IRefreshable, IUiDispatcher {
	public event EventHandler ColorChosen;
	public event EventHandler SwatchSelected;
	
	/// <summary>
	/// Subscribing adds the handler to the ValueChanged events of the bottom, spacing and padding
	/// fields, so it fires with that NumericUpDown as sender. Removal must pass the same delegate
	/// to detach it from all three.
	/// </summary>
	public event EventHandler AngleChanged {
		add {
			bottomNumeric.ValueChanged += value;
			spacingNumeric.ValueChanged += value;
			paddingNumeric.ValueChanged += value;
		}
		remove {
			bottomNumeric.ValueChanged -= value;
			spacingNumeric.ValueChanged -= value;
			paddingNumeric.ValueChanged -= value;
		}
	}
	
	public override Button ActionButton => null;
	
	/// <summary>
	/// Toggles every direct child of the group box, including labels and marker panels, while the
	/// group box itself keeps its own Enabled state.
	/// </summary>
	public void SetEnabledA(bool enabled) {
		foreach (Control control in groupBox.Controls) {
			control.Enabled = enabled;
		}
	}
	
	/// <summary>
	/// Affects only the three fields that feed AngleChanged.
	/// </summary>
	public void SetEnabledB(bool enabled) {
		bottomNumeric.Enabled = enabled;
		spacingNumeric.Enabled = enabled;
		paddingNumeric.Enabled = enabled;
	}
	
	/// <summary>
	/// The left, top, right, bottom, spacing and padding fields take decimals from -100000 to
	/// 100000 with two decimal places, and the getters cast them to float.
	/// </summary>
	public float GetLeft() {
		return (float) leftNumeric.Value;
	}
	
	public void SetLeft(float value) {
		ControlHelper.SetNumericValueFromFloat(leftNumeric, value);
	}
	
	public float GetTop() {
		return (float) topNumeric.Value;
	}
	
	public void SetTop(float value) {
		ControlHelper.SetNumericValueFromFloat(topNumeric, value);
	}
	
	public float GetRight() {
		return (float) rightNumeric.Value;
	}
	
	public void SetRight(float value) {
		ControlHelper.SetNumericValueFromFloat(rightNumeric, value);
	}
	
	public float GetBottom() {
		return (float) bottomNumeric.Value;
	}
	
	public void SetBottom(float value) {
		ControlHelper.SetNumericValueFromFloat(bottomNumeric, value);
	}
	
	public float GetSpacing() {
		return (float) spacingNumeric.Value;
	}
	
	public void SetSpacing(float value) {
		ControlHelper.SetNumericValueFromFloat(spacingNumeric, value);
	}
	
	public float GetPadding() {
		return (float) paddingNumeric.Value;
	}
	
	public void SetPadding(float value) {
		ControlHelper.SetNumericValueFromFloat(paddingNumeric, value);
	}
	
	/// <summary>
	/// Thickness, radius and smoothness fields are limited to -360 through 360 with two decimal
	/// places.
	/// </summary>
	public float GetThickness() {
		return (float) thicknessNumeric.Value;
	}
	
	public void SetThickness(float value) {
		ControlHelper.SetNumericValueFromFloat(thicknessNumeric, value);
	}
	
	public float GetRadius() {
		return (float) radiusNumeric.Value;
	}
	
	public void SetRadius(float value) {
		ControlHelper.SetNumericValueFromFloat(radiusNumeric, value);
	}
	
	public float GetSmoothness() {
		return (float) smoothnessNumeric.Value;
	}
	
	public void SetSmoothness(float value) {
		ControlHelper.SetNumericValueFromFloat(smoothnessNumeric, value);
	}
	
	public bool IsClosed() {
		return closedCheckBox.Checked;
	}
	
	public void SetClosed(bool value) {
		closedCheckBox.Checked = value;
	}
	
	/// <summary>
	/// Each of the three sections has its own primary marker, so all three receive the same
	/// converted color.
	/// </summary>
	public void SetPrimaryColor(SKColor color) {
		primaryMarker1.BackColor = ControlHelper.ToDrawingColor(color);
		primaryMarker2.BackColor = ControlHelper.ToDrawingColor(color);
		primaryMarker3.BackColor = ControlHelper.ToDrawingColor(color);
	}
	
	public void SetSecondaryColor(SKColor color) {
		secondaryMarker1.BackColor = ControlHelper.ToDrawingColor(color);
		secondaryMarker2.BackColor = ControlHelper.ToDrawingColor(color);
		secondaryMarker3.BackColor = ControlHelper.ToDrawingColor(color);
	}
	
	public void SetAccentColor(SKColor color) {
		accentMarker1.BackColor = ControlHelper.ToDrawingColor(color);
		accentMarker2.BackColor = ControlHelper.ToDrawingColor(color);
		accentMarker3.BackColor = ControlHelper.ToDrawingColor(color);
	}
	
	
	/// <summary>
	/// InitializeComponent creates every child control, so it must run before the helper calls that
	/// are given this panel.
	/// </summary>
	public ColorAdjustPanel() {
		InitializeComponent();
		ControlHelper.LocalizeControlChildren(this, null);
		ControlHelper.PrepareUserControl(this);
	}
	
	/// <summary>
	/// Subscribers receive the button's Name string as sender, not the Button itself, and use it to
	/// tell the six first-section buttons apart.
	/// </summary>
	private void applyLeftButton_Click(object sender, EventArgs e) {
		ColorChosen(((Button)sender).Name, e);
	}
	
	private void applyTopButton_Click(object sender, EventArgs e) {
		ColorChosen(((Button)sender).Name, e);
	}
	
	private void applyRightButton_Click(object sender, EventArgs e) {
		ColorChosen(((Button)sender).Name, e);
	}
	
	private void resetLeftButton_Click(object sender, EventArgs e) {
		ColorChosen(((Button)sender).Name, e);
	}
	
	private void resetTopButton_Click(object sender, EventArgs e) {
		ColorChosen(((Button)sender).Name, e);
	}
	
	private void resetRightButton_Click(object sender, EventArgs e) {
		ColorChosen(((Button)sender).Name, e);
	}
	
	/// <summary>
	/// Same pattern as the first-section handlers, but these six raise SwatchSelected instead.
	/// </summary>
	private void applyThicknessButton_Click(object sender, EventArgs e) {
		SwatchSelected(((Button)sender).Name, e);
	}
	
	private void resetThicknessButton_Click(object sender, EventArgs e) {
		SwatchSelected(((Button)sender).Name, e);
	}
	
	private void applyRadiusButton_Click(object sender, EventArgs e) {
		SwatchSelected(((Button)sender).Name, e);
	}
	
	private void resetRadiusButton_Click(object sender, EventArgs e) {
		SwatchSelected(((Button)sender).Name, e);
	}
	
	private void applySmoothnessButton_Click(object sender, EventArgs e) {
		SwatchSelected(((Button)sender).Name, e);
	}
	
	private void resetSmoothnessButton_Click(object sender, EventArgs e) {
		SwatchSelected(((Button)sender).Name, e);
	}
	
	object IUiDispatcher.Invoke(Delegate method) {
		return base.Invoke(method);
	}
	
	bool IUiDispatcher.IsDisposed() {
		return base.IsDisposed;
	}
	
	bool IUiDispatcher.IsHandleCreated() {
		return base.IsHandleCreated;
	}
	
	/// <summary>
	/// Disabling the whole panel blocks input to all its child controls at once, unlike
	/// SetEnabledA, which sets each child of the group box.
	/// </summary>
	void IUiDispatcher.SetAllowUpdate(bool allow) {
		base.Enabled = allow;
	}
}
