using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MiteZa.fsettings;
using MiteZa.fui.Configuration.Dialogs.SupportProfile;
using MiteZa.objects;
using SkiaSharp;

/// <summary>
/// The support profile dialog (ISupportProfileView for SupportProfilePresenter): one input a
/// profile value, named as the profile's property so that BindingHelper copies the values in and
/// out, a picture, and the list of manual support settings with an edit button.
/// </summary>
public sealed class SupportProfileView : FormBase, ISupportProfileView, IInteractive, IFormHost
{
    private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
    private readonly TextBox nameInput = new TextBox { Dock = DockStyle.Fill };
    private readonly PictureBox picture = new PictureBox { Size = new Size(100, 100), SizeMode = PictureBoxSizeMode.Zoom, Cursor = Cursors.Hand };
    private readonly ListBox manualSupportList = new ListBox { Dock = DockStyle.Fill, Height = 120, SelectionMode = SelectionMode.One };
    private readonly Button quickSetupButton = new Button { Text = "Quick setup", AutoSize = true };
    private readonly Button editManualSupportButton = new Button { Text = "Edit", AutoSize = true };
    private readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
    private readonly Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
    private List<FAttachedObjectSettings> manualSupports = new List<FAttachedObjectSettings>();
    private readonly NumericUpDown densityInput;
    private readonly NumericUpDown tipDiameterInput;
    private readonly NumericUpDown tipBeamDiameterInput;
    private readonly NumericUpDown tipContactDepthInput;
    private readonly NumericUpDown criticalAngleInput;
    private readonly ComboBox pointPlacementInput;
    private readonly ComboBox supportStructureTypeInput;
    private readonly NumericUpDown diameterInput;
    private readonly NumericUpDown diameterWideningFactorInput;
    private readonly CheckBox internalSupportsInput;
    private readonly CheckBox placeAboveBaseInput;
    private readonly NumericUpDown placeAboveBaseAmountInput;
    private readonly NumericUpDown footHeightInput;
    private readonly CheckBox footAddBaseplateInput;
    private readonly CheckBox creaseOffsetInput;
    private readonly NumericUpDown creaseOffsetAmountInput;
    private readonly NumericUpDown topBeamLengthInput;
    private readonly ComboBox pointSamplingInput;
    private readonly CheckBox structureSegmentsInput;
    private readonly NumericUpDown structureSegmentsXInput;
    private readonly NumericUpDown structureSegmentsYInput;
    private readonly NumericUpDown internalSupportsLowerBorderInput;
    private readonly CheckBox internalSupportsLowerBorderPropsInput;
    private readonly NumericUpDown internalSupportFeetCountInput;
    private readonly CheckBox footAbsoluteFootSizesInput;
    private readonly NumericUpDown footDiameterTopInput;
    private readonly NumericUpDown footDiameterBottomInput;
    private readonly CheckBox ignoreSmallCreasesInput;
    private readonly NumericUpDown ignoreSmallCreasesAmountInput;
    private readonly CheckBox ignoreSmallSurfacesInput;
    private readonly NumericUpDown ignoreSmallSurfacesAmountInput;

    public SupportProfileView()
    {
        table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220));
        table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
        Row("Name", nameInput);
        Row("Picture", picture);
        densityInput = Number("Density", 3);
        tipDiameterInput = Number("Tip Diameter", 3);
        tipBeamDiameterInput = Number("Tip Beam Diameter", 3);
        tipContactDepthInput = Number("Tip Contact Depth", 3);
        criticalAngleInput = Number("Critical Angle", 3);
        pointPlacementInput = Choice<PointPlacement>("Point Placement");
        supportStructureTypeInput = Choice<SupportStructureType>("Support Structure Type");
        diameterInput = Number("Diameter", 3);
        diameterWideningFactorInput = Number("Diameter Widening Factor", 3);
        internalSupportsInput = Check("Internal Supports");
        placeAboveBaseInput = Check("Place Above Base");
        placeAboveBaseAmountInput = Number("Place Above Base Amount", 3);
        footHeightInput = Number("Foot Height", 3);
        footAddBaseplateInput = Check("Foot Add Baseplate");
        creaseOffsetInput = Check("Crease Offset");
        creaseOffsetAmountInput = Number("Crease Offset Amount", 3);
        topBeamLengthInput = Number("Top Beam Length", 3);
        pointSamplingInput = Choice<PointSampling>("Point Sampling");
        structureSegmentsInput = Check("Structure Segments");
        structureSegmentsXInput = Number("Structure Segments X", 0);
        structureSegmentsYInput = Number("Structure Segments Y", 0);
        internalSupportsLowerBorderInput = Number("Internal Supports Lower Border", 3);
        internalSupportsLowerBorderPropsInput = Check("Internal Supports Lower Border Props");
        internalSupportFeetCountInput = Number("Internal Support Feet Count", 0);
        footAbsoluteFootSizesInput = Check("Foot Absolute Foot Sizes");
        footDiameterTopInput = Number("Foot Diameter Top", 3);
        footDiameterBottomInput = Number("Foot Diameter Bottom", 3);
        ignoreSmallCreasesInput = Check("Ignore Small Creases");
        ignoreSmallCreasesAmountInput = Number("Ignore Small Creases Amount", 3);
        ignoreSmallSurfacesInput = Check("Ignore Small Surfaces");
        ignoreSmallSurfacesAmountInput = Number("Ignore Small Surfaces Amount", 3);
        Row("Manual supports", manualSupportList);
        Row(string.Empty, editManualSupportButton);
        FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
        buttons.Controls.AddRange(new Control[] { cancelButton, okButton, quickSetupButton });
        Controls.Add(table);
        Controls.Add(buttons);
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(560, 720);
        ControlHelper.LocalizeForm(this, null);
    }

    private void Row(string label, Control control)
    {
        table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
        table.Controls.Add(control);
    }

    private NumericUpDown Number(string label, int decimals)
    {
        NumericUpDown input = new NumericUpDown { Minimum = -100000, Maximum = 100000, DecimalPlaces = decimals, Increment = decimals == 0 ? 1m : 0.1m, Width = 120 };
        Row(label, input);
        return input;
    }

    private CheckBox Check(string label)
    {
        CheckBox input = new CheckBox { AutoSize = true };
        Row(label, input);
        return input;
    }

    private ComboBox Choice<T>(string label)
    {
        ComboBox input = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        input.Items.AddRange(Enum.GetValues(typeof(T)).Cast<object>().ToArray());
        Row(label, input);
        return input;
    }

    public event EventHandler ButtonQuickSetupClick { add => quickSetupButton.Click += value; remove => quickSetupButton.Click -= value; }

    public string SName { get => nameInput.Text; set => nameInput.Text = value; }

    public SKBitmap Image { set => picture.Image = value == null ? null : value.ToBitmap2(); }

    public event EventHandler ImageMouseEnter { add => picture.MouseEnter += value; remove => picture.MouseEnter -= value; }

    public event EventHandler ImageMouseLeave { add => picture.MouseLeave += value; remove => picture.MouseLeave -= value; }

    public event EventHandler ImageClick { add => picture.Click += value; remove => picture.Click -= value; }

    public float Density { get => (float)densityInput.Value; set => densityInput.Value = (decimal)value; }
    public float TipDiameter { get => (float)tipDiameterInput.Value; set => tipDiameterInput.Value = (decimal)value; }
    public float TipBeamDiameter { get => (float)tipBeamDiameterInput.Value; set => tipBeamDiameterInput.Value = (decimal)value; }
    public float TipContactDepth { get => (float)tipContactDepthInput.Value; set => tipContactDepthInput.Value = (decimal)value; }
    public float CriticalAngle { get => (float)criticalAngleInput.Value; set => criticalAngleInput.Value = (decimal)value; }
    public PointPlacement PointPlacement { get => (PointPlacement)pointPlacementInput.SelectedItem; set => pointPlacementInput.SelectedItem = value; }
    public SupportStructureType SupportStructureType { get => (SupportStructureType)supportStructureTypeInput.SelectedItem; set => supportStructureTypeInput.SelectedItem = value; }
    public float Diameter { get => (float)diameterInput.Value; set => diameterInput.Value = (decimal)value; }
    public float DiameterWideningFactor { get => (float)diameterWideningFactorInput.Value; set => diameterWideningFactorInput.Value = (decimal)value; }
    public bool InternalSupports { get => internalSupportsInput.Checked; set => internalSupportsInput.Checked = value; }
    public bool PlaceAboveBase { get => placeAboveBaseInput.Checked; set => placeAboveBaseInput.Checked = value; }
    public float PlaceAboveBaseAmount { get => (float)placeAboveBaseAmountInput.Value; set => placeAboveBaseAmountInput.Value = (decimal)value; }
    public float FootHeight { get => (float)footHeightInput.Value; set => footHeightInput.Value = (decimal)value; }
    public bool FootAddBaseplate { get => footAddBaseplateInput.Checked; set => footAddBaseplateInput.Checked = value; }
    public bool CreaseOffset { get => creaseOffsetInput.Checked; set => creaseOffsetInput.Checked = value; }
    public float CreaseOffsetAmount { get => (float)creaseOffsetAmountInput.Value; set => creaseOffsetAmountInput.Value = (decimal)value; }
    public float TopBeamLength { get => (float)topBeamLengthInput.Value; set => topBeamLengthInput.Value = (decimal)value; }
    public PointSampling PointSampling { get => (PointSampling)pointSamplingInput.SelectedItem; set => pointSamplingInput.SelectedItem = value; }
    public bool StructureSegments { get => structureSegmentsInput.Checked; set => structureSegmentsInput.Checked = value; }
    public int StructureSegmentsX { get => (int)structureSegmentsXInput.Value; set => structureSegmentsXInput.Value = value; }
    public int StructureSegmentsY { get => (int)structureSegmentsYInput.Value; set => structureSegmentsYInput.Value = value; }
    public float InternalSupportsLowerBorder { get => (float)internalSupportsLowerBorderInput.Value; set => internalSupportsLowerBorderInput.Value = (decimal)value; }
    public bool InternalSupportsLowerBorderProps { get => internalSupportsLowerBorderPropsInput.Checked; set => internalSupportsLowerBorderPropsInput.Checked = value; }
    public int InternalSupportFeetCount { get => (int)internalSupportFeetCountInput.Value; set => internalSupportFeetCountInput.Value = value; }
    public bool FootAbsoluteFootSizes { get => footAbsoluteFootSizesInput.Checked; set => footAbsoluteFootSizesInput.Checked = value; }
    public float FootDiameterTop { get => (float)footDiameterTopInput.Value; set => footDiameterTopInput.Value = (decimal)value; }
    public float FootDiameterBottom { get => (float)footDiameterBottomInput.Value; set => footDiameterBottomInput.Value = (decimal)value; }
    public bool IgnoreSmallCreases { get => ignoreSmallCreasesInput.Checked; set => ignoreSmallCreasesInput.Checked = value; }
    public float IgnoreSmallCreasesAmount { get => (float)ignoreSmallCreasesAmountInput.Value; set => ignoreSmallCreasesAmountInput.Value = (decimal)value; }
    public bool IgnoreSmallSurfaces { get => ignoreSmallSurfacesInput.Checked; set => ignoreSmallSurfacesInput.Checked = value; }
    public float IgnoreSmallSurfacesAmount { get => (float)ignoreSmallSurfacesAmountInput.Value; set => ignoreSmallSurfacesAmountInput.Value = (decimal)value; }

    public event EventHandler CreaseOffsetChanged { add => creaseOffsetInput.CheckedChanged += value; remove => creaseOffsetInput.CheckedChanged -= value; }

    public bool CreaseOffsetEnabled { set => creaseOffsetAmountInput.Enabled = value; }

    public event EventHandler SegmentsChanged { add => structureSegmentsInput.CheckedChanged += value; remove => structureSegmentsInput.CheckedChanged -= value; }

    public bool SegmentsEnabled { set => structureSegmentsXInput.Enabled = structureSegmentsYInput.Enabled = value; }

    public event EventHandler AbsoluteFootSizeChanged { add => footAbsoluteFootSizesInput.CheckedChanged += value; remove => footAbsoluteFootSizesInput.CheckedChanged -= value; }

    public bool AbsoluteFootSizeEnabled { set => footDiameterTopInput.Enabled = footDiameterBottomInput.Enabled = value; }

    public event EventHandler PlaceAboveBaseChanged { add => placeAboveBaseInput.CheckedChanged += value; remove => placeAboveBaseInput.CheckedChanged -= value; }

    public bool PlaceAboveBaseEnabled { set => placeAboveBaseAmountInput.Enabled = value; }

    public event EventHandler IgnoreSmallCreasesChanged { add => ignoreSmallCreasesInput.CheckedChanged += value; remove => ignoreSmallCreasesInput.CheckedChanged -= value; }

    public bool SmallCreasesEnabled { set => ignoreSmallCreasesAmountInput.Enabled = value; }

    public event EventHandler IgnoreSmallSurfacesChanged { add => ignoreSmallSurfacesInput.CheckedChanged += value; remove => ignoreSmallSurfacesInput.CheckedChanged -= value; }

    public bool SmallSurfacesEnabled { set => ignoreSmallSurfacesAmountInput.Enabled = value; }

    public event EventHandler ButtonEditManualSupportClick { add => editManualSupportButton.Click += value; remove => editManualSupportButton.Click -= value; }

    public bool ButtonManualSupportEditEnabled { set => editManualSupportButton.Enabled = value; }

    public event EventHandler ManualSupportDoubleClick { add => manualSupportList.DoubleClick += value; remove => manualSupportList.DoubleClick -= value; }

    public event EventHandler SelectedManualSupportChanged { add => manualSupportList.SelectedIndexChanged += value; remove => manualSupportList.SelectedIndexChanged -= value; }

    /// <summary>
    /// Each row shows the settings' description; the selection keeps its row when the list is set again.
    /// </summary>
    public List<FAttachedObjectSettings> ManualSupports
    {
        set
        {
            int selected = manualSupportList.SelectedIndex;
            manualSupports = value;
            manualSupportList.Items.Clear();
            foreach (FAttachedObjectSettings settings in value)
            {
                manualSupportList.Items.Add(settings.GetDescription());
            }
            if (selected < manualSupportList.Items.Count)
            {
                manualSupportList.SelectedIndex = selected;
            }
        }
    }

    public List<FAttachedObjectSettings> SelectedManualSupport => manualSupportList.SelectedIndices.Cast<int>().Select(i => manualSupports[i]).ToList();
}
