/*
 * Presents print-profile settings held in WinForms controls as typed values and events for the
 * view interface. Each float property reads a NumericUpDown's decimal Value cast to float and
 * writes through ControlHelper.SetValue, while each bool property reads and writes a CheckBox's
 * Checked state directly. The custom events keep no delegate of their own: add and remove attach
 * the caller's handler straight to one or more control events, so a single subscription fires for
 * any control in its group. Two set-only properties switch groups of controls on or off together.
 */
using MiteZa.fui.Configuration.Dialogs.PrintProfile;
using System;
using System.Windows.Forms;

namespace FWinForms.ui
{
    public partial class PrintProfileView : FormBase, IPrintProfileView, IInteractive, IFormHost
    {
        public float SLASpeedAdaptiveLayersMax
        {
            get
            {
                // The explicit decimal-to-float cast cannot throw, since every decimal lies inside
                // float's range, but it rounds: a control showing 0.1 yields 0.1f, which is stored
                // as about 0.100000001.
                return (float)numericUpDownSLAAdaptiveMax.Value;
            }
            set
            {
                // The float is passed on unconverted; turning it into the control's decimal Value
                // is left to ControlHelper.SetValue, the same path every float setter in this file
                // takes.
                ControlHelper.SetValue(numericUpDownSLAAdaptiveMax, value);
            }
        }

        /// <summary>
        /// Its control also feeds SlaSpeedChanged, so a changed Value, whether it comes from the
        /// user or from code, reaches that event's subscribers.
        /// </summary>
        public float SLASpeedTravel
        {
            get
            {
                return (float)numericUpDownSLASpeedTravel.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownSLASpeedTravel, value);
            }
        }

        /// <summary>
        /// Spot size and wall thickness share SlaSpotOrWallSizeChanged, so a handler on that event
        /// cannot tell from the event alone which of the two changed, only from the sender.
        /// </summary>
        public float SLASpotSize
        {
            get
            {
                return (float)numericUpDownSLASpotsize.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownSLASpotsize, value);
            }
        }

        /// <summary>
        /// Unlike spot size and wall thickness, this control is wired to no event in this file, so
        /// its edits are seen only when the property is read.
        /// </summary>
        public float SLAWallOverlap
        {
            get
            {
                return (float)numericUpDownSLAWallOverlap.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownSLAWallOverlap, value);
            }
        }

        public float SLAWallThickness
        {
            get
            {
                return (float)numericUpDownSLAWallthickness.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownSLAWallthickness, value);
            }
        }

        /// <summary>
        /// This property and XYCompensationBottom back the two controls joined by XYOffsetChanged;
        /// the skip-supports checkbox below is not part of that event.
        /// </summary>
        public float XYCompensation
        {
            get
            {
                return (float)numericUpDownXYOffset.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownXYOffset, value);
            }
        }

        public float XYCompensationBottom
        {
            get
            {
                return (float)numericUpDownXYOffsetBottom.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownXYOffsetBottom, value);
            }
        }

        public bool XYCompensationSkipSupports
        {
            get
            {
                // No event in this file listens to this checkbox, so its state is only picked up
                // when the property is read.
                return checkBoxXYCompensationSkipSupports.Checked;
            }
            set
            {
                // Assigning Checked raises the CheckBox's CheckedChanged only when the new value
                // differs from the current one.
                checkBoxXYCompensationSkipSupports.Checked = value;
            }
        }

        /// <summary>
        /// Its control is the only source of ZBleedChanged; the ignore-bottom checkbox below does
        /// not raise that event.
        /// </summary>
        public float ZBleedCorrection
        {
            get
            {
                return (float)numericUpDownZBleed.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZBleed, value);
            }
        }

        public bool ZBleedIgnoreBottom
        {
            get
            {
                return checkBoxZBleedIgnoreVerticesOnBuildPlatform.Checked;
            }
            set
            {
                checkBoxZBleedIgnoreVerticesOnBuildPlatform.Checked = value;
            }
        }

        /// <summary>
        /// The four lift distances map to numbered controls: no suffix is the normal lift, 2 the
        /// fast lift, 3 the slow retract and 4 the fast retract.
        /// </summary>
        public float ZLiftDistance
        {
            get
            {
                return (float)numericUpDownZLiftDistance.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZLiftDistance, value);
            }
        }

        public float ZLiftDistanceFast
        {
            get
            {
                return (float)numericUpDownZLiftDistance2.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZLiftDistance2, value);
            }
        }

        /// <summary>
        /// Its control, numericUpDownZLiftDistance3, is not in the DLPSpeedDistanceChanged list, so
        /// changing this value alone does not notify that event's subscribers.
        /// </summary>
        public float ZLiftDistanceRetractSlow
        {
            get
            {
                return (float)numericUpDownZLiftDistance3.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZLiftDistance3, value);
            }
        }

        public float ZLiftDistanceRetractFast
        {
            get
            {
                return (float)numericUpDownZLiftDistance4.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZLiftDistance4, value);
            }
        }

        /// <summary>
        /// The bottom-layer distances use the Bottom, Bottom2, Bottom3 and Bottom4 controls in the
        /// same order as the normal-layer distances above.
        /// </summary>
        public float ZLiftDistanceBottom
        {
            get
            {
                return (float)numericUpDownZLiftDistanceBottom.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZLiftDistanceBottom, value);
            }
        }

        public float ZLiftDistanceFastBottom
        {
            get
            {
                return (float)numericUpDownZLiftDistanceBottom2.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZLiftDistanceBottom2, value);
            }
        }

        /// <summary>
        /// As with the normal slow retract, numericUpDownZLiftDistanceBottom3 is not in the
        /// DLPSpeedDistanceChanged list.
        /// </summary>
        public float ZLiftDistanceRetractSlowBottom
        {
            get
            {
                return (float)numericUpDownZLiftDistanceBottom3.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZLiftDistanceBottom3, value);
            }
        }

        public float ZLiftDistanceRetractFastBottom
        {
            get
            {
                return (float)numericUpDownZLiftDistanceBottom4.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZLiftDistanceBottom4, value);
            }
        }

        /// <summary>
        /// Lift and retract speeds each come as a plain and a fast control, the fast one carrying
        /// the 2 suffix, and all eight speed controls feed DLPSpeedDistanceChanged.
        /// </summary>
        public float ZLiftSpeed
        {
            get
            {
                return (float)numericUpDownZLiftSpeed.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZLiftSpeed, value);
            }
        }

        public float ZLiftSpeedFast
        {
            get
            {
                return (float)numericUpDownZLiftSpeed2.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZLiftSpeed2, value);
            }
        }

        public float ZLiftSpeedBottom
        {
            get
            {
                return (float)numericUpDownZLiftSpeedbottom.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZLiftSpeedbottom, value);
            }
        }

        public float ZLiftSpeedFastBottom
        {
            get
            {
                return (float)numericUpDownZLiftSpeedbottom2.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZLiftSpeedbottom2, value);
            }
        }

        /// <summary>
        /// Although its name begins with ZLiftSpeed, this property maps to the retract-speed
        /// control, not to a lift-speed one.
        /// </summary>
        public float ZLiftSpeedRetract
        {
            get
            {
                return (float)numericUpDownZRetractSpeed.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZRetractSpeed, value);
            }
        }

        public float ZLiftSpeedRetractFast
        {
            get
            {
                return (float)numericUpDownZRetractSpeed2.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZRetractSpeed2, value);
            }
        }

        public float ZLiftSpeedRetractBottom
        {
            get
            {
                return (float)numericUpDownZRetractSpeedBottom.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZRetractSpeedBottom, value);
            }
        }

        public float ZLiftSpeedRetractFastBottom
        {
            get
            {
                return (float)numericUpDownZRetractSpeedBottom2.Value;
            }
            set
            {
                ControlHelper.SetValue(numericUpDownZRetractSpeedBottom2, value);
            }
        }

        /// <summary>
        /// Each subscription is attached to the ValueChanged of all fourteen listed controls, so
        /// one edit raises it once, with the changed NumericUpDown as sender rather than this form.
        /// </summary>
        public event EventHandler DLPSpeedDistanceChanged
        {
            // Subscribing the same handler twice attaches it twice to every control, so each edit
            // then calls it twice until it has been removed twice.
            add
            {
                numericUpDownZLiftDistance.ValueChanged += value;
                numericUpDownZLiftDistance2.ValueChanged += value;
                numericUpDownZLiftDistance4.ValueChanged += value;
                numericUpDownZLiftDistanceBottom.ValueChanged += value;
                numericUpDownZLiftDistanceBottom2.ValueChanged += value;
                numericUpDownZLiftDistanceBottom4.ValueChanged += value;
                numericUpDownZLiftSpeed.ValueChanged += value;
                numericUpDownZLiftSpeed2.ValueChanged += value;
                numericUpDownZLiftSpeedbottom.ValueChanged += value;
                numericUpDownZLiftSpeedbottom2.ValueChanged += value;
                numericUpDownZRetractSpeed.ValueChanged += value;
                numericUpDownZRetractSpeed2.ValueChanged += value;
                numericUpDownZRetractSpeedBottom.ValueChanged += value;
                numericUpDownZRetractSpeedBottom2.ValueChanged += value;
            }
            // Remove has to list exactly the same controls as add; a control left out here would
            // keep calling the handler after its subscriber has unsubscribed.
            remove
            {
                numericUpDownZLiftDistance.ValueChanged -= value;
                numericUpDownZLiftDistance2.ValueChanged -= value;
                numericUpDownZLiftDistance4.ValueChanged -= value;
                numericUpDownZLiftDistanceBottom.ValueChanged -= value;
                numericUpDownZLiftDistanceBottom2.ValueChanged -= value;
                numericUpDownZLiftDistanceBottom4.ValueChanged -= value;
                numericUpDownZLiftSpeed.ValueChanged -= value;
                numericUpDownZLiftSpeed2.ValueChanged -= value;
                numericUpDownZLiftSpeedbottom.ValueChanged -= value;
                numericUpDownZLiftSpeedbottom2.ValueChanged -= value;
                numericUpDownZRetractSpeed.ValueChanged -= value;
                numericUpDownZRetractSpeed2.ValueChanged -= value;
                numericUpDownZRetractSpeedBottom.ValueChanged -= value;
                numericUpDownZRetractSpeedBottom2.ValueChanged -= value;
            }
        }

        /// <summary>
        /// Subscribers are handed straight to the button's Click, so the sender they receive is the
        /// button itself.
        /// </summary>
        public event EventHandler ButtonCalculateExposureClick
        {
            add
            {
                buttonCalculateExposure.Click += value;
            }
            remove
            {
                buttonCalculateExposure.Click -= value;
            }
        }

        /// <summary>
        /// SelectedIndexChanged fires when the selected index changes, both on user selection and
        /// when code sets the selection.
        /// </summary>
        public event EventHandler AntiAliasingChanged
        {
            add
            {
                comboBoxAntiAliasing.SelectedIndexChanged += value;
            }
            remove
            {
                comboBoxAntiAliasing.SelectedIndexChanged -= value;
            }
        }

        public event EventHandler CurveReductionChanged
        {
            add
            {
                numericUpDownCurveReduction.ValueChanged += value;
            }
            remove
            {
                numericUpDownCurveReduction.ValueChanged -= value;
            }
        }

        /// <summary>
        /// Only the layer-height control raises this event, once per change of its Value.
        /// </summary>
        public event EventHandler LayerThicknessChanged
        {
            add
            {
                numericUpDownLayerheight.ValueChanged += value;
            }
            remove
            {
                numericUpDownLayerheight.ValueChanged -= value;
            }
        }

        /// <summary>
        /// Clicks on panelColor are forwarded as they are; the view itself takes no action on them.
        /// </summary>
        public event EventHandler PanelColorClick
        {
            add
            {
                panelColor.Click += value;
            }
            remove
            {
                panelColor.Click -= value;
            }
        }

        /// <summary>
        /// Covers the percentage and wall-thickness dimming controls but not the skip-bottom-layers
        /// control, which only DimmingEnabled touches.
        /// </summary>
        public event EventHandler PixelDimmingChanged
        {
            add
            {
                numericUpDownPercentageDimming.ValueChanged += value;
                numericUpDownPixelDimmingWallThickness.ValueChanged += value;
            }
            remove
            {
                numericUpDownPercentageDimming.ValueChanged -= value;
                numericUpDownPixelDimmingWallThickness.ValueChanged -= value;
            }
        }

        /// <summary>
        /// One EventHandler serves two kinds of source, the three axis ValueChanged events and the
        /// checkbox's CheckedChanged. Nothing in this file ties the checkbox to ShrinkageEnabled,
        /// so enabling the axis controls is left to whoever handles this event.
        /// </summary>
        public event EventHandler ShrinkageChanged
        {
            add
            {
                numericUpDownShrinkageX.ValueChanged += value;
                numericUpDownShrinkageY.ValueChanged += value;
                numericUpDownShrinkageZ.ValueChanged += value;
                checkBoxShrinkageCorrection.CheckedChanged += value;
            }
            remove
            {
                numericUpDownShrinkageX.ValueChanged -= value;
                numericUpDownShrinkageY.ValueChanged -= value;
                numericUpDownShrinkageZ.ValueChanged -= value;
                checkBoxShrinkageCorrection.CheckedChanged -= value;
            }
        }

        /// <summary>
        /// Two of its controls, the normal and bottom SLA speeds, have no property in this file;
        /// only the travel speed is exposed here.
        /// </summary>
        public event EventHandler SlaSpeedChanged
        {
            add
            {
                numericUpDownSLASpeedTravel.ValueChanged += value;
                numericUpDownSLASpeedbottom.ValueChanged += value;
                numericUpDownSLASpeednormal.ValueChanged += value;
            }
            remove
            {
                numericUpDownSLASpeedTravel.ValueChanged -= value;
                numericUpDownSLASpeedbottom.ValueChanged -= value;
                numericUpDownSLASpeednormal.ValueChanged -= value;
            }
        }

        /// <summary>
        /// Both sources are ValueChanged events, so the handler gets whichever of the two controls
        /// changed as sender.
        /// </summary>
        public event EventHandler SlaSpotOrWallSizeChanged
        {
            add
            {
                numericUpDownSLASpotsize.ValueChanged += value;
                numericUpDownSLAWallthickness.ValueChanged += value;
            }
            remove
            {
                numericUpDownSLASpotsize.ValueChanged -= value;
                numericUpDownSLAWallthickness.ValueChanged -= value;
            }
        }

        public event EventHandler XYOffsetChanged
        {
            add
            {
                numericUpDownXYOffset.ValueChanged += value;
                numericUpDownXYOffsetBottom.ValueChanged += value;
            }
            remove
            {
                numericUpDownXYOffset.ValueChanged -= value;
                numericUpDownXYOffsetBottom.ValueChanged -= value;
            }
        }

        /// <summary>
        /// The ZBleed control is this event's only source; the checkbox for vertices on the build
        /// platform raises nothing here.
        /// </summary>
        public event EventHandler ZBleedChanged
        {
            add
            {
                numericUpDownZBleed.ValueChanged += value;
            }
            remove
            {
                numericUpDownZBleed.ValueChanged -= value;
            }
        }
        /// <summary>
        /// Set-only: it toggles the three axis controls but leaves checkBoxShrinkageCorrection
        /// enabled, so the checkbox can still be changed while the axes are disabled, and disabled
        /// controls keep their current Value.
        /// </summary>
        public bool ShrinkageEnabled
        {
            set
            {
                numericUpDownShrinkageX.Enabled = value;
                numericUpDownShrinkageY.Enabled = value;
                numericUpDownShrinkageZ.Enabled = value;
            }
        }

        /// <summary>
        /// Set-only: it toggles the skip-bottom-layers and wall-thickness controls, while
        /// numericUpDownPercentageDimming stays editable, and the values in the disabled controls
        /// are kept.
        /// </summary>
        public bool DimmingEnabled
        {
            set
            {
                numericUpDownPixelDimmingSkipBottomLayers.Enabled = value;
                numericUpDownPixelDimmingWallThickness.Enabled = value;
            }
        }


    }
}
