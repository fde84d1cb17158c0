using System;
using System.Drawing;
using System.Windows.Forms;
using MiteZa.fsettings;

/// <summary>
/// One numeric setting of the attached-object editor: a caption, a track bar and a number box that
/// follow each other, with the range, step and decimals of the field's FRange.
/// </summary>
public sealed class RangeSlider : UserControl
{
    private readonly Label caption = new Label { AutoSize = false, Width = 140, TextAlign = ContentAlignment.MiddleLeft };
    private readonly TrackBar track = new TrackBar { TickStyle = TickStyle.None, AutoSize = false, Height = 24, Width = 120 };
    private readonly NumericUpDown number = new NumericUpDown { Width = 70 };
    private bool syncing;

    public RangeSlider()
    {
        Size = new Size(340, 26);
        BackColor = Color.Transparent;
        caption.Location = new Point(0, 2);
        track.Location = new Point(145, 0);
        number.Location = new Point(270, 2);
        Controls.AddRange(new Control[] { caption, track, number });
        track.ValueChanged += (sender, e) => Sync(() => number.Value = Math.Min(number.Maximum, Math.Max(number.Minimum, number.Minimum + track.Value * number.Increment)));
        number.ValueChanged += (sender, e) => Sync(() => track.Value = (int)Math.Round((number.Value - number.Minimum) / number.Increment));
    }

    private void Sync(Action action)
    {
        if (syncing)
        {
            return;
        }
        syncing = true;
        action();
        syncing = false;
    }

    public decimal Value
    {
        get => number.Value;
        set => number.Value = Math.Min(number.Maximum, Math.Max(number.Minimum, value));
    }

    public decimal Increment => number.Increment;

    public decimal Precision => number.DecimalPlaces;

    public Control Label() => caption;

    /// <summary>
    /// Takes range, step, decimals and caption from the field's FRange; in an editable view a field
    /// marked not editable is shown disabled.
    /// </summary>
    public void CreateBasicSettings(FRange range, bool editable)
    {
        caption.Text = range.Name ?? Name;
        number.DecimalPlaces = range.Decimals > 0 ? range.Decimals : 2;
        number.Minimum = (decimal)range.Min;
        number.Maximum = (decimal)Math.Max(range.Max, range.Min);
        number.Increment = range.Delta > 0 ? (decimal)range.Delta : 0.1m;
        track.Minimum = 0;
        track.Maximum = (int)Math.Round((number.Maximum - number.Minimum) / number.Increment);
        Enabled = !editable || range.Editable;
    }

    /// <summary>
    /// Subscribes to changes of the value, from either the track bar or the number box.
    /// </summary>
    public void Value_Changed(EventHandler handler) => number.ValueChanged += handler;
}
