using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MiteZa.slicer.gcode;

/// <summary>
/// The G-code settings dialog of a machine (IGcodeSettingsView for GCodeSettingsPresenter). The
/// presenter pairs the view's fields crosswise with the machine's: Start holds the file name, End
/// the start template, LayerChange the layer template, Pause the end template and Resume the list
/// of variables; the controls are named after what they hold.
/// </summary>
public sealed class GcodeSettingsView : FormBase, IGcodeSettingsView, IInteractive, IFormHost
{
    private readonly TextBox fileNameTextBox = new TextBox { Dock = DockStyle.Fill };
    private readonly TextBox startTextBox = Template();
    private readonly TextBox layerTextBox = Template();
    private readonly TextBox endTextBox = Template();
    private readonly TextBox variablesTextBox = Template();
    private readonly TextBox lineFormatTextBox = new TextBox { Dock = DockStyle.Fill };
    private readonly ComboBox lineEndingComboBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
    private readonly Button helpButton = new Button { Text = "Help", AutoSize = true };
    private readonly Button validateButton = new Button { Text = "Validate", AutoSize = true };
    private readonly Button testExportButton = new Button { Text = "Test export", AutoSize = true };
    private readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
    private readonly Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
    private readonly ContextMenuStrip startVariables = new ContextMenuStrip();
    private readonly ContextMenuStrip layerVariables = new ContextMenuStrip();
    private readonly ContextMenuStrip endVariables = new ContextMenuStrip();

    public GcodeSettingsView()
        : base(false, true)
    {
        variablesTextBox.ReadOnly = true;
        lineEndingComboBox.Items.AddRange(Enum.GetValues(typeof(GCodeEndOfLineChar)).Cast<object>().ToArray());
        startTextBox.ContextMenuStrip = startVariables;
        layerTextBox.ContextMenuStrip = layerVariables;
        endTextBox.ContextMenuStrip = endVariables;
        TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
        table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
        table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
        AddRow(table, "File name", fileNameTextBox, SizeType.AutoSize);
        AddRow(table, "Start", startTextBox, SizeType.Percent);
        AddRow(table, "Layer", layerTextBox, SizeType.Percent);
        AddRow(table, "End", endTextBox, SizeType.Percent);
        AddRow(table, "Line format", lineFormatTextBox, SizeType.AutoSize);
        AddRow(table, "Line ending", lineEndingComboBox, SizeType.AutoSize);
        AddRow(table, "Variables", variablesTextBox, SizeType.Percent);
        FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
        buttons.Controls.AddRange(new Control[] { cancelButton, okButton, testExportButton, validateButton, helpButton });
        Controls.Add(table);
        Controls.Add(buttons);
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(720, 640);
        ControlHelper.LocalizeForm(this, null);
    }

    private static TextBox Template() => new TextBox { Dock = DockStyle.Fill, Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Both, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9f) };

    private static void AddRow(TableLayoutPanel table, string label, Control control, SizeType height)
    {
        table.RowStyles.Add(new RowStyle(height, 25));
        table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
        table.Controls.Add(control);
    }

    /// <summary>
    /// A click on a variable inserts it at the caret of the template the menu belongs to.
    /// </summary>
    private static void SetVariables(ContextMenuStrip menu, TextBox target, List<string> variables)
    {
        menu.Items.Clear();
        foreach (string variable in variables)
        {
            menu.Items.Add(variable, null, (sender, e) => target.SelectedText = variable);
        }
    }

    public string GetStartGcode() => fileNameTextBox.Text;

    public void SetStartGcode(string value) => fileNameTextBox.Text = value;

    public GCodeEndOfLineChar GetEndOfLineChar() => (GCodeEndOfLineChar)lineEndingComboBox.SelectedItem;

    public void SetEndOfLineChar(GCodeEndOfLineChar value) => lineEndingComboBox.SelectedItem = value;

    public string GetEndGcode() => startTextBox.Text;

    public void SetEndGcode(string value) => startTextBox.Text = value;

    public string GetLayerChangeGcode() => layerTextBox.Text;

    public void SetLayerChangeGcode(string value) => layerTextBox.Text = value;

    public string GetPauseGcode() => endTextBox.Text;

    public void SetPauseGcode(string value) => endTextBox.Text = value;

    public void SetStartGcodeLines(List<string> value) => SetVariables(startVariables, startTextBox, value);

    public void SetEndGcodeLines(List<string> value) => SetVariables(layerVariables, layerTextBox, value);

    public void SetPauseGcodeLines(List<string> value) => SetVariables(endVariables, endTextBox, value);

    public string GetFlavor() => lineFormatTextBox.Text;

    public void SetFlavor(string value) => lineFormatTextBox.Text = value;

    /// <summary>
    /// Validation and the test export apply to SLA G-code only.
    /// </summary>
    public void SetIsValidated(bool value)
    {
        validateButton.Enabled = value;
        testExportButton.Enabled = value;
    }

    public string GetResumeGcode() => variablesTextBox.Text;

    public void SetResumeGcode(string value) => variablesTextBox.Text = value;

    public void AddStartGcodeHandler(EventHandler value) => helpButton.Click += value;

    public void RemoveStartGcodeHandler(EventHandler value) => helpButton.Click -= value;

    public void AddEndGcodeHandler(EventHandler value) => validateButton.Click += value;

    public void RemoveEndGcodeHandler(EventHandler value) => validateButton.Click -= value;

    public void AddPauseGcodeHandler(EventHandler value) => testExportButton.Click += value;

    public void RemovePauseGcodeHandler(EventHandler value) => testExportButton.Click -= value;
}
