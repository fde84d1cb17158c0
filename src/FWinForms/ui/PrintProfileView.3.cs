using MiteZa.fsettings;
using MiteZa.fui.Configuration.Dialogs.PrintProfile;
using System;
using System.Windows.Forms;

namespace FWinForms.ui
{
    public partial class PrintProfileView : FormBase, IPrintProfileView, IInteractive, IFormHost
    {
        #region Form Designer

        /// <summary>
        /// Designer components are released only on an explicit dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null) this.components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Controls

        public string HintXYCompensation { set => this.labelPixelsHorzComp.Text = value; }
        public bool AdaptiveLayerThickness { get => this.checkBoxAdaptiveLayerThickness.Checked; set => this.checkBoxAdaptiveLayerThickness.Checked = value; }
        public float AdaptiveLayerThicknessMin { get => (float)this.numericUpDownAdaptiveMinimum.Value; set => ControlHelper.SetNumericValueFromFloat(this.numericUpDownAdaptiveMinimum, value); }
        public float AdaptiveLayerThicknessMax { get => (float)this.numericUpDownAdaptiveMaximum.Value; set => ControlHelper.SetNumericValueFromFloat(this.numericUpDownAdaptiveMaximum, value); }
        public bool AdaptiveLayerThicknessSkipBottomLayers { get => this.checkBoxAdaptiveSkipBottomLayers.Checked; set => this.checkBoxAdaptiveSkipBottomLayers.Checked = value; }
        public AdaptiveLayerExposureType AdaptiveLayerExposureType
        {
            get
            {
                // Binds the enum items on first access in either direction, so the value can be
                // read or set before any other code fills the list.
                if(this.comboBoxAdaptiveExposureType.Items.Count == 0) ComboBinder.BindEnumItems<AdaptiveLayerExposureType>(this.comboBoxAdaptiveExposureType);
                return (AdaptiveLayerExposureType)this.comboBoxAdaptiveExposureType.SelectedValue;
            }
            set
            {
                // Items must exist before SelectedValue is set, or the value cannot be matched to
                // an entry.
                if (this.comboBoxAdaptiveExposureType.Items.Count == 0) ComboBinder.BindEnumItems<AdaptiveLayerExposureType>(this.comboBoxAdaptiveExposureType);
                this.comboBoxAdaptiveExposureType.SelectedValue = value;
            }
        }
        /// <summary>
        /// The decimal cast to int drops any fractional part.
        /// </summary>
        public int AdaptiveLayerExposureMin { get => (int)this.numericUpDownAdaptiveMinExposure.Value; set => ControlHelper.SetNumericValue(this.numericUpDownAdaptiveMinExposure, value); }
        public int AdaptiveLayerExposureMax { get => (int)this.numericUpDownAdaptiveMaxExposure.Value; set => ControlHelper.SetNumericValue(this.numericUpDownAdaptiveMaxExposure, value); }

        #endregion

        #region Events
        /// <summary>
        /// Handlers attach straight to the checkbox, so the sender is the checkbox. The event also
        /// fires when the setter changes Checked from code, but not when it assigns the same value.
        /// </summary>
        public event EventHandler AdaptiveLayerThicknessChanged { add { this.checkBoxAdaptiveLayerThickness.CheckedChanged += value; } remove { this.checkBoxAdaptiveLayerThickness.CheckedChanged -= value; } }
        #endregion

        /// <summary>
        /// Enables or disables the thickness and exposure inputs together. The checkbox itself
        /// stays enabled so the user can turn the feature back on.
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
