using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MiteZa.code;
using SkiaSharp;

/// <summary>
/// A settings page of the options dialog (IModelExporter for ExposureJob): one group box a group of
/// settings, one control a setting, chosen by the setting's attribute. Each setting's
/// DefaultValueFactory reads its control, and the settings take the values only when the dialog
/// saves (ExposureJob.IsSelected), so Cancel keeps none. CreateGroupBox also serves the export
/// options dialog.
/// </summary>
public sealed class OptionsPanel : UserControl, IModelExporter, ILifecycle
{
    private readonly ToolTip toolTip = new ToolTip();
    private readonly FlowLayoutPanel groups = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

    public OptionsPanel()
    {
        Controls.Add(groups);
    }

    public void InitializeLayout()
    {
    }

    public void ExportModel(List<ListItemBase> items, List<ModelMesh> groupsShown, FSettings settings)
    {
        groups.Controls.Clear();
        foreach (ModelMesh group in groupsShown)
        {
            List<ListItemBase> groupItems = items.Where(item => item.Group == group).OrderBy(item => item.Order).ToList();
            if (groupItems.Count > 0)
            {
                groups.Controls.Add(CreateGroupBox(groupItems, group, toolTip, settings));
            }
        }
    }

    public static GroupBox CreateGroupBox(List<ListItemBase> items, ModelMesh group, ToolTip toolTips, FSettings settings)
    {
        TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
        table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 260));
        table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
        foreach (ListItemBase item in items)
        {
            Control editor = CreateEditor(item, settings);
            Label label = new Label { Text = FileTypeMapper.Localize(item.Key), AutoSize = true, Anchor = AnchorStyles.Left, Padding = new Padding(item.Indented ? 16 : 0, 0, 0, 0) };
            if (!string.IsNullOrEmpty(item.Label))
            {
                toolTips.SetToolTip(label, FileTypeMapper.Localize(item.Label));
            }
            editor.Enabled = !item.IsReadOnly;
            table.Controls.Add(label);
            table.Controls.Add(editor);
        }
        GroupBox box = new GroupBox { Text = FileTypeMapper.Localize(group.ToString()), AutoSize = true, Width = 620 };
        box.Controls.Add(table);
        return box;
    }

    private static Control CreateEditor(ListItemBase item, FSettings settings)
    {
        object value = item.ReadValue(settings);
        switch (item)
        {
            case BoolSettingAttribute _:
                CheckBox check = new CheckBox { Checked = (bool)value, AutoSize = true };
                item.DefaultValueFactory = () => check.Checked;
                return check;
            case ToggleChoiceAttribute toggle:
                RadioButton primary = new RadioButton { Text = FileTypeMapper.Localize(toggle.PrimaryText), Checked = (bool)value, AutoSize = true };
                RadioButton secondary = new RadioButton { Text = FileTypeMapper.Localize(toggle.SecondaryText), Checked = !(bool)value, AutoSize = true };
                item.DefaultValueFactory = () => primary.Checked;
                FlowLayoutPanel choice = new FlowLayoutPanel { AutoSize = true };
                choice.Controls.AddRange(new Control[] { primary, secondary });
                return choice;
            case EnumSettingAttribute _:
                ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 240 };
                combo.Items.AddRange(Enum.GetValues(item.ValueType).Cast<object>().ToArray());
                combo.SelectedItem = value;
                item.DefaultValueFactory = () => combo.SelectedItem;
                return combo;
            case MeshDimensions dimensions:
                NumericUpDown number = new NumericUpDown { DecimalPlaces = dimensions.Count, Minimum = dimensions.Width, Maximum = dimensions.Height, Increment = dimensions.Depth, Width = 100 };
                number.Value = Math.Min(number.Maximum, Math.Max(number.Minimum, Convert.ToDecimal(value)));
                item.DefaultValueFactory = () => Convert.ChangeType(number.Value, item.ValueType);
                return number;
            case RangeSettingAttribute range:
                TrackBar track = new TrackBar { Minimum = range.Priority, Maximum = range.Depth, SmallChange = range.Offset, Width = 200 };
                track.Value = Math.Min(track.Maximum, Math.Max(track.Minimum, Convert.ToInt32(value)));
                item.DefaultValueFactory = () => track.Value;
                return track;
            case LabeledItem _:
                Button color = new Button { Width = 60, BackColor = ((SKColor)value).ToDrawingColor() };
                item.DefaultValueFactory = () => value;
                color.Click += (sender, e) =>
                {
                    using (ColorDialog dialog = new ColorDialog { Color = color.BackColor })
                    {
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            color.BackColor = dialog.Color;
                            value = dialog.Color.ToSkColor();
                        }
                    }
                };
                return color;
            default:
                TextBox text = new TextBox { Text = Convert.ToString(value), Width = 240 };
                item.DefaultValueFactory = () => text.Text;
                return text;
        }
    }
}
