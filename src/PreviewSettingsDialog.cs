/*
 * A settings dialog for rendering, with blur radius, samples, gamma, noise, contrast, brightness
 * and flip, plus a preview image. Each getter reads its up-down control or the checkbox directly;
 * each numeric setter goes through ControlHelper. ValuesChanged attaches one handler to every
 * control's change event, so any edited setting raises it. The IFormHost members forward to the
 * Form base.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class PreviewSettingsDialog : FormBase, IRenderSettings, IInteractive, IFormHost
{
    public PreviewSettingsDialog() : base(true, true, false)
    {
        this.InitializeComponent();
        // Runs after InitializeComponent because the controls must exist before they can be
        // localized and configured.
        ControlHelper.LocalizeForm(this, null);
        ControlHelper.ConfigureDialogForm(this);
    }

    public int GetBlurRadius()
    {
        // The decimal-to-int cast truncates toward zero, so a value of 2.7 would read as 2.
        return (int)this.blurRadiusUpDown.Value;
    }

    public void SetBlurRadius(int value)
    {
        ControlHelper.SetNumericValue(this.blurRadiusUpDown, (decimal)value);
    }

    public int GetSamples()
    {
        return (int)this.samplesUpDown.Value;
    }

    public void SetSamples(int value)
    {
        ControlHelper.SetNumericValue(this.samplesUpDown, (decimal)value);
    }

    public float GetGamma()
    {
        return (float)this.gammaUpDown.Value;
    }

    public void SetGamma(float value)
    {
        ControlHelper.SetNumericValueFromDouble(this.gammaUpDown, value);
    }

    public float GetNoise()
    {
        return (float)this.noiseUpDown.Value;
    }

    public void SetNoise(float value)
    {
        ControlHelper.SetNumericValueFromDouble(this.noiseUpDown, value);
    }

    public bool IsFlipped()
    {
        return this.flipCheckBox.Checked;
    }

    public void SetFlipped(bool value)
    {
        this.flipCheckBox.Checked = value;
    }

    public float GetContrast()
    {
        return (float)this.contrastUpDown.Value;
    }

    public void SetContrast(float value)
    {
        ControlHelper.SetNumericValueFromDouble(this.contrastUpDown, value);
    }

    public SkiaSharp.SKBitmap Preview
    {
        set
        {
            // Disposes the image already shown before replacing it, so each earlier preview's
            // bitmap is released. The picture box then holds the newly converted bitmap.
            if (this.previewPictureBox.Image != null)
            {
                this.previewPictureBox.Image.Dispose();
                this.previewPictureBox.Image = null;
            }
            previewPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            previewPictureBox.Image = (Image)ControlHelper.ToBitmap2(value);
        }
    }

    /// <summary>
    /// A mask is shown in the same picture box, replacing any preview on display.
    /// </summary>
    public void SetMask(SkiaSharp.SKBitmap value) => Preview = value;

    public void AddUpdated(EventHandler handler) => ValuesChanged += handler;

    public void RemoveUpdated(EventHandler handler) => ValuesChanged -= handler;

    public float GetBrightness()
    {
        return (float)this.brightnessUpDown.Value;
    }

    public void SetBrightness(float value)
    {
        ControlHelper.SetNumericValueFromDouble(this.brightnessUpDown, value);
    }

    /// <summary>
    /// This event has no backing field. Each handler is attached to all seven controls, so removal
    /// must detach from the same seven. Adding one handler twice makes it fire twice per change.
    /// </summary>
    public event EventHandler ValuesChanged
    {
        add
        {
            this.blurRadiusUpDown.ValueChanged += value;
            this.samplesUpDown.ValueChanged += value;
            brightnessUpDown.ValueChanged += value;
            gammaUpDown.ValueChanged += value;
            noiseUpDown.ValueChanged += value;
            contrastUpDown.ValueChanged += value;
            flipCheckBox.CheckedChanged += value;
        }

        remove
        {
            this.blurRadiusUpDown.ValueChanged -= value;
            this.samplesUpDown.ValueChanged -= value;
            brightnessUpDown.ValueChanged -= value;
            gammaUpDown.ValueChanged -= value;
            noiseUpDown.ValueChanged -= value;
            contrastUpDown.ValueChanged -= value;
            flipCheckBox.CheckedChanged -= value;
        }
    }

    void IFormHost.Show()
    {
        base.Show();
    }

    void IFormHost.Close()
    {
        base.Close();
    }

    /// <summary>
    /// Control.Invoke runs the delegate on the thread that owns this form's handle and returns its
    /// result.
    /// </summary>
    object IFormHost.Invoke(Delegate method)
    {
        return base.Invoke(method);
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
