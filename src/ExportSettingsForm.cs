using System;
using System.Windows.Forms;
using MiteZa.fsettings;
using SkiaSharp;

/// <summary>
/// The export settings dialog: file type, target path and file name pattern, the options to write
/// headers, compress, add a thumbnail, overwrite, preview and open the result, a colour, quality
/// and resolution. Export raises ExportStarted; closing with OK raises ExportFinished.
/// </summary>
public sealed class ExportSettingsForm : FormBase, IExportSettings
{
    private readonly ComboBox format = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(MachineExportFileType)) };
    private readonly TextBox path = new TextBox { Dock = DockStyle.Top };
    private readonly TextBox pattern = new TextBox { Dock = DockStyle.Top };
    private readonly CheckBox headers = new CheckBox { Dock = DockStyle.Top, Text = "Headers" };
    private readonly CheckBox compressed = new CheckBox { Dock = DockStyle.Top, Text = "Compressed" };
    private readonly CheckBox thumbnail = new CheckBox { Dock = DockStyle.Top, Text = "Thumbnail" };
    private readonly CheckBox overwrite = new CheckBox { Dock = DockStyle.Top, Text = "Overwrite" };
    private readonly CheckBox preview = new CheckBox { Dock = DockStyle.Top, Text = "Preview" };
    private readonly CheckBox autoOpen = new CheckBox { Dock = DockStyle.Top, Text = "Open" };
    private readonly Button color = new Button { Dock = DockStyle.Top, Text = "Colour" };
    private readonly NumericUpDown quality = new NumericUpDown { Dock = DockStyle.Top, Maximum = 100000 };
    private readonly NumericUpDown resolution = new NumericUpDown { Dock = DockStyle.Top, Maximum = 100000 };
    private readonly Button export = new Button { Dock = DockStyle.Top, Text = "Export" };
    private SKColor chosenColor = SKColors.White;
    private EventHandler colorChanged;
    private EventHandler exportFinished;

    public ExportSettingsForm() : base(true, true)
    {
        ChoiceFormLayout.Apply(this, export, resolution, quality, color, autoOpen, preview, overwrite, thumbnail, compressed, headers, pattern, path, format);
        color.Click += (s, e) =>
        {
            using (ColorPickerDialog picker = new ColorPickerDialog())
            {
                SKColor picked = picker.PickColor();
                if (picked != SKColor.Empty)
                {
                    SetColor(picked);
                    colorChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        };
        AddAcceptHandler((s, e) => exportFinished?.Invoke(this, e));
    }

    public MachineExportFileType GetExportFormat() => (MachineExportFileType)format.SelectedItem;

    public void SetExportFormat(MachineExportFileType value) => format.SelectedItem = value;

    public void AddExportStarted(EventHandler handler) => export.Click += handler;

    public void RemoveExportStarted(EventHandler handler) => export.Click -= handler;

    public string GetPath() => path.Text;

    public void SetPath(string value) => path.Text = value;

    public void SetIncludeHeaders(bool value) => headers.Checked = value;

    public void SetCompressed(bool value) => compressed.Checked = value;

    public void SetIncludeThumbnail(bool value) => thumbnail.Checked = value;

    public void SetOverwrite(bool value) => overwrite.Checked = value;

    public void AddExportFinished(EventHandler handler) => exportFinished += handler;

    public void RemoveExportFinished(EventHandler handler) => exportFinished -= handler;

    public bool IsPreviewing() => preview.Checked;

    public void SetPreviewing(bool value) => preview.Checked = value;

    public bool IsAutoOpen() => autoOpen.Checked;

    public void SetAutoOpen(bool value) => autoOpen.Checked = value;

    public SKColor GetColor() => chosenColor;

    public void SetColor(SKColor value)
    {
        chosenColor = value;
        color.BackColor = System.Drawing.Color.FromArgb(value.Alpha, value.Red, value.Green, value.Blue);
    }

    public void AddColorChanged(EventHandler handler) => colorChanged += handler;

    public void RemoveColorChanged(EventHandler handler) => colorChanged -= handler;

    public int GetQuality() => (int)quality.Value;

    public void SetQuality(int value) => quality.Value = value;

    public int GetResolution() => (int)resolution.Value;

    public void SetResolution(int value) => resolution.Value = value;

    public string GetFileNamePattern() => pattern.Text;

    public void SetFileNamePattern(string value) => pattern.Text = value;
}
