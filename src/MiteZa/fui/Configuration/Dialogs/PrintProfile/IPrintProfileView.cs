/*
 * Describes the print profile dialog to whatever code drives it. Read-write properties carry
 * profile values in both directions. Set-only members such as images, hints, visibility and
 * enabled flags can only be pushed into the dialog. Events report user edits or clicks so the
 * driving code can respond, for example by refreshing a preview image or enabling dependent
 * fields. Many settings come in pairs, with a Bottom variant for the bottom layers.
 */
using MiteZa.fsettings;
using SkiaSharp;
using System;

namespace MiteZa.fui.Configuration.Dialogs.PrintProfile
{
    /// <summary>
    /// Besides its own members, the view inherits everything from IInteractive and IFormHost.
    /// </summary>
    public interface IPrintProfileView : IInteractive, IFormHost
    {
        /// <summary>
        /// Write-only, so the bitmap shown cannot be read back through this interface.
        /// </summary>
        SKBitmap Image { set; }
        string PName { get; set; }
        float LayerThickness { get; set; }
        /// <summary>
        /// Follows a pattern used through this interface: a toggle value, an event raised when it
        /// changes, and a write-only Enabled flag for the dependent fields.
        /// </summary>
        bool AdaptiveLayerThickness { get; set; }
        event EventHandler AdaptiveLayerThicknessChanged;
        bool AdaptiveLayerThicknessEnabled { set; }
        float AdaptiveLayerThicknessMin { get; set; }
        float AdaptiveLayerThicknessMax { get; set; }
        bool AdaptiveLayerThicknessSkipBottomLayers { get; set; }
        /// <summary>
        /// The adaptive exposure limits below are int, while the adaptive thickness limits above
        /// are float.
        /// </summary>
        AdaptiveLayerExposureType AdaptiveLayerExposureType { get; set; }
        int AdaptiveLayerExposureMin { get; set; }
        int AdaptiveLayerExposureMax { get; set; }
        float Cost { get; set; }
        float Density { get; set; }
        string CostCurrency { get; set; }
        string Color { get; set; }
        /// <summary>
        /// Each correction section pairs its values with a SectionXVisible flag, an ImageX preview,
        /// and an XChanged event further down.
        /// </summary>
        float ZBleedCorrection { get; set; }
        bool ZBleedIgnoreBottom { get; set; }
        bool ShrinkageScaleCorrection { get; set; }
        float ShrinkageScaleX { get; set; }
        float ShrinkageScaleY { get; set; }
        float ShrinkageScaleZ { get; set; }
        /// <summary>
        /// XYCompensationBottom is the bottom-layer counterpart of XYCompensation.
        /// </summary>
        float XYCompensation { get; set; }
        float XYCompensationBottom { get; set; }
        bool XYCompensationTransitionLayers { get; set; }
        bool XYCompensationSkipSupports { get; set; }
        /// <summary>
        /// The anti-aliasing level uses the AntiAliasing enum, whose stored values are 0 to 3.
        /// </summary>
        AntiAliasing AntiAliasing { get; set; }
        bool AntiAliasing3d { get; set; }
        float CurveReductionEpsilon { get; set; }
        float PixelDimmingWallThickness { get; set; }
        float PixelDimmingPct { get; set; }
        int PixelDimmingSkipBottomLayers { get; set; }
        /// <summary>
        /// The SLA group holds the spot and wall sizes, infill, speeds and bottom-layer count.
        /// SlaSpotOrWallSizeChanged and SlaSpeedChanged report edits to it.
        /// </summary>
        float SLASpotSize { get; set; }
        float SLAWallThickness { get; set; }
        float SLAWallOverlap { get; set; }
        bool SLACornerSmoothing { get; set; }
        bool SLAHatchSmoothing { get; set; }
        float SLAInfillPct { get; set; }
        float SLAInfillPctTopBottomSkin { get; set; }
        float SLASpeedBottom { get; set; }
        float SLASpeedNormal { get; set; }
        float SLASpeedTravel { get; set; }
        int SLANrOfBottomLayers { get; set; }
        float SLASpeedAdaptiveLayersMin { get; set; }
        float SLASpeedAdaptiveLayersMax { get; set; }
        /// <summary>
        /// Exposure and off times are ints, unlike the float lift distances and speeds.
        /// </summary>
        int ExposureTime { get; set; }
        int ExposureTimeBottom { get; set; }
        int ExposureNrOfBottomLayers { get; set; }
        int ExposureOffTimeBetweenLayers { get; set; }
        int ExposureOffTimeBetweenLayersBottom { get; set; }
        /// <summary>
        /// A toggle paired with the int AverageLayerTime that follows it.
        /// </summary>
        bool AverageLayerTimeAsOverridePrintTime { get; set; }
        int AverageLayerTime { get; set; }
        /// <summary>
        /// Lift distances come in normal, fast, retract slow and retract fast forms, each with a
        /// Bottom variant. That makes eight properties.
        /// </summary>
        float ZLiftDistance { get; set; }
        float ZLiftDistanceFast { get; set; }
        float ZLiftDistanceRetractSlow { get; set; }
        float ZLiftDistanceRetractFast { get; set; }
        float ZLiftDistanceBottom { get; set; }
        float ZLiftDistanceFastBottom { get; set; }
        float ZLiftDistanceRetractSlowBottom { get; set; }
        float ZLiftDistanceRetractFastBottom { get; set; }
        /// <summary>
        /// Lift speeds mirror the distances, again as eight properties with Bottom variants.
        /// </summary>
        float ZLiftSpeed { get; set; }
        float ZLiftSpeedFast { get; set; }
        float ZLiftSpeedBottom { get; set; }
        float ZLiftSpeedFastBottom { get; set; }
        float ZLiftSpeedRetract { get; set; }
        float ZLiftSpeedRetractFast { get; set; }
        float ZLiftSpeedRetractBottom { get; set; }
        float ZLiftSpeedRetractFastBottom { get; set; }
        /// <summary>
        /// Read-write toggle. TwoStageLiftingVisible can only be set, and TwoStageChanged reports
        /// when the user flips it.
        /// </summary>
        bool TwoStageLifting { get; set; }
        bool TwoStageLiftingVisible { set; }
        event EventHandler TwoStageChanged;
        event EventHandler DLPSpeedDistanceChanged;
        /// <summary>
        /// Write-only description images for the bottom and normal layer sections.
        /// </summary>
        SKBitmap DescImageBottomLayers { set; }
        SKBitmap DescImageNormalLayers { set; }
        /// <summary>
        /// The five custom values line up by number with the CustomNVisible and CustomNName setters
        /// below. Custom3 in one group goes with Custom3 in the others.
        /// </summary>
        float CustomSetting1 { get; set; }
        float CustomSetting2 { get; set; }
        float CustomSetting3 { get; set; }
        float CustomSetting4 { get; set; }
        float CustomSetting5 { get; set; }
        /// <summary>
        /// Write-only visibility, one flag for each custom value.
        /// </summary>
        bool Custom1Visible { set; }
        bool Custom2Visible { set; }
        bool Custom3Visible { set; }
        bool Custom4Visible { set; }
        bool Custom5Visible { set; }
        /// <summary>
        /// Write-only caption, one for each custom value.
        /// </summary>
        string Custom1Name { set; }
        string Custom2Name { set; }
        string Custom3Name { set; }
        string Custom4Name { set; }
        string Custom5Name { set; }
        /// <summary>
        /// Write-only flags that show or hide whole sections of the dialog.
        /// </summary>
        bool SectionPreProcessingVisible { set; }
        bool SectionPostProcessingVisible { set; }
        bool SectionDLPVisible { set; }
        bool SectionSLAVisible { set; }
        bool SectionCustomVisible { set; }
        bool SectionZBleedVisible { set; }
        bool SectionShrinkageVisible { set; }
        bool SectionAntiAlisingVisible { set; }
        bool SectionCurveReductionVisible { set; }
        bool SectionXYOffsetVisible { set; }
        bool SectionPixeldimmingVisible { set; }
        /// <summary>
        /// These two events are clicks. The events after them report edits to one setting group
        /// each.
        /// </summary>
        event EventHandler ButtonCalculateExposureClick;
        event EventHandler PanelColorClick;
        event EventHandler LayerThicknessChanged;
        event EventHandler SlaSpotOrWallSizeChanged;
        event EventHandler SlaSpeedChanged;
        event EventHandler XYOffsetChanged;
        event EventHandler AntiAliasingChanged;
        event EventHandler CurveReductionChanged;
        event EventHandler PixelDimmingChanged;
        event EventHandler ZBleedChanged;
        event EventHandler ShrinkageChanged;

        /// <summary>
        /// Write-only hint texts shown beside the related inputs.
        /// </summary>
        string HintSlaWallThicknessPreview { set; }
        SKBitmap ImageXYOffset { set; }
        SKBitmap ImageAntiAliasing { set; }
        SKBitmap ImageCurveReduction { set; }
        SKBitmap ImagePixelDimming { set; }
        SKBitmap ImageZBleed { set; }
        SKBitmap ImageShrinkage { set; }
        string HintShrinkagePctZ { set; }
        string HintShrinkagePctX { set; }
        string HintShrinkagePctY { set; }
        string HintSlaSpeedBottom { set; }
        string HintSlaSpeedLayers { set; }
        string HintSlaspeedTravel { set; }
        string HintXYCompensation { set; }
        /// <summary>
        /// Write-only enabled flags for the shrinkage and dimming inputs.
        /// </summary>
        bool ShrinkageEnabled { set; }
        bool DimmingEnabled { set; }
        /// <summary>
        /// Rest times before and after a lift, each with a bottom-layer variant, are read-write
        /// ints.
        /// </summary>
        int RestTimeBeforeLift { get; set; }
        int RestTimeBeforeLiftBottom { get; set; }
        int RestTimeAfterLift { get; set; }
        int RestTimeAfterLiftBottom { get; set; }
        int TransitionLayers { get; set; }
        /// <summary>
        /// The only method on the interface. It takes no arguments and returns nothing.
        /// </summary>
        void AlignUIAfterLoad();
    }
}
