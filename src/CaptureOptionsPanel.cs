/*
 * Exposes the capture options controls to callers as get/set methods and events, without handing
 * out the controls themselves. Each event forwards handler subscriptions straight to the
 * CheckedChanged, ValueChanged or Click events of the matching controls, and the Add/Remove
 * methods route through those events, so removal must pass the same handler instance that was
 * added. Getters read the checked radio button or spinner value at call time with nothing cached,
 * so reads and writes belong on the UI thread, which the IUiDispatcher members let callers reach.
 */
using System;
using System.Windows.Forms;

public sealed partial class CaptureOptionsPanel : BaseForm, IMaterialSettings, IRefreshable, IUiDispatcher
{
    /// <summary>
    /// The handler is attached to three radio buttons in one group, so one user switch unchecks one
    /// button and checks another and raises the handler twice; handlers should read the current
    /// state rather than count calls.
    /// </summary>
    public event EventHandler FormatChanged
    {
        add
        {
            _RadioLayerLayers.CheckedChanged += value;
            _RadioLayerSingle.CheckedChanged += value;
            _RadioLayerFixed.CheckedChanged += value;
        }
        remove
        {
            _RadioLayerLayers.CheckedChanged -= value;
            _RadioLayerSingle.CheckedChanged -= value;
            _RadioLayerFixed.CheckedChanged -= value;
        }
    }

    public event EventHandler ModeChanged
    {
        add
        {
            _RadioLayer0.CheckedChanged += value;
            _RadioLayer0To2.CheckedChanged += value;
            _RadioLayer0To1.CheckedChanged += value;
        }
        remove
        {
            _RadioLayer0.CheckedChanged -= value;
            _RadioLayer0To2.CheckedChanged -= value;
            _RadioLayer0To1.CheckedChanged -= value;
        }
    }

    /// <summary>
    /// Fires for any change of NumPattern's value, including changes made through SetDensity.
    /// </summary>
    public event EventHandler ZoomChanged
    {
        add { NumPattern.ValueChanged += value; }
        remove { NumPattern.ValueChanged -= value; }
    }

    public event EventHandler ConfirmClicked
    {
        add { _button.Click += value; }
        remove { _button.Click -= value; }
    }

    public event EventHandler CountChanged
    {
        add { _NumCount.ValueChanged += value; }
        remove { _NumCount.ValueChanged -= value; }
    }

    public string FreeformHint
    {
        set { label10.Text = value; }
    }
    public string HeaderText
    {
        set { _LabelWarningInvisibleOption.Text = value; }
    }
    public string NoteText
    {
        set { _LabelNote.Text = value; }
    }

    public void SetBrand(string value) => FreeformHint = value;

    public void SetModel(string value) => HeaderText = value;

    public void SetLabelText(string value) => NoteText = value;

    public void AddMaterialChanged(EventHandler handler) => FormatChanged += handler;

    public void RemoveMaterialChanged(EventHandler handler) => FormatChanged -= handler;

    public void AddOptionChanged(EventHandler handler) => ModeChanged += handler;

    public void RemoveOptionChanged(EventHandler handler) => ModeChanged -= handler;

    public void AddDensityChanged(EventHandler handler) => ZoomChanged += handler;

    public void RemoveDensityChanged(EventHandler handler) => ZoomChanged -= handler;

    /// <summary>
    /// These wrappers map interface names onto the events above: the state methods attach to the
    /// confirm button's Click, and the brand methods below attach to the count spinner's
    /// ValueChanged.
    /// </summary>
    public void AddStateChanged(EventHandler handler) => ConfirmClicked += handler;

    public void RemoveStateChanged(EventHandler handler) => ConfirmClicked -= handler;

    public void AddBrandChanged(EventHandler handler) => CountChanged += handler;

    public void RemoveBrandChanged(EventHandler handler) => CountChanged -= handler;

    public void SetNoteVisible(bool value)
    {
        _LabelNote.Visible = value;
    }

    public void SetSecondary(bool value)
    {
        _button.Enabled = value;
    }

    public void SetDisplayed(bool value)
    {
        _panelLayer.Enabled = value;
    }

    public void SetPrimary(bool value)
    {
        groupBox3.Enabled = value;
    }

    /// <summary>
    /// Tests the buttons in a fixed order and returns on the first checked one; when none of the
    /// three tested buttons is checked, including when _RadioLayer0To1 is selected, the result is
    /// Timelapse.
    /// </summary>
    public CaptureMode GetBackend()
    {
        if (_RadioLayer0.Checked) return CaptureMode.Single;
        if (_RadioLayer0To2.Checked) return CaptureMode.Sequence;
        if (_RadioReverseOrder.Checked) return CaptureMode.Freeform;
        return CaptureMode.Timelapse;
    }

    /// <summary>
    /// Png is the fallback when none of the three tested buttons is checked, which is the state
    /// with _RadioLayerSingle selected.
    /// </summary>
    public ImageFormat GetMaterial()
    {
        if (_RadioLayerLayers.Checked) return ImageFormat.Bmp;
        if (_RadioLayerFixed.Checked) return ImageFormat.Tiff;
        if (_RadioLayerAlternate.Checked) return ImageFormat.Jpeg;
        return ImageFormat.Png;
    }

    /// <summary>
    /// Checking one button unchecks the others in its group, so GetMaterial then returns the value
    /// set here; any value other than Png, Bmp or Jpeg selects the Tiff button.
    /// </summary>
    public void SetMaterial(ImageFormat value)
    {
        switch (value)
        {
            case ImageFormat.Png: _RadioLayerSingle.Checked = true; break;
            case ImageFormat.Bmp: _RadioLayerLayers.Checked = true; break;
            case ImageFormat.Jpeg: _RadioLayerAlternate.Checked = true; break;
            default: _RadioLayerFixed.Checked = true; break;
        }
    }

    /// <summary>
    /// The spinner holds 0.001 to 10000 with three decimals; casting the decimal to float can lose
    /// precision, for example 0.1 becomes the nearest float rather than exactly 0.1.
    /// </summary>
    public float GetDensity()
    {
        return (float)NumPattern.Value;
    }

    public void SetDensity(float value)
    {
        ControlHelper.SetValue(NumPattern, value);
    }

    public bool IsTransparent()
    {
        return _CheckInvisibleLayer.Checked;
    }

    public void SetTransparent(bool value)
    {
        _CheckInvisibleLayer.Checked = value;
    }

    public void SetEnabled(bool value)
    {
        _NumCount.Enabled = value;
    }

    public int GetCuringTime()
    {
        return (int)_NumCount.Value;
    }

    /// <summary>
    /// NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum to Maximum, here 2 to
    /// 20 from the designer, so callers must pass a value in that range.
    /// </summary>
    public void SetCuringTime(int value)
    {
        _NumCount.Value = value;
    }

    /// <summary>
    /// Control.Invoke runs the delegate on the thread that owns the handle, blocks until it returns
    /// and passes back its result.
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

    /// <summary>
    /// Disabling the panel itself disables every child control at once, regardless of the per-group
    /// setters above.
    /// </summary>
    void IUiDispatcher.SetAllowUpdate(bool value)
    {
        base.Enabled = value;
    }
}
