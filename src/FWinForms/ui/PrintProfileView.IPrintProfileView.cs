/*
 * Implements the print-profile dialog's view interface on top of WinForms controls, so a caller
 * can read and write profile settings as plain ints, floats, bools and strings without touching
 * the controls. Each property maps onto one control, or onto a fixed group of controls:
 * NumericUpDown values are cast from decimal, and writes go through ControlHelper. Write-only
 * members push hint text into labels and convert SkiaSharp bitmaps into picture boxes. Visibility
 * setters either hide group boxes or remove whole tab pages. The two-stage event forwards the
 * checkbox's own CheckedChanged subscription.
 */
using System;
using SkiaSharp;

namespace FWinForms.ui;

public partial class PrintProfileView : FormBase, MiteZa.fui.Configuration.Dialogs.PrintProfile.IPrintProfileView, IInteractive, IFormHost {
	/// <summary>
	/// Integer getters cast the control's decimal Value, which truncates any fraction (for example,
	/// 2.7 reads back as 2); the setter leaves range handling to ControlHelper.SetNumericValue.
	/// </summary>
	public int RestTimeAfterLiftBottom {
		get => ( int )numericUpDownRestTimeAfterLiftBottom.Value;
		set => ControlHelper.SetNumericValue( numericUpDownRestTimeAfterLiftBottom, value );
	}

	public int TransitionLayers {
		get => ( int )numericUpDownTransitionLayers.Value;
		set => ControlHelper.SetNumericValue( numericUpDownTransitionLayers, value );
	}

	public int ExposureTime {
		get => ( int )numericUpDownExposureTime.Value;
		set => ControlHelper.SetNumericValue( numericUpDownExposureTime, value );
	}

	public int ExposureTimeBottom {
		get => ( int )numericUpDownExposureTimeBottom.Value;
		set => ControlHelper.SetNumericValue( numericUpDownExposureTimeBottom, value );
	}

	/// <summary>
	/// Writing a value that differs from the current state raises CheckedChanged, so
	/// TwoStageChanged subscribers also fire on programmatic changes and not only on user clicks.
	/// </summary>
	public bool TwoStageLifting {
		get => checkBoxTwoStageMovement.Checked;
		set => checkBoxTwoStageMovement.Checked = value;
	}

	/// <summary>
	/// Write-only: this shows or hides the extra lift distance, lift speed and retract speed inputs
	/// without changing TwoStageLifting itself, so a caller has to keep the two in step.
	/// </summary>
	public bool TwoStageLiftingVisible {
		set {
			numericUpDownZLiftDistance2.Visible = value;
			numericUpDownZLiftDistance3.Visible = value;
			numericUpDownZLiftDistance4.Visible = value;
			numericUpDownZLiftDistanceBottom2.Visible = value;
			numericUpDownZLiftDistanceBottom3.Visible = value;
			numericUpDownZLiftDistanceBottom4.Visible = value;
			numericUpDownZLiftSpeed2.Visible = value;
			numericUpDownZRetractSpeed2.Visible = value;
			numericUpDownZLiftSpeedbottom2.Visible = value;
			numericUpDownZRetractSpeedBottom2.Visible = value;
			label43.Visible = value;
			label44.Visible = value;
		}
	}

	/// <summary>
	/// Handlers are attached directly to the checkbox, so the sender they receive is the checkbox
	/// and not this form.
	/// </summary>
	public event EventHandler TwoStageChanged {
		add => checkBoxTwoStageMovement.CheckedChanged += value;
		remove => checkBoxTwoStageMovement.CheckedChanged -= value;
	}

	/// <summary>
	/// Every image setter converts the SkiaSharp bitmap through ControlHelper.ToBitmap2 before
	/// assigning it, because a PictureBox cannot display an SKBitmap.
	/// </summary>
	public SKBitmap DescImageBottomLayers {
		set => pictureBoxBottomLayers.Image = ControlHelper.ToBitmap2( value );
	}

	public SKBitmap DescImageNormalLayers {
		set => pictureBoxNormalLayers.Image = ControlHelper.ToBitmap2( value );
	}

	/// <summary>
	/// Hint setters are write-only and only replace label text; they do no formatting here.
	/// </summary>
	public string HintShrinkagePctX {
		set => labelXpct.Text = value;
	}

	public string HintShrinkagePctY {
		set => labelYpct.Text = value;
	}

	public string HintShrinkagePctZ {
		set => labelZpct.Text = value;
	}

	public string HintSlaSpeedBottom {
		set => label82.Text = value;
	}

	public string HintSlaSpeedLayers {
		set => label83.Text = value;
	}

	public string HintSlaspeedTravel {
		set => label84.Text = value;
	}

	public string HintSlaWallThicknessPreview {
		set => labelSlaNrOfWalls.Text = value;
	}

	public SKBitmap Image {
		set => pictureBoxProfileImage.Image = ControlHelper.ToBitmap2( value );
	}

	public SKBitmap ImageAntiAliasing {
		set => pictureBoxAntiAliasing.Image = ControlHelper.ToBitmap2( value );
	}

	public SKBitmap ImageCurveReduction {
		set => pictureBoxCurveReduction.Image = ControlHelper.ToBitmap2( value );
	}

	public SKBitmap ImagePixelDimming {
		set => pictureBoxPixelDimming.Image = ControlHelper.ToBitmap2( value );
	}

	public SKBitmap ImageShrinkage {
		set => pictureBoxXYZShrinkage.Image = ControlHelper.ToBitmap2( value );
	}

	public SKBitmap ImageXYOffset {
		set => pictureBoxXYOffset.Image = ControlHelper.ToBitmap2( value );
	}

	public SKBitmap ImageZBleed {
		set => pictureBoxZBleed.Image = ControlHelper.ToBitmap2( value );
	}

	/// <summary>
	/// Float properties read through a decimal-to-float cast and write through
	/// SetNumericValueFromFloat, so what reads back is limited by the control's decimal precision.
	/// </summary>
	public float LayerThickness {
		get => ( float )numericUpDownLayerheight.Value;
		set => ControlHelper.SetNumericValueFromFloat( numericUpDownLayerheight, value );
	}

	public float PixelDimmingPct {
		get => ( float )numericUpDownPercentageDimming.Value;
		set => ControlHelper.SetNumericValueFromFloat( numericUpDownPercentageDimming, value );
	}

	public int PixelDimmingSkipBottomLayers {
		get => ( int )numericUpDownPixelDimmingSkipBottomLayers.Value;
		set => ControlHelper.SetNumericValue( numericUpDownPixelDimmingSkipBottomLayers, value );
	}

	public float PixelDimmingWallThickness {
		get => ( float )numericUpDownPixelDimmingWallThickness.Value;
		set => ControlHelper.SetNumericValueFromFloat( numericUpDownPixelDimmingWallThickness, value );
	}

	/// <summary>
	/// The profile name is the raw text-box content, so it may be empty or contain surrounding
	/// whitespace.
	/// </summary>
	public string PName {
		get => textBoxName.Text;
		set => textBoxName.Text = value;
	}

	/// <summary>
	/// Tag holds the requested bool alongside Visible, because Visible reads false whenever a
	/// parent control is hidden and so cannot report the requested state on its own; both
	/// anti-aliasing group boxes are switched together.
	/// </summary>
	public bool SectionAntiAlisingVisible {
		set {
			groupBoxAntiAliasing.Visible = value;
			groupBoxAntiAliasing.Tag = value;
			groupBoxAa3d.Visible = value;
			groupBoxAa3d.Tag = value;
		}
	}

	public bool SectionCurveReductionVisible {
		set {
			groupBoxCurveReduction.Visible = value;
			groupBoxCurveReduction.Tag = value;
		}
	}

	/// <summary>
	/// Tab-section setters only ever remove a page: passing true does nothing, so a page removed
	/// earlier is not restored. RemoveByKey does nothing when the key is absent, so a repeated
	/// false is harmless.
	/// </summary>
	public bool SectionCustomVisible {
		set {
			if ( !value ) {
				tabControl1.TabPages.RemoveByKey( StringTable.GetString( -1394867367 ) );
			}
		}
	}

	public bool SectionDLPVisible {
		set {
			if ( !value ) {
				tabControl1.TabPages.RemoveByKey( StringTable.GetString( -1394815933 ) );
			}
		}
	}

	public bool SectionPixeldimmingVisible {
		set {
			groupBoxPixelDimming.Visible = value;
			groupBoxPixelDimming.Tag = value;
		}
	}

	public bool SectionPostProcessingVisible {
		set {
			if ( !value ) {
				tabControl1.TabPages.RemoveByKey( StringTable.GetString( -1394842637 ) );
			}
		}
	}

	public bool SectionPreProcessingVisible {
		set {
			if ( !value ) {
				tabControl1.TabPages.RemoveByKey( StringTable.GetString( -1394867920 ) );
			}
		}
	}

	/// <summary>
	/// Like the other group-box sections, this mirrors the value into Tag so the requested state
	/// survives while a parent is hidden.
	/// </summary>
	public bool SectionShrinkageVisible {
		set {
			groupBoxShrinkage.Visible = value;
			groupBoxShrinkage.Tag = value;
		}
	}

	public bool SectionSLAVisible {
		set {
			if ( !value ) {
				tabControl1.TabPages.RemoveByKey( StringTable.GetString( -1394841742 ) );
			}
		}
	}

	public bool SectionXYOffsetVisible {
		set {
			groupBoxXYOffset.Visible = value;
			groupBoxXYOffset.Tag = value;
		}
	}

	public bool SectionZBleedVisible {
		set {
			groupBoxZBleed.Visible = value;
			groupBoxZBleed.Tag = value;
		}
	}

	/// <summary>
	/// This only reflects the checkbox; the scale inputs below stay editable whatever its state.
	/// </summary>
	public bool ShrinkageScaleCorrection {
		get => checkBoxShrinkageCorrection.Checked;
		set => checkBoxShrinkageCorrection.Checked = value;
	}

	public float ShrinkageScaleX {
		get => ( float )numericUpDownShrinkageX.Value;
		set => ControlHelper.SetNumericValueFromFloat( numericUpDownShrinkageX, value );
	}

	public float ShrinkageScaleY {
		get => ( float )numericUpDownShrinkageY.Value;
		set => ControlHelper.SetNumericValueFromFloat( numericUpDownShrinkageY, value );
	}

	public float ShrinkageScaleZ {
		get => ( float )numericUpDownShrinkageZ.Value;
		set => ControlHelper.SetNumericValueFromFloat( numericUpDownShrinkageZ, value );
	}

	public bool SLACornerSmoothing {
		get => checkBoxSLASmoothCorners.Checked;
		set => checkBoxSLASmoothCorners.Checked = value;
	}

	public bool SLAHatchSmoothing {
		get => checkBoxSLASmoothHatches.Checked;
		set => checkBoxSLASmoothHatches.Checked = value;
	}

	public float SLAInfillPct {
		get => ( float )numericUpDownSLAInfillpct.Value;
		set => ControlHelper.SetNumericValueFromFloat( numericUpDownSLAInfillpct, value );
	}

	public float SLAInfillPctTopBottomSkin {
		get => ( float )numericUpDownSLAInfillTopBottomPct.Value;
		set => ControlHelper.SetNumericValueFromFloat( numericUpDownSLAInfillTopBottomPct, value );
	}

	/// <summary>
	/// The bottom-layer count truncates like the other integer properties.
	/// </summary>
	public int SLANrOfBottomLayers {
		get => ( int )numericUpDownSLABottomLayers.Value;
		set => ControlHelper.SetNumericValue( numericUpDownSLABottomLayers, value );
	}

	public float SLASpeedBottom {
		get => ( float )numericUpDownSLASpeedbottom.Value;
		set => ControlHelper.SetNumericValueFromFloat( numericUpDownSLASpeedbottom, value );
	}

	public float SLASpeedNormal {
		get => ( float )numericUpDownSLASpeednormal.Value;
		set => ControlHelper.SetNumericValueFromFloat( numericUpDownSLASpeednormal, value );
	}

	/// <summary>
	/// The adaptive minimum speed is stored independently of SLASpeedNormal; nothing here keeps the
	/// two values in any order.
	/// </summary>
	public float SLASpeedAdaptiveLayersMin {
		get => ( float )numericUpDownSLAAdaptiveMin.Value;
		set => ControlHelper.SetNumericValueFromFloat( numericUpDownSLAAdaptiveMin, value );
	}
}
