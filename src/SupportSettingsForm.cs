/*
 * Adapts the dialog's controls to ISupportSettings and lets callers host the dialog as a window
 * through IFormHost. Each getter reads one control and each setter writes it. The geometry type
 * maps to the combo box and the priority to the track bar. Offset X maps to the lift-height box, Y
 * to print speed, and Z to wait-before-print. The constructor must run before any accessor,
 * because it builds the controls and fills the combo box.
 */
using System;
using System.Windows.Forms;

public sealed partial class SupportSettingsForm : FormBase, ISupportSettings, IInteractive, IFormHost
{
    #region public FSupportGeometryType GetSupportType()
    public MiteZa.objects.FSupportGeometryType GetSupportType()
        => (MiteZa.objects.FSupportGeometryType)ComboBoxPrinter.SelectedValue;
    #endregion

    #region public void SetSupportType(FSupportGeometryType value)
    public void SetSupportType(MiteZa.objects.FSupportGeometryType value)
        => ComboBoxPrinter.SelectedValue = value;
    #endregion

    #region public int GetPriority()
    public int GetPriority() => TrackBarAA.Value;
    #endregion

    #region public void SetPriority(int value)
    /// <summary>
    /// TrackBar allows only 0 to 4 (Maximum in the designer, default Minimum 0), and any other
    /// value throws ArgumentOutOfRangeException.
    /// </summary>
    public void SetPriority(int value) => TrackBarAA.Value = value;
    #endregion

    #region public float GetOffsetY()
    public float GetOffsetY() => (float)NumericUpDownPrintSpeed.Value;
    #endregion

    #region public void SetOffsetY(float value)
    public void SetOffsetY(float value) => ControlHelper.SetNumericValueFromFloat(NumericUpDownPrintSpeed, value);
    #endregion

    #region public float GetOffsetZ()
    public float GetOffsetZ() => (float)NumericUpDownWaitBeforePrint.Value;
    #endregion

    #region public void SetOffsetZ(float value)
    public void SetOffsetZ(float value) => ControlHelper.SetNumericValueFromFloat(NumericUpDownWaitBeforePrint, value);
    #endregion

    #region public float GetOffsetX()
    public float GetOffsetX() => (float)NumericUpDownLiftHeight.Value;
    #endregion

    #region public void SetOffsetX(float value)
    public void SetOffsetX(float value) => ControlHelper.SetNumericValueFromFloat(NumericUpDownLiftHeight, value);
    #endregion

    #region SliderValueChanged
    /// <summary>
    /// Handlers attach straight to the track bar's ValueChanged, so the sender they receive is the
    /// TrackBar, not this form.
    /// </summary>
    public event EventHandler SliderValueChanged
    {
        add => TrackBarAA.ValueChanged += value;
        remove => TrackBarAA.ValueChanged -= value;
    }
    #endregion

    /// <summary>
    /// Both interface members go through SliderValueChanged, so the state-changed notification
    /// comes from the track bar.
    /// </summary>
    void ISupportSettings.AddStateChanged(EventHandler handler) => SliderValueChanged += handler;

    void ISupportSettings.RemoveStateChanged(EventHandler handler) => SliderValueChanged -= handler;

    #region public SupportSettingsForm()
    public SupportSettingsForm()
        : base(true, true, false)
    {
        InitializeComponent();
        ControlHelper.LocalizeForm(this, null);
        ControlHelper.ConfigureDialogForm(this);
        // Loads the enum's values into the combo box, which GetSupportType and SetSupportType
        // depend on.
        ComboBinder.BindEnumItems<MiteZa.objects.FSupportGeometryType>(ComboBoxPrinter);
    }
    #endregion

    #region void IFormHost.Show()
    void IFormHost.Show() => Show();
    #endregion

    #region void IFormHost.Close()
    void IFormHost.Close() => Close();
    #endregion

    #region object IFormHost.Invoke(Delegate method)
    object IFormHost.Invoke(Delegate method) => Invoke(method);
    #endregion

    #region bool IFormHost.IsHandleCreated()
    bool IFormHost.IsHandleCreated() => IsHandleCreated;
    #endregion

    #region bool IFormHost.IsDisposed()
    bool IFormHost.IsDisposed() => IsDisposed;
    #endregion
}
