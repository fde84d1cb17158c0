/*
 * Presents cache post-processing settings as a form whose typed getters and setters read and write
 * the designer controls, and exposes them through ILiftSettings and IUiDispatcher. Four radio
 * buttons pick a CacheMode, three numeric boxes hold X, Y and Z floats, and a checkbox holds an
 * on/off flag. Callers subscribe to SelectionChanged for any edit and to RunRequested for the
 * Apply click. They write results back through StatusText or SetLabelText, which both set the same
 * label.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

#nullable disable
#pragma warning disable IDE1006 // Naming Styles

[SuppressMessage("Vulnerability", "SecurityIntelliSenseCS:MS Security rules violation")]
public sealed partial class CacheSettingsForm : BaseForm, ILiftSettings, IRefreshable, IUiDispatcher
{
    public CacheSettingsForm()
    {
        // Runs first so that the controls exist before theme and language are applied to the form.
        InitializeComponent();

        ControlHelper.ApplyTheme(this, null);
        ControlHelper.ApplyLanguage(this);
    }

    #region Getters/setters

    public override Button ActionButton => applyButton;

    public void SetInverted(bool value)
    {
        applyButton.Enabled = value;
    }

    public bool IsEnabled()
    {
        return removeTransparentPixelCheckBox.Checked;
    }

    public void SetEnabled(bool value)
    {
        removeTransparentPixelCheckBox.Checked = value;
    }

    public float GetSpeed()
    {
        // The box holds a decimal from -10000 to 10000 with three decimal places, steps by 0.1 and
        // starts at 1; casting to float may not keep those decimal digits exactly.
        return (float)decimalUpDownX.Value;
    }

    public void SetSpeed(float value)
    {
        ControlHelper.SetValueSafe(decimalUpDownX, value);
    }

    public float GetHeight()
    {
        return (float)decimalUpDownY.Value;
    }

    public void SetHeight(float value)
    {
        ControlHelper.SetValueSafe(decimalUpDownY, value);
    }

    public float GetDepth()
    {
        return (float)decimalUpDownZ.Value;
    }

    public void SetDepth(float value)
    {
        ControlHelper.SetValueSafe(decimalUpDownZ, value);
    }

    public CacheMode GetCurve()
    {
        // The checks run in a fixed order, and YZ is the fallback whenever none of the first three
        // buttons is checked, including when no button is checked at all.
        if(noCleaningRadioButton.Checked)
        {
            return CacheMode.ALL;
        }
        else if(cleanXYRadioButton.Checked)
        {
            return CacheMode.XY;
        }
        else if(cleanXZRadioButton.Checked)
        {
            return CacheMode.XZ;
        }

        return CacheMode.YZ;
    }

    public string StatusText
    {
        set => mainErrorLabel.Text = value;
    }

    public event EventHandler SelectionChanged
    {
        add
        {
            // A radio switch raises CheckedChanged on both the button losing the check and the
            // button gaining it, so one click calls the handler twice.
            noCleaningRadioButton.CheckedChanged += value;
            cleanXYRadioButton.CheckedChanged += value;
            cleanXZRadioButton.CheckedChanged += value;
            cleanYZRadioButton.CheckedChanged += value;
            decimalUpDownX.ValueChanged += value;
            decimalUpDownY.ValueChanged += value;
            decimalUpDownZ.ValueChanged += value;
        }

        remove
        {
            noCleaningRadioButton.CheckedChanged -= value;
            cleanXYRadioButton.CheckedChanged -= value;
            cleanXZRadioButton.CheckedChanged -= value;
            cleanYZRadioButton.CheckedChanged -= value;
            decimalUpDownX.ValueChanged -= value;
            decimalUpDownY.ValueChanged -= value;
            decimalUpDownZ.ValueChanged -= value;
        }
    }

    public event EventHandler RunRequested
    {
        add => applyButton.Click += value;
        remove => applyButton.Click -= value;
    }

    void ILiftSettings.AddStarted(EventHandler handler) => SelectionChanged += handler;

    void ILiftSettings.RemoveStarted(EventHandler handler) => SelectionChanged -= handler;

    void ILiftSettings.AddRetracted(EventHandler handler) => RunRequested += handler;

    void ILiftSettings.RemoveRetracted(EventHandler handler) => RunRequested -= handler;

    void ILiftSettings.SetLabelText(string value) => mainErrorLabel.Text = value;

    #endregion

    /// <summary>
    /// Control.Invoke runs the delegate on the UI thread and blocks until it returns.
    /// </summary>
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

    void IUiDispatcher.SetAllowUpdate(bool value)
    {
        // Setting Enabled on the form enables or disables all of its child controls together.
        base.Enabled = value;
    }
}
