using System;
using System.Windows.Forms;

/// <summary>
/// The shrink wrap panel: the resolution (index) on a slider with its value beside it, the wall
/// scale, a text line with a warning mark, a progress bar, and the start (apply) and reset buttons.
/// The title is the start button's text, so a running job can show Stop there.
/// </summary>
public sealed class ShrinkWrapPanel : BaseForm, IPrintSettingsView
{
    private readonly Label description = new Label { Dock = DockStyle.Top, AutoSize = true };
    private readonly TrackBar index = new TrackBar { Dock = DockStyle.Top, Minimum = 0, Maximum = 300, TickFrequency = 25 };
    private readonly Label indexText = new Label { Dock = DockStyle.Top, AutoSize = true };
    private readonly NumericUpDown scale = new NumericUpDown { Dock = DockStyle.Top, DecimalPlaces = 2, Increment = 0.1m, Maximum = 100m };
    private readonly Label text = new Label { Dock = DockStyle.Top, AutoSize = true };
    private readonly Label warning = new Label { Dock = DockStyle.Top, AutoSize = true, Text = "!", Visible = false };
    private readonly ProgressBar progress = new ProgressBar { Dock = DockStyle.Top, Visible = false };
    private readonly Button apply = new Button { Dock = DockStyle.Top };
    private readonly Button reset = new Button { Dock = DockStyle.Top, Text = "Reset" };

    public ShrinkWrapPanel()
    {
        Controls.AddRange(new Control[] { reset, apply, progress, warning, text, scale, indexText, index, description });
    }

    public void SetControlsEnabled(bool enabled)
    {
        index.Enabled = enabled;
        scale.Enabled = enabled;
        apply.Enabled = enabled;
    }

    public void SetErrorVisible(bool visible) => warning.Visible = visible;

    public void SetErrorText(string text) => this.text.Text = text;

    public int GetIndex() => index.Value;

    public void SetIndex(int index) => this.index.Value = index;

    public void SetScaleText(string text) => indexText.Text = text;

    public float GetScale() => (float)scale.Value;

    public void SetScale(float value) => scale.Value = (decimal)value;

    public void AddIndexChangedHandler(EventHandler handler) => index.ValueChanged += handler;

    public void AddScaleChangedHandler(EventHandler handler) => scale.ValueChanged += handler;

    public void AddApplyClickHandler(EventHandler handler) => apply.Click += handler;

    public void AddResetClickHandler(EventHandler handler) => reset.Click += handler;

    public void SetAutoRotate(bool p0) => progress.Visible = p0;

    public void SetLayerCount(int p0) => progress.Value = p0;

    public void SetEnabled(bool p0) => apply.Enabled = p0;

    public string GetTitle() => apply.Text;

    public void SetTitle(string p0) => apply.Text = p0;

    public void SetDescription(string p0) => description.Text = p0;

    public void SetSupportsDrag(bool p0) => description.Visible = p0;
}
