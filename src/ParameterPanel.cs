/*
 * Exposes the designer-built controls to outside code through float or int getters and setters,
 * enable and visibility switches, and events whose subscriptions go straight to the child
 * controls. Values stay in the NumericUpDown decimals and are converted only on read or write. The
 * Add/Remove handler methods wrap these events, and the explicit IUiDispatcher members report the
 * control's state and route a delegate through Control.Invoke.
 */
using System;
using System.Windows.Forms;

public sealed partial class ParameterPanel : BaseForm, ISliderSettings, IRefreshable, IUiDispatcher {
    /// <summary>
    /// The handler is attached to the child control itself, so it receives the NumericUpDown or
    /// Button as sender, not this panel.
    /// </summary>
    public event EventHandler PrimaryScaleChanged {
        add {
            primaryUpDown.ValueChanged += value;
        }
        remove {
            primaryUpDown.ValueChanged -= value;
        }
    }

    public event EventHandler ScaleAChanged {
        add {
            scaleAUpDown.ValueChanged += value;
        }
        remove {
            scaleAUpDown.ValueChanged -= value;
        }
    }

    public event EventHandler ScaleBChanged {
        add {
            scaleBUpDown.ValueChanged += value;
        }
        remove {
            scaleBUpDown.ValueChanged -= value;
        }
    }

    public event EventHandler ScaleCChanged {
        add {
            scaleCUpDown.ValueChanged += value;
        }
        remove {
            scaleCUpDown.ValueChanged -= value;
        }
    }

    public event EventHandler ConfirmClicked {
        add {
            confirmButton.Click += value;
        }
        remove {
            confirmButton.Click -= value;
        }
    }

    public event EventHandler ResetClicked {
        add {
            resetButton.Click += value;
        }
        remove {
            resetButton.Click -= value;
        }
    }

    /// <summary>
    /// The panel supplies no action button.
    /// </summary>
    public override Button ActionButton {
        get {
            return null;
        }
    }

    /// <summary>
    /// Reads the primary up-down. The designer gives it 4 decimal places and a minimum of 0.01; the
    /// decimal-to-float cast can round the stored value.
    /// </summary>
    public float GetOpacity() {
        return (float) primaryUpDown.Value;
    }

    public void SetPrimaryScale(float value) {
        ControlHelper.SetNumericValueFromDouble(primaryUpDown, value);
    }

    public float GetScaleA() {
        return (float) scaleAUpDown.Value;
    }

    public void SetScaleA(float value) {
        ControlHelper.SetNumericValueFromDouble(scaleAUpDown, value);
    }

    public float GetScaleB() {
        return (float) scaleBUpDown.Value;
    }

    public void SetScaleB(float value) {
        ControlHelper.SetNumericValueFromDouble(scaleBUpDown, value);
    }

    public float GetScaleC() {
        return (float) scaleCUpDown.Value;
    }

    public void SetScaleC(float value) {
        ControlHelper.SetNumericValueFromDouble(scaleCUpDown, value);
    }

    public void SetPrimaryEnabled(bool enabled) {
        primaryUpDown.Enabled = enabled;
    }

    /// <summary>
    /// Only the three up-downs change; their axis and unit labels keep the disabled state set in
    /// the designer.
    /// </summary>
    public void SetScaleEnabled(bool enabled) {
        this.scaleAUpDown.Enabled = enabled;
        scaleCUpDown.Enabled = enabled;
        scaleBUpDown.Enabled = enabled;
    }

    public void SetExtraEnabled(bool enabled) {
        extraScaleUpDown.Enabled = enabled;
        extraCountUpDown.Enabled = enabled;
        resetButton.Enabled = enabled;
        visibleCheckBox.Enabled = enabled;
    }

    public void SetExtraControlsVisible(bool visible) {
        extraCountLabel.Visible = visible;
        extraScaleLabel.Visible = visible;
        extraScaleUnitLabel.Visible = visible;
        extraCountUpDown.Visible = visible;
        extraScaleUpDown.Visible = visible;
        resetButton.Visible = visible;
        extraTitleLabel.Visible = visible;
        extraHeader.Visible = visible;
        visibleCheckBox.Visible = visible;

        // Closes the gap left by the hidden block by moving the confirm header and button up 160
        // pixels, e.g. the button's Top goes from 365 to 205. Every call with false shifts them
        // again, and a call with true does not move them back.
        if(!visible) {
            var height = 160;
            this.confirmHeader.Top -= height;
            this.confirmButton.Top -= height;
        }
    }

    public bool GetVisible() {
        return visibleCheckBox.Checked;
    }

    public void SetVisible(bool visible) {
        this.visibleCheckBox.Checked = visible;
    }

    public float GetExtraScale() {
        return (float)extraScaleUpDown.Value;
    }

    public void SetExtraScale(float value) {
        ControlHelper.SetNumericValueFromDouble(extraScaleUpDown, value);
    }

    /// <summary>
    /// The count control has integer steps and a range of 1 to 1000, so this cast keeps the whole
    /// value.
    /// </summary>
    public int GetExtraCount() {
        return (int)extraCountUpDown.Value;
    }

    /// <summary>
    /// The count goes through the decimal setter, not the one that takes a double.
    /// </summary>
    public void SetExtraCount(int value) {
        ControlHelper.SetNumericValue(extraCountUpDown, (decimal)value);
    }

    public void SetScaleText(string text) => CaptionText = text;

    public void AddOpacityChangedHandler(EventHandler handler) => PrimaryScaleChanged += handler;

    public void RemoveOpacityChangedHandler(EventHandler handler) => PrimaryScaleChanged -= handler;

    public void AddScaleAChangedHandler(EventHandler handler) => ScaleAChanged += handler;

    public void RemoveScaleAChangedHandler(EventHandler handler) => ScaleAChanged -= handler;

    public void AddScaleBChangedHandler(EventHandler handler) => ScaleBChanged += handler;

    public void RemoveScaleBChangedHandler(EventHandler handler) => ScaleBChanged -= handler;

    public void AddScaleCChangedHandler(EventHandler handler) => ScaleCChanged += handler;

    public void RemoveScaleCChangedHandler(EventHandler handler) => ScaleCChanged -= handler;

    /// <summary>
    /// Despite the name, this subscribes to the confirm button's Click.
    /// </summary>
    public void AddPrimaryToggledHandler(EventHandler handler) => ConfirmClicked += handler;

    public void RemovePrimaryToggledHandler(EventHandler handler) => ConfirmClicked -= handler;

    /// <summary>
    /// Despite the name, this subscribes to the reset button's Click.
    /// </summary>
    public void AddScaleToggledHandler(EventHandler handler) => ResetClicked += handler;

    public void RemoveScaleToggledHandler(EventHandler handler) => ResetClicked -= handler;

    /// <summary>
    /// Write-only; it sets the small label shown next to the primary up-down.
    /// </summary>
    public string CaptionText {
        set {
            captionLabel.Text = value;
        }
    }

    /// <summary>
    /// Control.Invoke runs the delegate on the thread that owns the handle and waits for it; it
    /// needs a created handle, which callers can check first with IsHandleCreated.
    /// </summary>
    object IUiDispatcher.Invoke(Delegate method) {
        return base.Invoke(method);
    }

    bool IUiDispatcher.IsDisposed() {
        return this.IsDisposed;
    }

    bool IUiDispatcher.IsHandleCreated() {
        return this.IsHandleCreated;
    }

    /// <summary>
    /// Disabling the panel also disables all of its child controls, because a disabled parent turns
    /// off input for everything it contains.
    /// </summary>
    void IUiDispatcher.SetAllowUpdate(bool newVal) {
        this.Enabled = newVal;
    }
}
