/*
 * Lays out the print-profile editing form in code and maps part of the view interface onto its
 * controls. InitializeComponent builds every control through Place, which names, positions,
 * optionally sizes and attaches each one to its parent, so a parent must be created before any
 * control placed in it. The properties read and write the adaptive-layer, XY-compensation and hint
 * controls directly, converting between NumericUpDown decimals and float or int.
 * AdaptiveLayerThicknessChanged and AdaptiveLayerThicknessEnabled let a caller react to the
 * adaptive checkbox and switch its dependent inputs on or off.
 */
using MiteZa.fsettings;
using MiteZa.fui.Configuration.Dialogs.PrintProfile;
using System;
using System.Windows.Forms;

namespace FWinForms.ui
{
    public partial class PrintProfileView : FormBase, IPrintProfileView, IInteractive, IFormHost
    {
        #region Form Designer

        protected override void Dispose(bool disposing)
        {
            // The component container, which owns the tooltip, is released only on an explicit
            // dispose, not from a finalizer.
            if (disposing && this.components != null) this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, each named after its field, in a plain layout: name, colour and
        /// image above the tabs, one group box per setting group (stacked by AlignUIAfterLoad), and
        /// in each box the captions on the left and the inputs on the right.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.SuspendLayout();
            this.label1 = Place(this, new Label { AutoSize = true }, "label1", 8, 12, 0, 0);
            this.textBoxName = Place(this, new TextBox(), "textBoxName", 120, 8, 300, 20);
            this.panelColor = Place(this, new Panel(), "panelColor", 440, 8, 24, 24);
            this.label8 = Place(this, new Label { AutoSize = true }, "label8", 470, 12, 0, 0);
            this.pictureBoxProfileImage = Place(this, new PictureBox { SizeMode = PictureBoxSizeMode.Zoom }, "pictureBoxProfileImage", 700, 8, 150, 64);
            this.tabControl1 = Place(this, new TabControl(), "tabControl1", 8, 80, 844, 510);
            this.buttonSave = Place(this, new Button { Text = "Save", DialogResult = DialogResult.OK }, "buttonSave", 680, 600, 80, 28);
            this.buttonCancel = Place(this, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel }, "buttonCancel", 770, 600, 80, 28);
            this.PartPreProcessing = Place(this.tabControl1, new TabPage { Text = "PartPreProcessing" }, "PartPreProcessing", 0, 0, 0, 0);
            this.groupBoxShrinkage = Place(this.PartPreProcessing, new GroupBox { Text = "Shrinkage", Tag = true }, "groupBoxShrinkage", 8, 8, 400, 308);
            this.numericUpDownShrinkageZ = Place(this.groupBoxShrinkage, new NumericUpDown { DecimalPlaces = 3, Minimum = -100000, Maximum = 100000 }, "numericUpDownShrinkageZ", 250, 20, 130, 20);
            this.numericUpDownShrinkageY = Place(this.groupBoxShrinkage, new NumericUpDown { DecimalPlaces = 3, Minimum = -100000, Maximum = 100000 }, "numericUpDownShrinkageY", 250, 48, 130, 20);
            this.numericUpDownShrinkageX = Place(this.groupBoxShrinkage, new NumericUpDown { DecimalPlaces = 3, Minimum = -100000, Maximum = 100000 }, "numericUpDownShrinkageX", 250, 76, 130, 20);
            this.labelShrinkage2 = Place(this.groupBoxShrinkage, new Label { AutoSize = true }, "labelShrinkage2", 8, 108, 0, 0);
            this.checkBoxShrinkageCorrection = Place(this.groupBoxShrinkage, new CheckBox { AutoSize = true, Text = "ShrinkageCorrection" }, "checkBoxShrinkageCorrection", 8, 132, 0, 0);
            this.pictureBoxXYZShrinkage = Place(this.groupBoxShrinkage, new PictureBox { SizeMode = PictureBoxSizeMode.Zoom }, "pictureBoxXYZShrinkage", 8, 160, 120, 52);
            this.labelZpct = Place(this.groupBoxShrinkage, new Label { AutoSize = true }, "labelZpct", 8, 220, 0, 0);
            this.labelYpct = Place(this.groupBoxShrinkage, new Label { AutoSize = true }, "labelYpct", 8, 248, 0, 0);
            this.labelXpct = Place(this.groupBoxShrinkage, new Label { AutoSize = true }, "labelXpct", 8, 276, 0, 0);
            this.groupBoxXYOffset = Place(this.PartPreProcessing, new GroupBox { Text = "XYOffset", Tag = true }, "groupBoxXYOffset", 420, 8, 400, 280);
            this.labelPixelsHorzComp = Place(this.groupBoxXYOffset, new Label { AutoSize = true }, "labelPixelsHorzComp", 8, 24, 0, 0);
            this.label54 = Place(this.groupBoxXYOffset, new Label { AutoSize = true }, "label54", 8, 52, 0, 0);
            this.numericUpDownXYOffset = Place(this.groupBoxXYOffset, new NumericUpDown { DecimalPlaces = 3, Minimum = -100000, Maximum = 100000 }, "numericUpDownXYOffset", 250, 48, 130, 20);
            this.label7 = Place(this.groupBoxXYOffset, new Label { AutoSize = true }, "label7", 8, 80, 0, 0);
            this.pictureBoxXYOffset = Place(this.groupBoxXYOffset, new PictureBox { SizeMode = PictureBoxSizeMode.Zoom }, "pictureBoxXYOffset", 8, 104, 120, 52);
            this.label9 = Place(this.groupBoxXYOffset, new Label { AutoSize = true }, "label9", 8, 164, 0, 0);
            this.label11 = Place(this.groupBoxXYOffset, new Label { AutoSize = true }, "label11", 8, 192, 0, 0);
            this.numericUpDownXYOffsetBottom = Place(this.groupBoxXYOffset, new NumericUpDown { DecimalPlaces = 3, Minimum = -100000, Maximum = 100000 }, "numericUpDownXYOffsetBottom", 250, 188, 130, 20);
            this.checkBoxXYCompensationSkipSupports = Place(this.groupBoxXYOffset, new CheckBox { AutoSize = true, Text = "XYCompensationSkipSupports" }, "checkBoxXYCompensationSkipSupports", 8, 216, 0, 0);
            this.checkBoxXYCompensationTransitionLayers = Place(this.groupBoxXYOffset, new CheckBox { AutoSize = true, Text = "XYCompensationTransitionLayers" }, "checkBoxXYCompensationTransitionLayers", 8, 244, 0, 0);
            this.groupBoxCurveReduction = Place(this.PartPreProcessing, new GroupBox { Text = "CurveReduction", Tag = true }, "groupBoxCurveReduction", 8, 8, 400, 140);
            this.label5 = Place(this.groupBoxCurveReduction, new Label { AutoSize = true }, "label5", 8, 24, 0, 0);
            this.numericUpDownCurveReduction = Place(this.groupBoxCurveReduction, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownCurveReduction", 250, 20, 130, 20);
            this.label6 = Place(this.groupBoxCurveReduction, new Label { AutoSize = true }, "label6", 8, 52, 0, 0);
            this.pictureBoxCurveReduction = Place(this.groupBoxCurveReduction, new PictureBox { SizeMode = PictureBoxSizeMode.Zoom }, "pictureBoxCurveReduction", 8, 76, 120, 52);
            this.SlicePostProcessing = Place(this.tabControl1, new TabPage { Text = "SlicePostProcessing" }, "SlicePostProcessing", 0, 0, 0, 0);
            this.groupBoxPixelDimming = Place(this.SlicePostProcessing, new GroupBox { Text = "PixelDimming", Tag = true }, "groupBoxPixelDimming", 8, 8, 400, 252);
            this.numericUpDownPixelDimmingWallThickness = Place(this.groupBoxPixelDimming, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownPixelDimmingWallThickness", 250, 20, 130, 20);
            this.label49 = Place(this.groupBoxPixelDimming, new Label { AutoSize = true }, "label49", 8, 52, 0, 0);
            this.label50 = Place(this.groupBoxPixelDimming, new Label { AutoSize = true }, "label50", 8, 80, 0, 0);
            this.numericUpDownPercentageDimming = Place(this.groupBoxPixelDimming, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownPercentageDimming", 250, 76, 130, 20);
            this.label51 = Place(this.groupBoxPixelDimming, new Label { AutoSize = true }, "label51", 8, 108, 0, 0);
            this.label52 = Place(this.groupBoxPixelDimming, new Label { AutoSize = true }, "label52", 8, 136, 0, 0);
            this.label53 = Place(this.groupBoxPixelDimming, new Label { AutoSize = true }, "label53", 8, 164, 0, 0);
            this.numericUpDownPixelDimmingSkipBottomLayers = Place(this.groupBoxPixelDimming, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownPixelDimmingSkipBottomLayers", 250, 160, 130, 20);
            this.pictureBoxPixelDimming = Place(this.groupBoxPixelDimming, new PictureBox { SizeMode = PictureBoxSizeMode.Zoom }, "pictureBoxPixelDimming", 8, 188, 120, 52);
            this.groupBoxZBleed = Place(this.SlicePostProcessing, new GroupBox { Text = "ZBleed", Tag = true }, "groupBoxZBleed", 420, 8, 400, 196);
            this.numericUpDownZBleed = Place(this.groupBoxZBleed, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZBleed", 250, 20, 130, 20);
            this.labelZBleed1 = Place(this.groupBoxZBleed, new Label { AutoSize = true }, "labelZBleed1", 8, 52, 0, 0);
            this.labelZBleed2 = Place(this.groupBoxZBleed, new Label { AutoSize = true }, "labelZBleed2", 8, 80, 0, 0);
            this.pictureBoxZBleed = Place(this.groupBoxZBleed, new PictureBox { SizeMode = PictureBoxSizeMode.Zoom }, "pictureBoxZBleed", 8, 104, 120, 52);
            this.checkBoxZBleedIgnoreVerticesOnBuildPlatform = Place(this.groupBoxZBleed, new CheckBox { AutoSize = true, Text = "ZBleedIgnoreVerticesOnBuildPlatform" }, "checkBoxZBleedIgnoreVerticesOnBuildPlatform", 8, 160, 0, 0);
            this.groupBoxAntiAliasing = Place(this.SlicePostProcessing, new GroupBox { Text = "AntiAliasing", Tag = true }, "groupBoxAntiAliasing", 8, 8, 400, 112);
            this.label10 = Place(this.groupBoxAntiAliasing, new Label { AutoSize = true }, "label10", 8, 24, 0, 0);
            this.comboBoxAntiAliasing = Place(this.groupBoxAntiAliasing, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, "comboBoxAntiAliasing", 250, 20, 130, 20);
            this.pictureBoxAntiAliasing = Place(this.groupBoxAntiAliasing, new PictureBox { SizeMode = PictureBoxSizeMode.Zoom }, "pictureBoxAntiAliasing", 8, 48, 120, 52);
            this.groupBoxAa3d = Place(this.SlicePostProcessing, new GroupBox { Text = "Aa3d", Tag = true }, "groupBoxAa3d", 420, 8, 400, 56);
            this.checkBoxAA3d = Place(this.groupBoxAa3d, new CheckBox { AutoSize = true, Text = "AA3d" }, "checkBoxAA3d", 8, 20, 0, 0);
            this.SLASliceSettings = Place(this.tabControl1, new TabPage { Text = "SLASliceSettings" }, "SLASliceSettings", 0, 0, 0, 0);
            this.groupBoxSLA1 = Place(this.SLASliceSettings, new GroupBox { Text = "SLA1", Tag = true }, "groupBoxSLA1", 8, 8, 400, 252);
            this.checkBoxSLASmoothCorners = Place(this.groupBoxSLA1, new CheckBox { AutoSize = true, Text = "SLASmoothCorners" }, "checkBoxSLASmoothCorners", 8, 20, 0, 0);
            this.label68 = Place(this.groupBoxSLA1, new Label { AutoSize = true }, "label68", 8, 52, 0, 0);
            this.numericUpDownSLAWallOverlap = Place(this.groupBoxSLA1, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownSLAWallOverlap", 250, 48, 130, 20);
            this.labelSlaNrOfWalls = Place(this.groupBoxSLA1, new Label { AutoSize = true }, "labelSlaNrOfWalls", 8, 80, 0, 0);
            this.label61 = Place(this.groupBoxSLA1, new Label { AutoSize = true }, "label61", 8, 108, 0, 0);
            this.numericUpDownSLAWallthickness = Place(this.groupBoxSLA1, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownSLAWallthickness", 250, 104, 130, 20);
            this.label60 = Place(this.groupBoxSLA1, new Label { AutoSize = true }, "label60", 8, 136, 0, 0);
            this.label62 = Place(this.groupBoxSLA1, new Label { AutoSize = true }, "label62", 8, 164, 0, 0);
            this.label63 = Place(this.groupBoxSLA1, new Label { AutoSize = true }, "label63", 8, 192, 0, 0);
            this.numericUpDownSLASpotsize = Place(this.groupBoxSLA1, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownSLASpotsize", 250, 188, 130, 20);
            this.label65 = Place(this.groupBoxSLA1, new Label { AutoSize = true }, "label65", 8, 220, 0, 0);
            this.groupBoxSLA2 = Place(this.SLASliceSettings, new GroupBox { Text = "SLA2", Tag = true }, "groupBoxSLA2", 420, 8, 400, 196);
            this.checkBoxSLASmoothHatches = Place(this.groupBoxSLA2, new CheckBox { AutoSize = true, Text = "SLASmoothHatches" }, "checkBoxSLASmoothHatches", 8, 20, 0, 0);
            this.label70 = Place(this.groupBoxSLA2, new Label { AutoSize = true }, "label70", 8, 52, 0, 0);
            this.label69 = Place(this.groupBoxSLA2, new Label { AutoSize = true }, "label69", 8, 80, 0, 0);
            this.numericUpDownSLAInfillTopBottomPct = Place(this.groupBoxSLA2, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownSLAInfillTopBottomPct", 250, 76, 130, 20);
            this.numericUpDownSLAInfillpct = Place(this.groupBoxSLA2, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownSLAInfillpct", 250, 104, 130, 20);
            this.label66 = Place(this.groupBoxSLA2, new Label { AutoSize = true }, "label66", 8, 136, 0, 0);
            this.label64 = Place(this.groupBoxSLA2, new Label { AutoSize = true }, "label64", 8, 164, 0, 0);
            this.groupBoxSLA3 = Place(this.SLASliceSettings, new GroupBox { Text = "SLA3", Tag = true }, "groupBoxSLA3", 8, 8, 400, 308);
            this.label84 = Place(this.groupBoxSLA3, new Label { AutoSize = true }, "label84", 8, 24, 0, 0);
            this.label83 = Place(this.groupBoxSLA3, new Label { AutoSize = true }, "label83", 8, 52, 0, 0);
            this.label82 = Place(this.groupBoxSLA3, new Label { AutoSize = true }, "label82", 8, 80, 0, 0);
            this.label76 = Place(this.groupBoxSLA3, new Label { AutoSize = true }, "label76", 8, 108, 0, 0);
            this.numericUpDownSLASpeedTravel = Place(this.groupBoxSLA3, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownSLASpeedTravel", 250, 104, 130, 20);
            this.label77 = Place(this.groupBoxSLA3, new Label { AutoSize = true }, "label77", 8, 136, 0, 0);
            this.label74 = Place(this.groupBoxSLA3, new Label { AutoSize = true }, "label74", 8, 164, 0, 0);
            this.numericUpDownSLASpeednormal = Place(this.groupBoxSLA3, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownSLASpeednormal", 250, 160, 130, 20);
            this.label75 = Place(this.groupBoxSLA3, new Label { AutoSize = true }, "label75", 8, 192, 0, 0);
            this.label73 = Place(this.groupBoxSLA3, new Label { AutoSize = true }, "label73", 8, 220, 0, 0);
            this.numericUpDownSLASpeedbottom = Place(this.groupBoxSLA3, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownSLASpeedbottom", 250, 216, 130, 20);
            this.label72 = Place(this.groupBoxSLA3, new Label { AutoSize = true }, "label72", 8, 248, 0, 0);
            this.numericUpDownSLABottomLayers = Place(this.groupBoxSLA3, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownSLABottomLayers", 250, 244, 130, 20);
            this.label71 = Place(this.groupBoxSLA3, new Label { AutoSize = true }, "label71", 8, 276, 0, 0);
            this.DLPOptions = Place(this.tabControl1, new TabPage { Text = "DLPOptions" }, "DLPOptions", 0, 0, 0, 0);
            this.groupBox1 = Place(this.DLPOptions, new GroupBox { Text = "1", Tag = true }, "groupBox1", 8, 8, 400, 84);
            this.label2 = Place(this.groupBox1, new Label { AutoSize = true }, "label2", 8, 24, 0, 0);
            this.label67 = Place(this.groupBox1, new Label { AutoSize = true }, "label67", 8, 52, 0, 0);
            this.numericUpDownLayerheight = Place(this.groupBox1, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownLayerheight", 250, 48, 130, 20);
            this.groupBoxDLP1 = Place(this.DLPOptions, new GroupBox { Text = "DLP1", Tag = true }, "groupBoxDLP1", 420, 8, 400, 392);
            this.label18 = Place(this.groupBoxDLP1, new Label { AutoSize = true }, "label18", 8, 24, 0, 0);
            this.label13 = Place(this.groupBoxDLP1, new Label { AutoSize = true }, "label13", 8, 52, 0, 0);
            this.label3 = Place(this.groupBoxDLP1, new Label { AutoSize = true }, "label3", 8, 80, 0, 0);
            this.label20 = Place(this.groupBoxDLP1, new Label { AutoSize = true }, "label20", 8, 108, 0, 0);
            this.numericUpDownOffTimeLayers = Place(this.groupBoxDLP1, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownOffTimeLayers", 250, 104, 130, 20);
            this.numericUpDownExposureTime = Place(this.groupBoxDLP1, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownExposureTime", 250, 132, 130, 20);
            this.label47 = Place(this.groupBoxDLP1, new Label { AutoSize = true }, "label47", 8, 164, 0, 0);
            this.numericUpDownExposureTimeBottom = Place(this.groupBoxDLP1, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownExposureTimeBottom", 250, 160, 130, 20);
            this.label21 = Place(this.groupBoxDLP1, new Label { AutoSize = true }, "label21", 8, 192, 0, 0);
            this.numericUpDownNrOfBottomLayers = Place(this.groupBoxDLP1, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownNrOfBottomLayers", 250, 188, 130, 20);
            this.label22 = Place(this.groupBoxDLP1, new Label { AutoSize = true }, "label22", 8, 220, 0, 0);
            this.buttonCalculateExposure = Place(this.groupBoxDLP1, new Button { Text = "CalculateExposure" }, "buttonCalculateExposure", 250, 216, 130, 20);
            this.label12 = Place(this.groupBoxDLP1, new Label { AutoSize = true }, "label12", 8, 248, 0, 0);
            this.numericUpDownOfftimeLayersBottom = Place(this.groupBoxDLP1, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownOfftimeLayersBottom", 250, 244, 130, 20);
            this.pictureBoxBottomLayers = Place(this.groupBoxDLP1, new PictureBox { SizeMode = PictureBoxSizeMode.Zoom }, "pictureBoxBottomLayers", 8, 272, 120, 52);
            this.pictureBoxNormalLayers = Place(this.groupBoxDLP1, new PictureBox { SizeMode = PictureBoxSizeMode.Zoom }, "pictureBoxNormalLayers", 8, 328, 120, 52);
            this.groupBoxDLP2 = Place(this.DLPOptions, new GroupBox { Text = "DLP2", Tag = true }, "groupBoxDLP2", 8, 8, 400, 644);
            this.label48 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label48", 8, 24, 0, 0);
            this.label40 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label40", 8, 52, 0, 0);
            this.label27 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label27", 8, 80, 0, 0);
            this.label19 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label19", 8, 108, 0, 0);
            this.label23 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label23", 8, 136, 0, 0);
            this.numericUpDownZLiftDistance = Place(this.groupBoxDLP2, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZLiftDistance", 250, 132, 130, 20);
            this.numericUpDownZLiftSpeed = Place(this.groupBoxDLP2, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZLiftSpeed", 250, 160, 130, 20);
            this.numericUpDownZLiftSpeedbottom = Place(this.groupBoxDLP2, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZLiftSpeedbottom", 250, 188, 130, 20);
            this.numericUpDownZRetractSpeed = Place(this.groupBoxDLP2, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZRetractSpeed", 250, 216, 130, 20);
            this.label26 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label26", 8, 248, 0, 0);
            this.label24 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label24", 8, 276, 0, 0);
            this.label25 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label25", 8, 304, 0, 0);
            this.label14 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label14", 8, 332, 0, 0);
            this.label15 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label15", 8, 360, 0, 0);
            this.label16 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label16", 8, 388, 0, 0);
            this.numericUpDownZLiftDistanceBottom = Place(this.groupBoxDLP2, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZLiftDistanceBottom", 250, 384, 130, 20);
            this.label17 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label17", 8, 416, 0, 0);
            this.numericUpDownZRetractSpeedBottom = Place(this.groupBoxDLP2, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZRetractSpeedBottom", 250, 412, 130, 20);
            this.label28 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label28", 8, 444, 0, 0);
            this.numericUpDownRestTimeBeforeLift = Place(this.groupBoxDLP2, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownRestTimeBeforeLift", 250, 440, 130, 20);
            this.numericUpDownRestTimeAfterLift = Place(this.groupBoxDLP2, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownRestTimeAfterLift", 250, 468, 130, 20);
            this.label46 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label46", 8, 500, 0, 0);
            this.label45 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label45", 8, 528, 0, 0);
            this.label56 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label56", 8, 556, 0, 0);
            this.label55 = Place(this.groupBoxDLP2, new Label { AutoSize = true }, "label55", 8, 584, 0, 0);
            this.numericUpDownRestTimeBeforeLiftBottom = Place(this.groupBoxDLP2, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownRestTimeBeforeLiftBottom", 250, 580, 130, 20);
            this.numericUpDownRestTimeAfterLiftBottom = Place(this.groupBoxDLP2, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownRestTimeAfterLiftBottom", 250, 608, 130, 20);
            this.groupBox2 = Place(this.DLPOptions, new GroupBox { Text = "2", Tag = true }, "groupBox2", 420, 8, 400, 112);
            this.checkBoxAverageLayerTimeOverride = Place(this.groupBox2, new CheckBox { AutoSize = true, Text = "AverageLayerTimeOverride" }, "checkBoxAverageLayerTimeOverride", 8, 20, 0, 0);
            this.numericUpDownAverageLayerTime = Place(this.groupBox2, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownAverageLayerTime", 250, 48, 130, 20);
            this.label4 = Place(this.groupBox2, new Label { AutoSize = true }, "label4", 8, 80, 0, 0);
            this.groupBox5 = Place(this.DLPOptions, new GroupBox { Text = "5", Tag = true }, "groupBox5", 8, 8, 400, 476);
            this.label43 = Place(this.groupBox5, new Label { AutoSize = true }, "label43", 8, 24, 0, 0);
            this.numericUpDownZRetractSpeed2 = Place(this.groupBox5, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZRetractSpeed2", 250, 20, 130, 20);
            this.numericUpDownZLiftSpeed2 = Place(this.groupBox5, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZLiftSpeed2", 250, 48, 130, 20);
            this.numericUpDownZLiftDistance4 = Place(this.groupBox5, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZLiftDistance4", 250, 76, 130, 20);
            this.numericUpDownZLiftDistance3 = Place(this.groupBox5, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZLiftDistance3", 250, 104, 130, 20);
            this.numericUpDownZLiftDistance2 = Place(this.groupBox5, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZLiftDistance2", 250, 132, 130, 20);
            this.label44 = Place(this.groupBox5, new Label { AutoSize = true }, "label44", 8, 164, 0, 0);
            this.numericUpDownZRetractSpeedBottom2 = Place(this.groupBox5, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZRetractSpeedBottom2", 250, 160, 130, 20);
            this.numericUpDownZLiftSpeedbottom2 = Place(this.groupBox5, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZLiftSpeedbottom2", 250, 188, 130, 20);
            this.numericUpDownZLiftDistanceBottom4 = Place(this.groupBox5, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZLiftDistanceBottom4", 250, 216, 130, 20);
            this.numericUpDownZLiftDistanceBottom3 = Place(this.groupBox5, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZLiftDistanceBottom3", 250, 244, 130, 20);
            this.numericUpDownZLiftDistanceBottom2 = Place(this.groupBox5, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownZLiftDistanceBottom2", 250, 272, 130, 20);
            this.checkBoxTwoStageMovement = Place(this.groupBox5, new CheckBox { AutoSize = true, Text = "TwoStageMovement" }, "checkBoxTwoStageMovement", 8, 300, 0, 0);
            this.label57 = Place(this.groupBox5, new Label { AutoSize = true }, "label57", 8, 332, 0, 0);
            this.label78 = Place(this.groupBox5, new Label { AutoSize = true }, "label78", 8, 360, 0, 0);
            this.label58 = Place(this.groupBox5, new Label { AutoSize = true }, "label58", 8, 388, 0, 0);
            this.label59 = Place(this.groupBox5, new Label { AutoSize = true }, "label59", 8, 416, 0, 0);
            this.numericUpDownTransitionLayers = Place(this.groupBox5, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownTransitionLayers", 250, 412, 130, 20);
            this.label79 = Place(this.groupBox5, new Label { AutoSize = true }, "label79", 8, 444, 0, 0);
            this.OtherSettings = Place(this.tabControl1, new TabPage { Text = "OtherSettings" }, "OtherSettings", 0, 0, 0, 0);
            this.groupBox14 = Place(this.OtherSettings, new GroupBox { Text = "14", Tag = true }, "groupBox14", 8, 8, 400, 168);
            this.textBoxCurrency = Place(this.groupBox14, new TextBox(), "textBoxCurrency", 250, 20, 130, 20);
            this.label87 = Place(this.groupBox14, new Label { AutoSize = true }, "label87", 8, 52, 0, 0);
            this.label85 = Place(this.groupBox14, new Label { AutoSize = true }, "label85", 8, 80, 0, 0);
            this.numericUpDownMaterialPrice = Place(this.groupBox14, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownMaterialPrice", 250, 76, 130, 20);
            this.numericUpDownDensity = Place(this.groupBox14, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownDensity", 250, 104, 130, 20);
            this.label86 = Place(this.groupBox14, new Label { AutoSize = true }, "label86", 8, 136, 0, 0);
            this.groupBoxOtherSEttings = Place(this.OtherSettings, new GroupBox { Text = "OtherSEttings", Tag = true }, "groupBoxOtherSEttings", 420, 8, 400, 168);
            this.labelCustomSetting5 = Place(this.groupBoxOtherSEttings, new Label { AutoSize = true }, "labelCustomSetting5", 8, 24, 0, 0);
            this.numericUpDownCustomSetting5 = Place(this.groupBoxOtherSEttings, new NumericUpDown { DecimalPlaces = 3, Minimum = -100000, Maximum = 100000 }, "numericUpDownCustomSetting5", 250, 20, 130, 20);
            this.labelCustomSetting4 = Place(this.groupBoxOtherSEttings, new Label { AutoSize = true }, "labelCustomSetting4", 8, 52, 0, 0);
            this.numericUpDownCustomSetting4 = Place(this.groupBoxOtherSEttings, new NumericUpDown { DecimalPlaces = 3, Minimum = -100000, Maximum = 100000 }, "numericUpDownCustomSetting4", 250, 48, 130, 20);
            this.labelCustomSetting3 = Place(this.groupBoxOtherSEttings, new Label { AutoSize = true }, "labelCustomSetting3", 8, 80, 0, 0);
            this.numericUpDownCustomSetting3 = Place(this.groupBoxOtherSEttings, new NumericUpDown { DecimalPlaces = 3, Minimum = -100000, Maximum = 100000 }, "numericUpDownCustomSetting3", 250, 76, 130, 20);
            this.labelCustomSetting2 = Place(this.groupBoxOtherSEttings, new Label { AutoSize = true }, "labelCustomSetting2", 8, 108, 0, 0);
            this.numericUpDownCustomSetting2 = Place(this.groupBoxOtherSEttings, new NumericUpDown { DecimalPlaces = 3, Minimum = -100000, Maximum = 100000 }, "numericUpDownCustomSetting2", 250, 104, 130, 20);
            this.labelCustomSetting1 = Place(this.groupBoxOtherSEttings, new Label { AutoSize = true }, "labelCustomSetting1", 8, 136, 0, 0);
            this.numericUpDownCustomSetting1 = Place(this.groupBoxOtherSEttings, new NumericUpDown { DecimalPlaces = 3, Minimum = -100000, Maximum = 100000 }, "numericUpDownCustomSetting1", 250, 132, 130, 20);
            this.tabPage1 = Place(this.tabControl1, new TabPage { Text = "tabPage1" }, "tabPage1", 0, 0, 0, 0);
            this.groupBox4 = Place(this.tabPage1, new GroupBox { Text = "4", Tag = true }, "groupBox4", 8, 8, 400, 84);
            this.label29 = Place(this.groupBox4, new Label { AutoSize = true }, "label29", 8, 24, 0, 0);
            this.numericUpDownAdaptiveMinimum = Place(this.groupBox4, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownAdaptiveMinimum", 250, 20, 130, 20);
            this.label30 = Place(this.groupBox4, new Label { AutoSize = true }, "label30", 8, 52, 0, 0);
            this.groupBox3 = Place(this.tabPage1, new GroupBox { Text = "3", Tag = true }, "groupBox3", 420, 8, 400, 392);
            this.checkBoxAdaptiveLayerThickness = Place(this.groupBox3, new CheckBox { AutoSize = true, Text = "AdaptiveLayerThickness" }, "checkBoxAdaptiveLayerThickness", 8, 20, 0, 0);
            this.label31 = Place(this.groupBox3, new Label { AutoSize = true }, "label31", 8, 52, 0, 0);
            this.numericUpDownAdaptiveMaximum = Place(this.groupBox3, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownAdaptiveMaximum", 250, 48, 130, 20);
            this.label32 = Place(this.groupBox3, new Label { AutoSize = true }, "label32", 8, 80, 0, 0);
            this.checkBoxAdaptiveSkipBottomLayers = Place(this.groupBox3, new CheckBox { AutoSize = true, Text = "AdaptiveSkipBottomLayers" }, "checkBoxAdaptiveSkipBottomLayers", 8, 104, 0, 0);
            this.label33 = Place(this.groupBox3, new Label { AutoSize = true }, "label33", 8, 136, 0, 0);
            this.comboBoxAdaptiveExposureType = Place(this.groupBox3, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, "comboBoxAdaptiveExposureType", 250, 132, 130, 20);
            this.label36 = Place(this.groupBox3, new Label { AutoSize = true }, "label36", 8, 164, 0, 0);
            this.label37 = Place(this.groupBox3, new Label { AutoSize = true }, "label37", 8, 192, 0, 0);
            this.numericUpDownAdaptiveMaxExposure = Place(this.groupBox3, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownAdaptiveMaxExposure", 250, 188, 130, 20);
            this.label34 = Place(this.groupBox3, new Label { AutoSize = true }, "label34", 8, 220, 0, 0);
            this.label35 = Place(this.groupBox3, new Label { AutoSize = true }, "label35", 8, 248, 0, 0);
            this.numericUpDownAdaptiveMinExposure = Place(this.groupBox3, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownAdaptiveMinExposure", 250, 244, 130, 20);
            this.label41 = Place(this.groupBox3, new Label { AutoSize = true }, "label41", 8, 276, 0, 0);
            this.numericUpDownSLAAdaptiveMax = Place(this.groupBox3, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownSLAAdaptiveMax", 250, 272, 130, 20);
            this.label42 = Place(this.groupBox3, new Label { AutoSize = true }, "label42", 8, 304, 0, 0);
            this.label38 = Place(this.groupBox3, new Label { AutoSize = true }, "label38", 8, 332, 0, 0);
            this.numericUpDownSLAAdaptiveMin = Place(this.groupBox3, new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100000 }, "numericUpDownSLAAdaptiveMin", 250, 328, 130, 20);
            this.label39 = Place(this.groupBox3, new Label { AutoSize = true }, "label39", 8, 360, 0, 0);
            this.AcceptButton = this.buttonSave;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(860, 636);
            this.Name = "PrintProfileView";
            this.Load += new System.EventHandler(this.PrintProfileView_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Names the control, puts it at x, y (and sizes it when width is above 0) inside parent.
        /// </summary>
        private static T Place<T>(Control parent, T control, string name, int x, int y, int width, int height) where T : Control
        {
            control.Name = name;
            control.Location = new System.Drawing.Point(x, y);
            // A width of 0 keeps the control's own size, as for AutoSize labels and checkboxes and
            // for tab pages, which the TabControl sizes.
            if (width > 0)
            {
                control.Size = new System.Drawing.Size(width, height);
            }
            parent.Controls.Add(control);
            return control;
        }
        #endregion

        #region Controls

        /// <summary>
        /// Write-only: the presenter pushes the hint text into the label.
        /// </summary>
        public string HintXYCompensation { set => this.labelPixelsHorzComp.Text = value; }
        public bool AdaptiveLayerThickness { get => this.checkBoxAdaptiveLayerThickness.Checked; set => this.checkBoxAdaptiveLayerThickness.Checked = value; }
        /// <summary>
        /// The decimal value is cast to float on read, so 0.050 comes back as 0.05f.
        /// </summary>
        public float AdaptiveLayerThicknessMin { get => (float)this.numericUpDownAdaptiveMinimum.Value; set => ControlHelper.SetNumericValueFromFloat(this.numericUpDownAdaptiveMinimum, value); }
        public float AdaptiveLayerThicknessMax { get => (float)this.numericUpDownAdaptiveMaximum.Value; set => ControlHelper.SetNumericValueFromFloat(this.numericUpDownAdaptiveMaximum, value); }
        public bool AdaptiveLayerThicknessSkipBottomLayers { get => this.checkBoxAdaptiveSkipBottomLayers.Checked; set => this.checkBoxAdaptiveSkipBottomLayers.Checked = value; }
        public AdaptiveLayerExposureType AdaptiveLayerExposureType
        {
            get
            {
                // The enum items are bound lazily, so the first read or write fills the empty
                // combo before SelectedValue is used.
                if(this.comboBoxAdaptiveExposureType.Items.Count == 0) ComboBinder.BindEnumItems<AdaptiveLayerExposureType>(this.comboBoxAdaptiveExposureType);
                return (AdaptiveLayerExposureType)this.comboBoxAdaptiveExposureType.SelectedValue;
            }
            set
            {
                if (this.comboBoxAdaptiveExposureType.Items.Count == 0) ComboBinder.BindEnumItems<AdaptiveLayerExposureType>(this.comboBoxAdaptiveExposureType);
                this.comboBoxAdaptiveExposureType.SelectedValue = value;
            }
        }
        /// <summary>
        /// Casting the decimal to int drops the fraction toward zero, so 12.7 reads as 12.
        /// </summary>
        public int AdaptiveLayerExposureMin { get => (int)this.numericUpDownAdaptiveMinExposure.Value; set => ControlHelper.SetNumericValue(this.numericUpDownAdaptiveMinExposure, value); }
        public int AdaptiveLayerExposureMax { get => (int)this.numericUpDownAdaptiveMaxExposure.Value; set => ControlHelper.SetNumericValue(this.numericUpDownAdaptiveMaxExposure, value); }

        #endregion

        #region Events
        /// <summary>
        /// Handlers are attached straight to the checkbox, so the sender is the checkbox, and they
        /// also fire when the setter changes Checked.
        /// </summary>
        public event EventHandler AdaptiveLayerThicknessChanged { add { this.checkBoxAdaptiveLayerThickness.CheckedChanged += value; } remove { this.checkBoxAdaptiveLayerThickness.CheckedChanged -= value; } }
        #endregion

        /// <summary>
        /// The adaptive checkbox itself stays enabled, so the user can turn the inputs back on.
        /// </summary>
        public bool AdaptiveLayerThicknessEnabled
        {
            set
            {
                this.numericUpDownAdaptiveMinimum.Enabled = value;
                this.numericUpDownAdaptiveMaximum.Enabled = value;
                this.numericUpDownAdaptiveMinExposure.Enabled = value;
                this.numericUpDownAdaptiveMaxExposure.Enabled = value;
                this.checkBoxAdaptiveSkipBottomLayers.Enabled = value;
                this.comboBoxAdaptiveExposureType.Enabled = value;
                this.numericUpDownSLAAdaptiveMax.Enabled = value;
                this.numericUpDownSLAAdaptiveMin.Enabled = value;
            }
        }

        public bool XYCompensationTransitionLayers { get => this.checkBoxXYCompensationTransitionLayers.Checked; set => this.checkBoxXYCompensationTransitionLayers.Checked = value; }
        private void PrintProfileView_Load(object sender, EventArgs e)
        {

        }
    }
}
