/*
 * Presents a print profile for editing in a WinForms dialog whose controls back the properties of
 * IPrintProfileView. Each getter reads a control's current value and each setter writes one, so
 * the form keeps no separate copy of profile data. Numeric settings live in NumericUpDown
 * controls: getters cast their decimal Value to int or float, and setters go through ControlHelper
 * rather than assigning Value directly. The constructor creates the controls and then localizes
 * and configures the form. AlignUIAfterLoad is a separate public step that restacks flagged group
 * boxes on every tab. The write-only Custom1 to Custom5 name and visibility members let the caller
 * relabel or hide five spare numeric fields.
 */
using MiteZa;
using MiteZa.fsettings;
using MiteZa.fui.Configuration.Dialogs.PrintProfile;
using System.Windows.Forms;


namespace FWinForms.ui
{
    public partial class PrintProfileView : FormBase, IPrintProfileView, IInteractive, IFormHost
    {
        /// <summary>
        /// Container for non-visual components; it starts null, and so do all the control fields
        /// below, because none has an initializer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Tool tip handed, together with the form, to ControlHelper.LocalizeForm in the
        /// constructor.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.TextBox textBoxCurrency;
        private System.Windows.Forms.Label label87;
        private System.Windows.Forms.Label label85;
        private System.Windows.Forms.NumericUpDown numericUpDownMaterialPrice;
        private System.Windows.Forms.NumericUpDown numericUpDownDensity;
        private System.Windows.Forms.Label label86;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.NumericUpDown numericUpDownLayerheight;
        private System.Windows.Forms.GroupBox groupBoxSLA1;
        private System.Windows.Forms.CheckBox checkBoxSLASmoothCorners;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.NumericUpDown numericUpDownSLAWallOverlap;
        private System.Windows.Forms.Label labelSlaNrOfWalls;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.NumericUpDown numericUpDownSLAWallthickness;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.NumericUpDown numericUpDownSLASpotsize;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.GroupBox groupBoxSLA2;
        private System.Windows.Forms.CheckBox checkBoxSLASmoothHatches;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.NumericUpDown numericUpDownSLAInfillTopBottomPct;
        private System.Windows.Forms.NumericUpDown numericUpDownSLAInfillpct;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.GroupBox groupBoxSLA3;
        private System.Windows.Forms.Label label84;
        private System.Windows.Forms.Label label83;
        private System.Windows.Forms.Label label82;
        private System.Windows.Forms.Label label76;
        private System.Windows.Forms.NumericUpDown numericUpDownSLASpeedTravel;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.NumericUpDown numericUpDownSLASpeednormal;
        private System.Windows.Forms.Label label75;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.NumericUpDown numericUpDownSLASpeedbottom;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.NumericUpDown numericUpDownSLABottomLayers;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.GroupBox groupBoxDLP1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.NumericUpDown numericUpDownOffTimeLayers;
        private System.Windows.Forms.NumericUpDown numericUpDownExposureTime;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.NumericUpDown numericUpDownExposureTimeBottom;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.NumericUpDown numericUpDownNrOfBottomLayers;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.GroupBox groupBoxDLP2;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.NumericUpDown numericUpDownZLiftDistance;
        private System.Windows.Forms.NumericUpDown numericUpDownZLiftSpeed;
        private System.Windows.Forms.NumericUpDown numericUpDownZLiftSpeedbottom;
        private System.Windows.Forms.NumericUpDown numericUpDownZRetractSpeed;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.GroupBox groupBoxPixelDimming;
        private System.Windows.Forms.NumericUpDown numericUpDownPixelDimmingWallThickness;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.NumericUpDown numericUpDownPercentageDimming;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.NumericUpDown numericUpDownPixelDimmingSkipBottomLayers;
        private System.Windows.Forms.GroupBox groupBoxZBleed;
        private System.Windows.Forms.NumericUpDown numericUpDownZBleed;
        private System.Windows.Forms.Label labelZBleed1;
        private System.Windows.Forms.Label labelZBleed2;
        private System.Windows.Forms.GroupBox groupBoxShrinkage;
        private System.Windows.Forms.NumericUpDown numericUpDownShrinkageZ;
        private System.Windows.Forms.NumericUpDown numericUpDownShrinkageY;
        private System.Windows.Forms.NumericUpDown numericUpDownShrinkageX;
        private System.Windows.Forms.Label labelShrinkage2;
        private System.Windows.Forms.GroupBox groupBoxAntiAliasing;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// Combo backing the AntiAliasing property; it stays empty until that property is first
        /// read or written, which binds the enum items.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxAntiAliasing;
        private System.Windows.Forms.GroupBox groupBoxXYOffset;
        private System.Windows.Forms.Label labelPixelsHorzComp;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.NumericUpDown numericUpDownXYOffset;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBoxCurveReduction;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDownCurveReduction;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Tab control whose pages AlignUIAfterLoad walks. Only group boxes placed directly on a
        /// page are moved; boxes nested inside other containers keep their positions.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage PartPreProcessing;
        private System.Windows.Forms.TabPage SlicePostProcessing;
        private System.Windows.Forms.TabPage SLASliceSettings;
        private System.Windows.Forms.TabPage DLPOptions;
        private System.Windows.Forms.TabPage OtherSettings;
        private System.Windows.Forms.GroupBox groupBoxOtherSEttings;
        private System.Windows.Forms.Label labelCustomSetting5;
        private System.Windows.Forms.NumericUpDown numericUpDownCustomSetting5;
        private System.Windows.Forms.Label labelCustomSetting4;
        private System.Windows.Forms.NumericUpDown numericUpDownCustomSetting4;
        private System.Windows.Forms.Label labelCustomSetting3;
        private System.Windows.Forms.NumericUpDown numericUpDownCustomSetting3;
        private System.Windows.Forms.Label labelCustomSetting2;
        private System.Windows.Forms.NumericUpDown numericUpDownCustomSetting2;
        private System.Windows.Forms.Label labelCustomSetting1;
        private System.Windows.Forms.NumericUpDown numericUpDownCustomSetting1;
        /// <summary>
        /// The profile color is stored only as this panel's BackColor; the Color property converts
        /// it to and from a hex string.
        /// </summary>
        private System.Windows.Forms.Panel panelColor;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.PictureBox pictureBoxProfileImage;
        private System.Windows.Forms.CheckBox checkBoxShrinkageCorrection;
        private System.Windows.Forms.PictureBox pictureBoxAntiAliasing;
        private System.Windows.Forms.PictureBox pictureBoxXYOffset;
        private System.Windows.Forms.PictureBox pictureBoxPixelDimming;
        private System.Windows.Forms.PictureBox pictureBoxCurveReduction;
        private System.Windows.Forms.PictureBox pictureBoxZBleed;
        private System.Windows.Forms.PictureBox pictureBoxXYZShrinkage;
        private System.Windows.Forms.Button buttonCalculateExposure;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown numericUpDownXYOffsetBottom;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numericUpDownOfftimeLayersBottom;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown numericUpDownZLiftDistanceBottom;
        private System.Windows.Forms.Label labelZpct;
        private System.Windows.Forms.Label labelYpct;
        private System.Windows.Forms.Label labelXpct;
        private System.Windows.Forms.CheckBox checkBoxZBleedIgnoreVerticesOnBuildPlatform;
        private System.Windows.Forms.GroupBox groupBoxAa3d;
        private System.Windows.Forms.CheckBox checkBoxAA3d;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown numericUpDownZRetractSpeedBottom;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.NumericUpDown numericUpDownAdaptiveMinimum;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox checkBoxAdaptiveLayerThickness;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.NumericUpDown numericUpDownAdaptiveMaximum;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.CheckBox checkBoxAdaptiveSkipBottomLayers;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ComboBox comboBoxAdaptiveExposureType;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.NumericUpDown numericUpDownAdaptiveMaxExposure;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.NumericUpDown numericUpDownAdaptiveMinExposure;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.NumericUpDown numericUpDownSLAAdaptiveMax;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.NumericUpDown numericUpDownSLAAdaptiveMin;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxAverageLayerTimeOverride;
        private System.Windows.Forms.NumericUpDown numericUpDownAverageLayerTime;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.NumericUpDown numericUpDownZRetractSpeed2;
        private System.Windows.Forms.NumericUpDown numericUpDownZLiftSpeed2;
        private System.Windows.Forms.NumericUpDown numericUpDownZLiftDistance4;
        private System.Windows.Forms.NumericUpDown numericUpDownZLiftDistance3;
        private System.Windows.Forms.NumericUpDown numericUpDownZLiftDistance2;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.NumericUpDown numericUpDownZRetractSpeedBottom2;
        private System.Windows.Forms.NumericUpDown numericUpDownZLiftSpeedbottom2;
        private System.Windows.Forms.NumericUpDown numericUpDownZLiftDistanceBottom4;
        private System.Windows.Forms.NumericUpDown numericUpDownZLiftDistanceBottom3;
        private System.Windows.Forms.NumericUpDown numericUpDownZLiftDistanceBottom2;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox checkBoxTwoStageMovement;
        private System.Windows.Forms.PictureBox pictureBoxBottomLayers;
        private System.Windows.Forms.PictureBox pictureBoxNormalLayers;
        private System.Windows.Forms.NumericUpDown numericUpDownRestTimeBeforeLift;
        private System.Windows.Forms.NumericUpDown numericUpDownRestTimeAfterLift;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.NumericUpDown numericUpDownRestTimeBeforeLiftBottom;
        private System.Windows.Forms.NumericUpDown numericUpDownRestTimeAfterLiftBottom;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label78;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.NumericUpDown numericUpDownTransitionLayers;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.CheckBox checkBoxXYCompensationSkipSupports;
        private System.Windows.Forms.CheckBox checkBoxXYCompensationTransitionLayers;

        /// <summary>
        /// Builds the dialog in a fixed order: create the controls, localize their texts using the
        /// tool tip, then apply the shared dialog configuration.
        /// </summary>
        public PrintProfileView()
            : base(true, true, false)
        {
            // Must run first. Every control field, toolTip1 included, is null before this call, so
            // the helper calls below would otherwise receive a null tool tip and an empty form.
            this.InitializeComponent();
            ControlHelper.LocalizeForm(this, toolTip1);
            ControlHelper.ConfigureDialogForm(this);
        }

        /// <summary>
        /// Restacks group boxes whose Tag is true on each tab into two columns with 8-pixel gaps.
        /// Boxes are placed in the order they appear in the page's Controls collection, not by
        /// their previous Top. Boxes with Left above 100 form the right column and keep their Left;
        /// all others move to Left 8. Visible is not checked, so a hidden flagged box still takes
        /// up its height in the stack.
        /// </summary>
        public void AlignUIAfterLoad()
        {
            // These starting values are overwritten at the start of each tab, so every page begins
            // both columns at Top 8.
            var y = 8;
            var x = 8;

            foreach (TabPage tab in this.tabControl1.TabPages)
            {
                // Despite its name, x is the next Top for the left column and y is the next Top
                // for the right column. Both reset per tab so that no page inherits another page's
                // offsets.
                x = 8;
                y = 8;

                foreach (Control c in tab.Controls)
                {
                    // Tag is unboxed as bool, so a flagged box must carry a bool Tag; a non-null
                    // Tag of any other type throws InvalidCastException. Boxes with a null Tag,
                    // and all controls that are not GroupBoxes, stay where they are.
                    if (c is GroupBox && c.Tag != null && (bool)c.Tag == true)
                    {
                        // The designer position picks the column. Example: right-column boxes of
                        // height 120 and 80 get Top 8 and Top 136, which leaves y at 224 for the
                        // next one.
                        if (c.Left > 100)
                        {
                            c.Top = y;
                            y = y + c.Height + 8;
                        }
                        else
                        {
                            // Left-column boxes are pinned to Left 8 and stacked from x; a box of
                            // height 60 placed at Top 8 moves x on to 76.
                            c.Left = 8;
                            c.Top = x;
                            x = x + c.Height + 8;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the anti-aliasing combo to the enum. Both accessors fill the combo when it is still
        /// empty, so whichever accessor runs first does the binding, and it happens only once.
        /// </summary>
        public AntiAliasing AntiAliasing
        {
            get
            {
                if (this.comboBoxAntiAliasing.Items.Count == 0)
                {
                    ComboBinder.BindEnumItems<AntiAliasing>(this.comboBoxAntiAliasing);
                }

                // SelectedValue is unboxed straight to the enum, so the combo's item values must
                // be AntiAliasing members, which is what the binding above requests.
                return (AntiAliasing)this.comboBoxAntiAliasing.SelectedValue;
            }

            set
            {
                if (this.comboBoxAntiAliasing.Items.Count == 0)
                {
                    ComboBinder.BindEnumItems<AntiAliasing>(this.comboBoxAntiAliasing);
                }

                // Assigning SelectedValue selects the combo item whose value equals the given enum
                // member.
                this.comboBoxAntiAliasing.SelectedValue = value;
            }
        }

        public bool AntiAliasing3d
        {
            get
            {
                return this.checkBoxAA3d.Checked;
            }

            set
            {
                this.checkBoxAA3d.Checked = value;
            }
        }

        /// <summary>
        /// Whole-number view of the average layer time. The getter truncates the decimal toward
        /// zero, so 12.9 returns 12. The setter widens to decimal and hands the value to
        /// ControlHelper instead of writing Value, which on a NumericUpDown throws
        /// ArgumentOutOfRangeException outside Minimum..Maximum.
        /// </summary>
        public int AverageLayerTime
        {
            get
            {
                return (int)this.numericUpDownAverageLayerTime.Value;
            }

            set
            {
                ControlHelper.SetNumericValue(this.numericUpDownAverageLayerTime, (decimal)value);
            }
        }

        public bool AverageLayerTimeAsOverridePrintTime
        {
            get
            {
                return this.checkBoxAverageLayerTimeOverride.Checked;
            }

            set
            {
                this.checkBoxAverageLayerTimeOverride.Checked = value;
            }
        }

        /// <summary>
        /// The getter formats the panel's BackColor as a hex string, and the setter parses a hex
        /// string back into BackColor; both conversions go through ControlHelper.
        /// </summary>
        public string Color
        {
            get => ControlHelper.ToHexString(panelColor.BackColor);
            set => panelColor.BackColor = ControlHelper.ParseHexColor(value);
        }

        /// <summary>
        /// Material price as a float. The decimal-to-float cast can drop digits beyond float
        /// precision, and the setter uses the float variant of the ControlHelper setter.
        /// </summary>
        public float Cost
        {
            get
            {
                return (float)this.numericUpDownMaterialPrice.Value;
            }

            set
            {
                ControlHelper.SetNumericValueFromFloat(this.numericUpDownMaterialPrice, value);
            }
        }

        /// <summary>
        /// Free text taken directly from the text box, with no validation or trimming.
        /// </summary>
        public string CostCurrency
        {
            get
            {
                return this.textBoxCurrency.Text;
            }

            set
            {
                this.textBoxCurrency.Text = value;
            }
        }

        /// <summary>
        /// Curve reduction epsilon, with the same decimal-to-float round trip as Cost.
        /// </summary>
        public float CurveReductionEpsilon
        {
            get
            {
                return (float)this.numericUpDownCurveReduction.Value;
            }

            set
            {
                ControlHelper.SetNumericValueFromFloat(this.numericUpDownCurveReduction, value);
            }
        }

        /// <summary>
        /// Write-only: renames the label beside the first spare numeric field and leaves the field
        /// and its value unchanged.
        /// </summary>
        public string Custom1Name
        {
            set
            {
                this.labelCustomSetting1.Text = value;
            }
        }

        /// <summary>
        /// Shows or hides the label and its numeric field together so they always match.
        /// CustomSetting1 can still be read while both are hidden.
        /// </summary>
        public bool Custom1Visible
        {
            set
            {
                this.labelCustomSetting1.Visible = value;
                this.numericUpDownCustomSetting1.Visible = value;
            }
        }

        /// <summary>
        /// Write-only label text for the second spare field, as Custom1Name does for the first.
        /// </summary>
        public string Custom2Name
        {
            set
            {
                this.labelCustomSetting2.Text = value;
            }
        }

        /// <summary>
        /// Toggles the second label and its numeric field together; the field's value is kept while
        /// they are hidden.
        /// </summary>
        public bool Custom2Visible
        {
            set
            {
                this.labelCustomSetting2.Visible = value;
                this.numericUpDownCustomSetting2.Visible = value;
            }
        }

        /// <summary>
        /// Write-only label text for the third spare field.
        /// </summary>
        public string Custom3Name
        {
            set
            {
                this.labelCustomSetting3.Text = value;
            }
        }

        /// <summary>
        /// Toggles the third label and its numeric field together.
        /// </summary>
        public bool Custom3Visible
        {
            set
            {
                this.labelCustomSetting3.Visible = value;
                this.numericUpDownCustomSetting3.Visible = value;
            }
        }

        /// <summary>
        /// Write-only label text for the fourth spare field.
        /// </summary>
        public string Custom4Name
        {
            set
            {
                this.labelCustomSetting4.Text = value;
            }
        }

        /// <summary>
        /// Toggles the fourth label and its numeric field together.
        /// </summary>
        public bool Custom4Visible
        {
            set
            {
                this.labelCustomSetting4.Visible = value;
                this.numericUpDownCustomSetting4.Visible = value;
            }
        }

        /// <summary>
        /// Write-only label text for the fifth spare field.
        /// </summary>
        public string Custom5Name
        {
            set
            {
                this.labelCustomSetting5.Text = value;
            }
        }

        /// <summary>
        /// Toggles the fifth label and its numeric field together.
        /// </summary>
        public bool Custom5Visible
        {
            set
            {
                this.labelCustomSetting5.Visible = value;
                this.numericUpDownCustomSetting5.Visible = value;
            }
        }

        /// <summary>
        /// Value of the first spare field as a float. It can be read and written whether or not
        /// Custom1Visible has hidden the field.
        /// </summary>
        public float CustomSetting1
        {
            get
            {
                return (float)this.numericUpDownCustomSetting1.Value;
            }

            set
            {
                ControlHelper.SetNumericValueFromFloat(this.numericUpDownCustomSetting1, value);
            }
        }

        /// <summary>
        /// Second spare field as a float, with the same conversion and visibility rule as
        /// CustomSetting1.
        /// </summary>
        public float CustomSetting2
        {
            get
            {
                return (float)this.numericUpDownCustomSetting2.Value;
            }

            set
            {
                ControlHelper.SetNumericValueFromFloat(this.numericUpDownCustomSetting2, value);
            }
        }

        /// <summary>
        /// Third spare field as a float, converted the same way.
        /// </summary>
        public float CustomSetting3
        {
            get
            {
                return (float)this.numericUpDownCustomSetting3.Value;
            }

            set
            {
                ControlHelper.SetNumericValueFromFloat(this.numericUpDownCustomSetting3, value);
            }
        }

        /// <summary>
        /// Fourth spare field as a float, converted the same way.
        /// </summary>
        public float CustomSetting4
        {
            get
            {
                return (float)this.numericUpDownCustomSetting4.Value;
            }

            set
            {
                ControlHelper.SetNumericValueFromFloat(this.numericUpDownCustomSetting4, value);
            }
        }

        /// <summary>
        /// Fifth spare field as a float, converted the same way.
        /// </summary>
        public float CustomSetting5
        {
            get
            {
                return (float)this.numericUpDownCustomSetting5.Value;
            }

            set
            {
                ControlHelper.SetNumericValueFromFloat(this.numericUpDownCustomSetting5, value);
            }
        }

        /// <summary>
        /// Density as a float, with the same decimal-to-float conversion as Cost.
        /// </summary>
        public float Density
        {
            get
            {
                return (float)this.numericUpDownDensity.Value;
            }

            set
            {
                ControlHelper.SetNumericValueFromFloat(this.numericUpDownDensity, value);
            }
        }

        /// <summary>
        /// Bottom layer count as an int. The getter truncates the decimal, and the setter goes
        /// through ControlHelper.SetNumericValue like the other integer properties.
        /// </summary>
        public int ExposureNrOfBottomLayers
        {
            get
            {
                return (int)this.numericUpDownNrOfBottomLayers.Value;
            }

            set
            {
                ControlHelper.SetNumericValue(this.numericUpDownNrOfBottomLayers, (decimal)value);
            }
        }

        /// <summary>
        /// Off time for normal layers as an int; the bottom-layer off time is kept in a separate
        /// field, read by the next property.
        /// </summary>
        public int ExposureOffTimeBetweenLayers
        {
            get
            {
                return (int)this.numericUpDownOffTimeLayers.Value;
            }

            set
            {
                ControlHelper.SetNumericValue(this.numericUpDownOffTimeLayers, (decimal)value);
            }
        }

        /// <summary>
        /// Bottom-layer off time, read from and written to its own field, independent of
        /// ExposureOffTimeBetweenLayers.
        /// </summary>
        public int ExposureOffTimeBetweenLayersBottom
        {
            get
            {
                return (int)this.numericUpDownOfftimeLayersBottom.Value;
            }

            set
            {
                ControlHelper.SetNumericValue(this.numericUpDownOfftimeLayersBottom, (decimal)value);
            }
        }

        /// <summary>
        /// Rest time before lift for normal layers, truncated to an int when read.
        /// </summary>
        public int RestTimeBeforeLift
        {
            get
            {
                return (int)this.numericUpDownRestTimeBeforeLift.Value;
            }

            set
            {
                ControlHelper.SetNumericValue(this.numericUpDownRestTimeBeforeLift, (decimal)value);
            }
        }

        /// <summary>
        /// Rest time before lift for bottom layers, held in its own field apart from the
        /// normal-layer value.
        /// </summary>
        public int RestTimeBeforeLiftBottom
        {
            get
            {
                return (int)this.numericUpDownRestTimeBeforeLiftBottom.Value;
            }

            set
            {
                ControlHelper.SetNumericValue(this.numericUpDownRestTimeBeforeLiftBottom, (decimal)value);
            }
        }

        /// <summary>
        /// Rest time after lift for normal layers, using the same int truncation and helper-based
        /// setter as the other rest times.
        /// </summary>
        public int RestTimeAfterLift
        {
            get
            {
                return (int)this.numericUpDownRestTimeAfterLift.Value;
            }

            set
            {
                ControlHelper.SetNumericValue(this.numericUpDownRestTimeAfterLift, (decimal)value);
            }
        }
    }
}
