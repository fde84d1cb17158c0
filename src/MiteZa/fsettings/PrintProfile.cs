/*
 * Holds one machine-bound set of print settings and turns them into template text, summary lines,
 * print-time estimates and preview bitmaps. A profile is built either with a machine id, which
 * fills a complete default set and a fresh id, or with no arguments, which leaves most values at
 * their type or initializer defaults for XmlSerializer to fill; SaveToXml writes the public
 * read/write properties back out the same way. ExpandPlaceholders, the summary methods and the two
 * time estimates only read properties, and besides the constructors SyncBottomRetractSpeed is the
 * only method that changes a setting on the profile it is called on. The static image builders
 * draw standalone illustrations from their arguments, while CreatePreviewImage feeds this
 * profile's own color and layer values into CreateLayerPreviewImage.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MiteZa.fsettings
{
    /// <summary>
    /// Every setting is a public get/set property of a value type, an enum or a string, which is
    /// what lets XmlSerializer in SaveToXml write all of them and lets CloneFor copy a profile with
    /// MemberwiseClone and end up with no state shared between the two.
    /// </summary>
    [Serializable]
    public sealed class PrintProfile
    {
        #region Properties that are serialized

        /// <summary>
        /// When true, GetDisplayName appends " - Default profile" and CreateLayerPreviewImage draws
        /// an extra badge in the top right corner; CloneFor always clears it on the copy so a clone
        /// never inherits the default role.
        /// </summary>
        public bool Default { get; set; } = false;

        /// <summary>
        /// Identity of the profile: the machine-id constructor and CloneFor assign a new Guid, and
        /// GetDisplayName falls back to its text form when the name is empty. The parameterless
        /// constructor leaves it at Guid.Empty until deserialization sets it.
        /// </summary>
        public System.Guid PId { get; set; }

        /// <summary>
        /// Ties the profile to one machine; CloneFor is the way to move a copy to another machine,
        /// since it replaces this id on the copy and leaves the source untouched.
        /// </summary>
        public System.Guid PMachineId { get; set; }

        /// <summary>
        /// Feeds {name} in ExpandPlaceholders, GetDisplayName, GetSafeFileName and the clone name
        /// in CloneFor. GetSafeFileName calls Replace on it, so it must be non-null there; the
        /// parameterless constructor does not set it.
        /// </summary>
        public string PName { get; set; }

        public bool PArchived { get; set; } = false;

        /// <summary>
        /// Cost is written into {cost} with two decimals and Density into {density} with six; the
        /// machine-id constructor sets 50 and 1.
        /// </summary>
        public float Cost { get; set; }

        public float Density { get; set; }
        /// <summary>
        /// Inserted unchanged into {costCurrency}; the machine-id constructor sets it to "€".
        /// </summary>
        public string CostCurrency { get; set; }

        /// <summary>
        /// Text that DrawingHelpers.ParseColor turns into the preview fill in both
        /// CreatePreviewImage and GetPreviewColor; it is also inserted as-is for {color}.
        /// </summary>
        public string Color { get; set; }

        #region general

        /// <summary>
        /// Stored in microns, per its command description and GetLayerThicknessMm, which divides by
        /// 1000: the default 50 becomes 0.05 mm. ExpandPlaceholders emits both forms, so templates
        /// can ask for either unit.
        /// </summary>
        [Command("Layer thickness", SettingsCategory.MachinePrintProfilesAdaptiveLayerHeight, "The layer thickness of your print in micron's", 0)]
        public float LayerThickness { get; set; }

        /// <summary>
        /// Switches CreatePreviewImage from showing the single thickness to showing the min and max
        /// bounds, and adds the green-to-red bar at the right edge of the preview.
        /// </summary>
        [Command("Adaptive layer thickness", SettingsCategory.MachinePrintProfilesAdaptiveLayerHeight, "This toggles adaptive layer thickness on/off. With adaptive layer thickness turned on the software will vary the layer thickness according to the surface normal of your model. On very shallow parts it will create thinner layers then on steep parts. This possibly reduce stair stepping on your model and at the same time speed up the print in non-important area's like supports. Depending on your printers hardware/software configuration this might or might not work. Use with caution. If you are not sure, do a dry run first.", 1)]
        public bool AdaptiveLayerThickness { get; set; } = false;

        /// <summary>
        /// One command entry covers both bounds; this minimum and the maximum below are the two
        /// numbers the adaptive preview prints, in the top and middle bands.
        /// </summary>
        [Command("Min/max layer thickness", SettingsCategory.MachinePrintProfilesAdaptiveLayerHeight, "Using adaptive layer thickness these values set the bounds for the layer thickness", 2)]
        public float AdaptiveLayerThicknessMin { get; set; } = 10;

        public float AdaptiveLayerThicknessMax { get; set; } = 100;

        [Command("Skip bottom layers", SettingsCategory.MachinePrintProfilesAdaptiveLayerHeight, "Skip variable layer height in the bottom layers set in your print profile. This will use the default layer thickness and exposure time set for bottom layers for the amount of bottom layers defined.", 3)]
        public bool AdaptiveLayerThicknessSkipBottomLayers { get; set; } = true;

        /// <summary>
        /// Defaults to Linear when a profile is deserialized or built with either constructor,
        /// since neither constructor overrides the initializer.
        /// </summary>
        [Command("Exposure calculation", SettingsCategory.MachinePrintProfilesAdaptiveLayerHeight, "There are 3 ways to calculate the exposure when using adaptive layer height. Which one to use depends on your usage scenario. <br><br>1. None: the default exposure setting is taken for each of the layers<br>2. Linear: a linear interpolation is done between the min/max values set below this setting in the interface. The thinnest layer will get min exposure, the thickest will get max exposure<br>3. Exponential: an exact calculation is done based under the saved settings under 'calculate exposure' in the exposure tab. This requiresknowing a lot of technical details about your machine and is usually only suited for industrial users.", 4)]
        public AdaptiveLayerExposureType AdaptiveLayerExposureType { get; set; } = AdaptiveLayerExposureType.Linear;

        /// <summary>
        /// This command entry carries the general notes text, while the property itself and the
        /// maximum below hold the exposure range with initializer defaults 2000 and 6000.
        /// </summary>
        [Command("Other notes about adaptive layer thickness", SettingsCategory.MachinePrintProfilesAdaptiveLayerHeight, "<ol><li>With adaptive layer thickness on the image of the print profile indicates the min/max value.</li><li>When switching to a profile with adaptive layer thickness the 3d view automatically calculates. Any other part manipulation requires the user to click the 'refresh' icon on top of the slice trackbar. </li><li>Before slicing the adaptive layer calculation is repeated, to make sure slices correspond with part/support state.</ol>", 5)]
        public int AdaptiveLayerExposureMin { get; set; } = 2000;

        public int AdaptiveLayerExposureMax { get; set; } = 6000;

        #endregion general

        #region exposure

        /// <summary>
        /// Milliseconds: GetExposureSummary shows it with " ms", and ExpandPlaceholders emits it
        /// both divided by 1000 and raw, so 4000 becomes "4.000000" for {exposureTime} and "4000"
        /// for {exposureTime_ms}.
        /// </summary>
        [Command("Exposure time", SettingsCategory.MachinePrintProfilesDLP, "This is the default exposure time for each layer. If you know your materials parameters you can calculate it with the calculate button", 0)]
        public int ExposureTime { get; set; }

        /// <summary>
        /// Replaces ExposureTime for every layer whose zero-based index is below
        /// ExposureNrOfBottomLayers in both time estimates; the machine-id constructor sets 10000
        /// ms.
        /// </summary>
        [Command("Exposure time bottom", SettingsCategory.MachinePrintProfilesDLP, "This the bottom layers exposure time.", 0)]
        public int ExposureTimeBottom { get; set; }

        /// <summary>
        /// Layer indexes 0 up to this count minus one are treated as bottom layers: with 3, layers
        /// 0, 1 and 2 use the bottom timings. GetNrOfBottomLayers returns this value for every
        /// machine type except SLA.
        /// </summary>
        [Command("Bottom layers count", SettingsCategory.MachinePrintProfilesDLP, "The amount of layers that carry the bottom exposure time", 0)]
        public int ExposureNrOfBottomLayers { get; set; }

        /// <summary>
        /// Added once per non-bottom layer in GetPrintTimeSeconds, in milliseconds;
        /// GetEstimatedPrintTimeMs leaves off times out entirely.
        /// </summary>
        [Command("Rest time after retract / off time ", SettingsCategory.MachinePrintProfilesDLP, "This is an extra value that can be used to let the resin settle before exposure.", 0)]
        public int ExposureOffTimeBetweenLayers { get; set; }

        /// <summary>
        /// Set to 1000 by the initializer and again by both constructors, so even a profile
        /// deserialized without this element starts from 1000 ms for bottom-layer rest.
        /// </summary>
        public int ExposureOffTimeBetweenLayersBottom { get; set; } = 1000;

        [Command("Rest time before lift ", SettingsCategory.MachinePrintProfilesDLP, "This is an extra value that can be used in some machines to let the resin settle before exposure.", 0)]
        public int RestTimeBeforeLift { get; set; } = 0;

        public int RestTimeBeforeLiftBottom { get; set; } = 0;

        [Command("Rest time after lift layers ", SettingsCategory.MachinePrintProfilesDLP, "This is a variable that can be inserted to pause during the movement. (after lift). This can for example reduce jerk in machines that don't have proper acceleration/jerk management.", 0)]
        public int RestTimeAfterLift { get; set; } = 0;

        public int RestTimeAfterLiftBottom { get; set; } = 0;

        /// <summary>
        /// When true GetPrintTimeSeconds skips the per-layer model and multiplies the layer count
        /// by AverageLayerTime, for any machine type.
        /// </summary>
        [Command("Override print time estimate", SettingsCategory.MachinePrintProfilesDLP, "By default the print time will be estimated based on slice output type. With this setting you can override the time calculation to be based on a constant time per layer.", 0)]
        public bool AverageLayerTimeAsOverridePrintTime { get; set; } = false;

        [Command("Transition layers", SettingsCategory.MachinePrintProfilesDLP, "Amount of layers after the bottom (burn in) layers over which the exposure time per layer is slowly decreased to the normal exposure time.", 0)]
        public int TransitionLayers { get; set; }

        /// <summary>
        /// Milliseconds per layer, the basis of the print time both when the override above is on
        /// and for every non-DLP machine; the machine-id constructor sets 14000.
        /// </summary>
        [Command("Average layer build time", SettingsCategory.MachinePrintProfilesDLP, "This value is just for display purposes only. It is used in calculating the print job time estimation.", 0)]
        public int AverageLayerTime { get; set; }

        public bool TwoStageLifting { get; set; }

        /// <summary>
        /// Lift and retract travel per normal layer in GetPrintTimeSeconds. GetEstimatedPrintTimeMs
        /// uses this distance for bottom layers too, so only GetPrintTimeSeconds applies
        /// ZLiftDistanceBottom.
        /// </summary>
        [Command("Z Lift distance", SettingsCategory.MachinePrintProfilesDLP, "use this variable to tell your machine how far it should move in Z direction each retraction", 0)]
        public float ZLiftDistance { get; set; }

        public float ZLiftDistanceFast { get; set; }

        public float ZLiftDistanceRetractSlow { get; set; }

        public float ZLiftDistanceRetractFast { get; set; }

        /// <summary>
        /// Used for both lift and retract of bottom layers in GetPrintTimeSeconds; both
        /// constructors set 5 so deserialized profiles lacking it still get a usable value.
        /// </summary>
        [Command("Z Lift distance bottom", SettingsCategory.MachinePrintProfilesDLP, "use this variable to tell your machine how far it should move in Z direction each retraction (bottom layers)", 0)]
        public float ZLiftDistanceBottom { get; set; }

        public float ZLiftDistanceFastBottom { get; set; }

        public float ZLiftDistanceRetractSlowBottom { get; set; }

        public float ZLiftDistanceRetractFastBottom { get; set; }

        /// <summary>
        /// The time estimates treat this as distance per minute: time in ms is distance / speed *
        /// 60000, so 5 at 50 takes about 6000 ms. Zero makes those divisions non-finite, so it has
        /// to stay positive.
        /// </summary>
        [Command("Z Lift speed", SettingsCategory.MachinePrintProfilesDLP, "The speed of your primary axis", 0)]
        public float ZLiftSpeed { get; set; }

        public float ZLiftSpeedFast { get; set; }

        [Command("Z Lift speed bottom layers", SettingsCategory.MachinePrintProfilesDLP, "The speed of your primary axis", 0)]
        public float ZLiftSpeedBottom { get; set; }

        public float ZLiftSpeedFastBottom { get; set; }

        /// <summary>
        /// Retract speed for normal layers and the fallback for bottom layers whenever
        /// ZLiftSpeedRetractBottom is exactly zero.
        /// </summary>
        [Command("Z Retract speed", SettingsCategory.MachinePrintProfilesDLP, "Z Lift speed during retraction", 0)]
        public float ZLiftSpeedRetract { get; set; }

        public float ZLiftSpeedRetractFast { get; set; }

        /// <summary>
        /// Zero means unset: both time estimates then use ZLiftSpeedRetract instead.
        /// SyncBottomRetractSpeed applies a wider rule and copies ZLiftSpeedRetract in whenever
        /// this is 1 or less.
        /// </summary>
        [Command("Z Retract speed bottom layers", SettingsCategory.MachinePrintProfilesDLP, "Z Lift speed during retraction at the bottom layers", 0)]
        public float ZLiftSpeedRetractBottom { get; set; }
        public float ZLiftSpeedRetractFastBottom { get; set; }

        #endregion exposure

        #region post processing

        /// <summary>
        /// Emitted for {dimmingWallThickness}; the machine-id constructor sets 0.2.
        /// </summary>
        [Command("Pixel dimming", SettingsCategory.MachinePrintProfilesPostProcessing, "When you have large crosssectional area's you might risk overexposure and dimmensional inaccuracy. To prevent this you can dim the exposure on the inside of larger surfaces.", 0)]
        public float PixelDimmingWallThickness { get; set; }

        /// <summary>
        /// Percentage, shown with two decimals and a "%" sign in the post-processing summary.
        /// </summary>
        public float PixelDimmingPct { get; set; } = 0F;

        public int PixelDimmingSkipBottomLayers { get; set; }

        /// <summary>
        /// Length that GetXYCompensationPixels divides by the machine's pixel width and rounds; a
        /// negative value yields a negative pixel count. The bottom value below is converted the
        /// same way by GetXYCompensationBottomPixels.
        /// </summary>
        [Command("XY Compensation", SettingsCategory.MachinePrintProfilesPostProcessing, "This is a correction that applies a fixed amount of growth or shrinkage to the edges of your model. It's a rolling ball offset. For the configured number of bottom layers you can define a seperate value. You can choose to not apply it to supports to prevent tips getting to small or to big. Bottom layers will always get the offset. If you use 'transition layers' in your print you may choose to use a linear shift from the XY offset at the bottom layers to the normal layers. Similar as the exposure time the change will be evenly distributed. ", 0)]
        public float XYCompensation { get; set; } = 0F;

        public float XYCompensationBottom { get; set; } = 0F;

        public bool XYCompensationTransitionLayers { get; set; } = false;

        public bool XYCompensationSkipSupports { get; set; } = false;

        /// <summary>
        /// Selects the preview sample level: GetAntiAliasingSamples maps it to 8, 4, 2 or 1 and
        /// GetAntiAliasingName to a label; the machine-id constructor picks four.
        /// </summary>
        [Command("Anti aliasing", SettingsCategory.MachinePrintProfilesPostProcessing, "Pixel based machines profit greatly from anti aliasing capabilities of modern day GPU's. This prevents jagged edges by using various shades of gray instead of just black and white.", 0)]
        public AntiAliasing AntiAliasing { get; set; }

        [Command("3D Anti aliasing", SettingsCategory.MachinePrintProfilesPostProcessing, "3D Anti aliasing means the vector curves of your model will also be analysed over the Y and Z axis in order to achieve a better interpolation in images. This attempts to better smooth the vertical layer lines that can be seen on surfaces under a slight angle. 3D anti aliasing is a computationally expensive technique and will result in slower slicing operation.", 0)]
        public bool AntiAliasing3d { get; set; } = false;

        /// <summary>
        /// Zero is reported as "inactive" by the post-processing summary; any other value is shown
        /// in mm with three decimals and emitted for {noiseReductionMax} with five.
        /// </summary>
        [Command("Curve reduction", SettingsCategory.MachinePrintProfilesPostProcessing, "When you are exporting vector based slices you can reduce curves. This parameter sets the maximum deviation you would like from the existing curve.", 0)]
        public float CurveReductionEpsilon { get; set; }

        #endregion post processing

        #region sla

        /// <summary>
        /// Divisor in GetWallLineCount, so it must be non-zero there; the machine-id constructor
        /// sets 0.067.
        /// </summary>
        [Command("Spot size", SettingsCategory.MachinePrintProfilesSLA, "this is your laser's spot size. Lines will be seperated by this distance", 0)]
        public float SLASpotSize { get; set; }

        /// <summary>
        /// Divided by SLASpotSize in GetWallLineCount to get the number of wall passes, which is
        /// then clamped to 1..20.
        /// </summary>
        [Command("Wall thickness", SettingsCategory.MachinePrintProfilesSLA, "this is the amount of offsets will be drawn before the infill starts", 0)]
        public float SLAWallThickness { get; set; }

        [Command("Infill-wall overlap", SettingsCategory.MachinePrintProfilesSLA, "this is the amount of overlap between the walls and infill of a model.", 0)]
        public float SLAWallOverlap { get; set; }

        [Command("Smooth arches between sharp corners", SettingsCategory.MachinePrintProfilesSLA, " this increases print time but also increases edge sharpness.", 0)]
        public bool SLACornerSmoothing { get; set; } = false;

        [Command("Smooth connection between infill lines", SettingsCategory.MachinePrintProfilesSLA, "this draws nice bows between hatches. This can reduce machine vibration and increase accuracy", 0)]
        public bool SLAHatchSmoothing { get; set; } = false;

        [Command("nfill percentage interior", SettingsCategory.MachinePrintProfilesSLA, "determines the density of the infill", 0)]
        public float SLAInfillPct { get; set; }

        [Command("Infill percentage top/bottom", SettingsCategory.MachinePrintProfilesSLA, "these are outer skins and can require a more dense infill", 0)]
        public float SLAInfillPctTopBottomSkin { get; set; }

        [Command("Bottom speed", SettingsCategory.MachinePrintProfilesSLA, "Speed at bottom layers printing", 0)]
        public float SLASpeedBottom { get; set; }

        [Command("Normal speed", SettingsCategory.MachinePrintProfilesSLA, "Speed at normal layers printing", 0)]
        public float SLASpeedNormal { get; set; }

        [Command("Normal speed minimum (adaptive)", SettingsCategory.MachinePrintProfilesSLA, "Speed minimum for when using adaptive layer height.", 0)]
        public float SLASpeedAdaptiveLayersMin { get; set; } = 120;

        [Command("Normal speed maximum (adaptive)", SettingsCategory.MachinePrintProfilesSLA, "Speed maximum for when using adaptive layer height.", 0)]
        public float SLASpeedAdaptiveLayersMax { get; set; } = 40;

        [Command("Travel speed", SettingsCategory.MachinePrintProfilesSLA, "Travel speed of the laser when not printing", 0)]
        public float SLASpeedTravel { get; set; }

        /// <summary>
        /// Returned by GetNrOfBottomLayers for SLA machines instead of ExposureNrOfBottomLayers, so
        /// SLA and DLP keep separate bottom counts.
        /// </summary>
        [Command("Bottom layer count", SettingsCategory.MachinePrintProfilesSLA, "Number of bottom layers with different speed.", 0)]
        public int SLANrOfBottomLayers { get; set; }

        #endregion sla

        #region pre processing

        /// <summary>
        /// The three scale factors below are neutral at exactly 1, which the machine-id constructor
        /// sets; CreateCircleTestImage compares each against 1f to decide whether to draw that axis
        /// grown or shrunk.
        /// </summary>
        [Command("Shrinkage correction", SettingsCategory.MachinePrintProfilePreProcessing, "The shrinkage correction is a percentage correction in 1, 2 or 3 directions of your model. If your resin shrinks or expands during solidification this might be a way to correct that effect.", 0)]
        public bool ShrinkageScaleCorrection { get; set; } = false;

        public float ShrinkageScaleX { get; set; }

        public float ShrinkageScaleY { get; set; }

        public float ShrinkageScaleZ { get; set; }

        /// <summary>
        /// Shown in mm with three decimals in the pre-processing summary when the machine enables
        /// it, and emitted for {zMergeCorrection}.
        /// </summary>
        [Command("Z Bleed correction", SettingsCategory.MachinePrintProfilePreProcessing, "If you notice in arches of your printed models you have to much material there is a change that you experience 'z bleed'. The light penetrates to deep into the resin thereby exposing extra material in other layers than the current projected layer.You can try to reduce this over exposure by applying a little correction.<br /><br />This setting or command applies a correction to prevent over exposure of downward facing surfaces. It compresses the mesh in vertical direction depending on face angle. A full downward face gets the full correction. A partially downward face only <br /><br />Make sure when using this function as a command in the editor that it is not enabled as a setting in the print profile. This would result in double correction.", 0)]
        public float ZBleedCorrection { get; set; } = 0;

        public bool ZBleedIgnoreBottom { get; set; } = false;

        #endregion pre processing

        #region custom

        /// <summary>
        /// Each of the five slots is a key/value pair; a slot's placeholders are only replaced when
        /// its key is non-empty, and HasCustomSettings is true when at least one key is set.
        /// </summary>
        public string CustomSetting1Key { get; set; }

        public float CustomSetting1 { get; set; }

        public string CustomSetting2Key { get; set; }

        public float CustomSetting2 { get; set; }

        public string CustomSetting3Key { get; set; }

        public float CustomSetting3 { get; set; }

        public string CustomSetting4Key { get; set; }

        public float CustomSetting4 { get; set; }

        public string CustomSetting5Key { get; set; }

        public float CustomSetting5 { get; set; }

        #endregion custom

        #region calculate exposure

        public float ExposureCriticalDose { get; set; }

        public float ExposurePenetrationDepth { get; set; }

        public float ExposureOverCurePercentage { get; set; } = 0f;

        public float ExposureEnergyMachine { get; set; }

        #endregion calculate exposure

        #region post processing wax

        public bool FilterWaxSupport { get; set; } = false;

        public int FilterWaxSupportCocoonSizePixels { get; set; }

        #endregion post processing wax

        #region inkjet postprocessing

        public int InterlaceFactor { get; set; }

        public float InkjetSupportScaleFactor { get; set; }

        public int InkjetDiamondWallWidthPx { get; set; }

        public int InkjetDiamondWallSpacingPx { get; set; }

        #endregion inkjet postprocessing

        #endregion Properties that are serialized

        #region constructor

        /// <summary>
        /// Builds a complete default profile for the given machine with a new id. Initializers have
        /// already run before this body, so the assignments here override them, and properties not
        /// listed keep their initializer or type default.
        /// </summary>
        public PrintProfile(System.Guid machineId)
        {
            PName = "Default profile";
            PMachineId = machineId;
            PId = System.Guid.NewGuid();

            LayerThickness = 50;
            Cost = 50;
            Density = 1;
            CostCurrency = "€";
            ExposureTime = 4000;
            ExposureNrOfBottomLayers = 3;
            ExposureOffTimeBetweenLayers = 1000;
            ExposureOffTimeBetweenLayersBottom = 1000;
            ExposureTimeBottom = 10000;
            AverageLayerTime = 14000;
            ZLiftSpeed = 50;
            ZLiftSpeedBottom = 50;
            ZLiftSpeedRetract = 50;
            ZLiftSpeedRetractBottom = 50;
            ZLiftDistance = 5;
            ZLiftDistanceBottom = 5;
            PixelDimmingWallThickness = 0.2f;
            PixelDimmingSkipBottomLayers = 3;
            PixelDimmingPct = 0;
            XYCompensation = 0;
            ZBleedCorrection = 0;
            AntiAliasing = AntiAliasing.four;
            ShrinkageScaleCorrection = false;
            ShrinkageScaleX = 1;
            ShrinkageScaleY = 1;
            ShrinkageScaleZ = 1;
            CurveReductionEpsilon = 0.005f;
            SLASpotSize = 0.067F;
            SLAWallThickness = 0.469F;
            SLAInfillPct = 70f;
            SLAWallOverlap = 0.022f;
            SLAInfillPctTopBottomSkin = 100f;
            SLACornerSmoothing = false;
            SLAHatchSmoothing = false;
            SLANrOfBottomLayers = 2;
            SLASpeedBottom = 5;
            SLASpeedNormal = 85;
            SLASpeedTravel = 120;
            SLASpeedAdaptiveLayersMin = 120;
            SLASpeedAdaptiveLayersMax = 40;
            ExposureCriticalDose = 230;
            ExposurePenetrationDepth = 80f;
            ExposureOverCurePercentage = 0f;
            ExposureEnergyMachine = 10;
            Color = "gray";
        }

        /// <summary>
        /// Parameterless form that XmlSerializer requires; it sets only the two bottom-layer
        /// values, leaving PName null and PId at Guid.Empty until deserialized data supplies them.
        /// </summary>
        public PrintProfile()
        {
            ExposureOffTimeBetweenLayersBottom = 1000;
            ZLiftDistanceBottom = 5F;
        }

        #endregion constructor

        /// <summary>
        /// The empty check runs after the default suffix is added, so the id is used only when
        /// PName is null or empty and Default is false; with an empty name and Default true the
        /// result is " - Default profile".
        /// </summary>
        public string GetDisplayName()
        {
            string ret = PName;

            if (Default)
            {
                ret += " - Default profile";
            }

            if (string.IsNullOrEmpty(ret))
            {
                ret = PId.ToString();
            }

            return ret;
        }

        /// <summary>
        /// Replaces each placeholder with one setting's text; a null input throws. Every token ends
        /// with "}" (or "&gt;"), so {exposureTime} does not match inside {exposureTimeBottom} and
        /// the order of replacements does not change the output. Numbers use the current culture's
        /// decimal separator, and a null string value such as PName removes its placeholder.
        /// </summary>
        public string ExpandPlaceholders(string lines)
        {
            lines = lines.Replace("{name}", PName);
            // {layerThickness} is the micron value converted to mm while <LayerThickness> is the
            // raw micron value: 50 yields "0.050000" and "50.000000".
            lines = lines.Replace("{layerThickness}", (LayerThickness / 1000f).ToString("0.000000"));
            lines = lines.Replace("<LayerThickness>", (LayerThickness).ToString("0.000000"));
            lines = lines.Replace("{costCurrency}", CostCurrency);
            lines = lines.Replace("{cost}", Cost.ToString("0.00"));
            lines = lines.Replace("{density}", Density.ToString("0.000000"));
            lines = lines.Replace("{exposureTimeBottom}", (ExposureTimeBottom / 1000f).ToString("0.000000"));
            lines = lines.Replace("{exposureTime}", (ExposureTime / 1000f).ToString("0.000000"));
            lines = lines.Replace("{exposureRestBottom}", (ExposureOffTimeBetweenLayersBottom / 1000f).ToString("0.000000"));
            lines = lines.Replace("{exposureRestTop}", (ExposureOffTimeBetweenLayers / 1000f).ToString("0.000000"));
            lines = lines.Replace("{timeLayer}", (AverageLayerTime / 1000f).ToString("0.000000"));
            lines = lines.Replace("{exposureTimeBottom_ms}", (ExposureTimeBottom).ToString());
            lines = lines.Replace("{exposureTime_ms}", (ExposureTime).ToString());
            lines = lines.Replace("{exposureRestBottom_ms}", (ExposureOffTimeBetweenLayersBottom).ToString());
            lines = lines.Replace("{exposureRestTop_ms}", (ExposureOffTimeBetweenLayers).ToString());
            lines = lines.Replace("{timeLayer_ms}", (AverageLayerTime).ToString());
            lines = lines.Replace("{exposureBottomLayers}", (ExposureNrOfBottomLayers).ToString());

            // Lift and retract values are emitted unconverted with six decimals, e.g. a lift of 5
            // becomes "5.000000".
            lines = lines.Replace("{liftHeightBottom}", (ZLiftDistanceBottom).ToString("0.000000"));
            lines = lines.Replace("{liftHeight}", (ZLiftDistance).ToString("0.000000"));
            lines = lines.Replace("{liftSpeedBottom}", (ZLiftSpeedBottom).ToString("0.000000"));
            lines = lines.Replace("{retractSpeedBottom}", (ZLiftSpeedRetractBottom).ToString("0.000000"));
            lines = lines.Replace("{retractSpeed}", (ZLiftSpeedRetract).ToString("0.000000"));
            lines = lines.Replace("{liftSpeed}", (ZLiftSpeed).ToString("0.000000"));

            lines = lines.Replace("{dimmingWallThickness}", (PixelDimmingWallThickness).ToString("0.000000"));
            lines = lines.Replace("{dimmingPercent}", (PixelDimmingPct).ToString("0.000000"));
            lines = lines.Replace("{dimmingSkipBottomLayers}", (PixelDimmingSkipBottomLayers).ToString());

            lines = lines.Replace("{XYOffsetBottom}", (XYCompensationBottom).ToString("0.000000"));
            lines = lines.Replace("{XYOffset}", (XYCompensation).ToString("0.000000"));
            lines = lines.Replace("{zMergeCorrection}", (ZBleedCorrection).ToString("0.000000"));

            // Emits the enum member name, such as "four", not the label from GetAntiAliasingName.
            lines = lines.Replace("{antiAliasMethod}", (AntiAliasing.ToString()));

            lines = lines.Replace("{slaLaserSpotSize}", (SLASpotSize).ToString("0.000000"));
            lines = lines.Replace("{slaWallThickness}", (SLAWallThickness).ToString("0.000000"));
            lines = lines.Replace("{slaWallOverlap}", (SLAWallOverlap).ToString("0.000000"));
            lines = lines.Replace("{slaCornerSmoothing}", (SLACornerSmoothing).ToString());
            lines = lines.Replace("{slaHatchSmoothing}", (SLAHatchSmoothing).ToString());
            lines = lines.Replace("{slaInfillTopBottom}", (SLAInfillPctTopBottomSkin).ToString("0.000000"));
            lines = lines.Replace("{slaInfillInterior}", (SLAInfillPct).ToString("0.000000"));
            lines = lines.Replace("{slaBottomSpeed}", (SLASpeedBottom).ToString("0.000000"));
            lines = lines.Replace("{slaNormalSpeed}", (SLASpeedNormal).ToString("0.000000"));
            lines = lines.Replace("{slaBottomLayerCount}", (SLANrOfBottomLayers).ToString());

            lines = lines.Replace("{scaleCorrection}", (ShrinkageScaleCorrection).ToString());
            lines = lines.Replace("{shrinkageX}", (ShrinkageScaleX).ToString("0.000000"));
            lines = lines.Replace("{shrinkageY}", (ShrinkageScaleY).ToString("0.000000"));
            lines = lines.Replace("{shrinkageZ}", (ShrinkageScaleZ).ToString("0.000000"));

            lines = lines.Replace("{noiseReductionMax}", (CurveReductionEpsilon).ToString("0.00000"));

            lines = lines.Replace("{color}", Color);

            // Slots with an empty key are skipped, so their {customN_...} tokens stay in the text
            // unreplaced. For a set slot, {customN_value} gets two decimals and
            // {customN_value_plain} six: 1.5 becomes "1.50" and "1.500000".
            if (!string.IsNullOrEmpty(CustomSetting1Key))
            {
                lines = lines.Replace("{custom1_key}", CustomSetting1Key);
                lines = lines.Replace("{custom1_value}", CustomSetting1.ToString("0.00"));
                lines = lines.Replace("{custom1_value_plain}", CustomSetting1.ToString("0.000000"));
            }
            if (!string.IsNullOrEmpty(CustomSetting2Key))
            {
                lines = lines.Replace("{custom2_key}", CustomSetting2Key);
                lines = lines.Replace("{custom2_value}", CustomSetting2.ToString("0.00"));
                lines = lines.Replace("{custom2_value_plain}", CustomSetting2.ToString("0.000000"));
            }
            if (!string.IsNullOrEmpty(CustomSetting3Key))
            {
                lines = lines.Replace("{custom3_key}", CustomSetting3Key);
                lines = lines.Replace("{custom3_value}", CustomSetting3.ToString("0.00"));
                lines = lines.Replace("{custom3_value_plain}", CustomSetting3.ToString("0.000000"));
            }
            if (!string.IsNullOrEmpty(CustomSetting4Key))
            {
                lines = lines.Replace("{custom4_key}", CustomSetting4Key);
                lines = lines.Replace("{custom4_value}", CustomSetting4.ToString("0.00"));
                lines = lines.Replace("{custom4_value_plain}", CustomSetting4.ToString("0.000000"));
            }
            if (!string.IsNullOrEmpty(CustomSetting5Key))
            {
                lines = lines.Replace("{custom5_key}", CustomSetting5Key);
                lines = lines.Replace("{custom5_value}", CustomSetting5.ToString("0.00"));
                lines = lines.Replace("{custom5_value_plain}", CustomSetting5.ToString("0.000000"));
            }
            return lines;
        }

        /// <summary>
        /// Values of 1 or less are treated as unset and replaced by the normal retract speed: 0 or
        /// 0.5 become ZLiftSpeedRetract, while 1.5 is kept.
        /// </summary>
        public void SyncBottomRetractSpeed()
        {
            if (ZLiftSpeedRetractBottom <= 1f)
            {
                ZLiftSpeedRetractBottom = ZLiftSpeedRetract;
            }
        }

        /// <summary>
        /// MemberwiseClone copies every setting; because all properties are value types, enums or
        /// immutable strings, later edits to the copy do not touch this profile. The copy gets a
        /// new id, loses the default flag, moves to the new machine and has the suffix appended to
        /// its name.
        /// </summary>
        public PrintProfile CloneFor(Guid newMachineId, string suffix)
        {
            PrintProfile newProfile = (PrintProfile)this.MemberwiseClone();
            newProfile.PId = System.Guid.NewGuid();
            newProfile.Default = false;
            newProfile.PName = newProfile.PName + suffix;
            newProfile.PMachineId = newMachineId;

            return newProfile;
        }

        /// <summary>
        /// Maps the level to a sample count; off and any value other than eight, four or two give
        /// 1.
        /// </summary>
        public static int GetAntiAliasingSamples(AntiAliasing aA)
        {
            if (aA == AntiAliasing.eight)
            {
                return 8;
            }
            else if (aA == AntiAliasing.four)
            {
                return 4;
            }
            else if (aA == AntiAliasing.two)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Display label for the level; any value other than eight, four or two is labelled "None".
        /// </summary>
        public static string GetAntiAliasingName(AntiAliasing aA)
        {
            if (aA == AntiAliasing.eight)
            {
                return "Increased";
            }
            else if (aA == AntiAliasing.four)
            {
                return "Regular";
            }
            else if (aA == AntiAliasing.two)
            {
                return "Minimal";
            }
            else
            {
                return "None";
            }
        }

        /// <summary>
        /// SLA machines have their own bottom-layer count; every other machine type uses
        /// ExposureNrOfBottomLayers.
        /// </summary>
        public int GetNrOfBottomLayers(MachineType t)
        {
            if (t == MachineType.SLA)
            {
                return SLANrOfBottomLayers;
            }
            else
            {
                return ExposureNrOfBottomLayers;
            }
        }

        /// <summary>
        /// Only 0, 2 and 4 map to their own levels; any other number, including 1, 3, 8 or a
        /// negative, becomes eight.
        /// </summary>
        public static AntiAliasing ToAntiAliasing(int mode)
        {
            if (mode == 0)
            {
                return AntiAliasing.off;
            }
            else if (mode == 2)
            {
                return AntiAliasing.two;
            }
            else if (mode == 4)
            {
                return AntiAliasing.four;
            }
            else
            {
                return AntiAliasing.eight;
            }
        }

        /// <summary>
        /// Converts the micron value to mm, e.g. 25 becomes 0.025.
        /// </summary>
        public float GetLayerThicknessMm()
        {
            return LayerThickness / 1000f;
        }

        /// <summary>
        /// Adds one line per pre-processing feature the machine enables and returns an empty list
        /// when none are. Shrinkage is shown as the three factors joined by dashes, e.g.
        /// "1.000-1.000-1.000".
        /// </summary>
        public List<string> GetPreProcessingSummary(Machine m)
        {
            List<string> lines = new List<string>();

            if (m.SettingZBleedCorrection)
            {
                lines.Add(ResourceStrings.ZBleedCorrection() + ": " + ZBleedCorrection.ToString("0.000") + " mm");
            }
            if (m.SettingShrinkageScaling)
            {
                lines.Add(ResourceStrings.ShrinkageScaling() + ": " + ShrinkageScaleX.ToString("0.000") + "-" + ShrinkageScaleY.ToString("0.000") + "-" + ShrinkageScaleZ.ToString("0.000"));
            }

            return lines;
        }

        /// <summary>
        /// Same pattern as the pre-processing summary: each line appears only if the matching
        /// machine setting is on, in the fixed order anti-aliasing, dimming, XY, curve reduction.
        /// </summary>
        public List<string> GetPostProcessingSummary(Machine m)
        {
            List<string> lines = new List<string>();

            if (m.SettingAntiAliasing)
            {
                lines.Add(ResourceStrings.AntiAliasingMethod() + ": " + GetAntiAliasingName(AntiAliasing));
            }
            if (m.SettingPixelDimming)
            {
                lines.Add(ResourceStrings.PixelDimming() + ": " + PixelDimmingPct.ToString("0.00") + "%");
            }
            if (m.SettingXYCorrection)
            {
                lines.Add(ResourceStrings.XYCompensation() + ": " + XYCompensation.ToString("0.000") + " mm");
            }
            if (m.SettingCurveReduction)
            {
                if (CurveReductionEpsilon == 0)
                {
                    lines.Add(ResourceStrings.CurveReduction() + ": inactive");
                }
                else
                {
                    lines.Add(ResourceStrings.CurveReduction() + ": " + CurveReductionEpsilon.ToString("0.000") + " mm");
                }
            }

            return lines;
        }

        /// <summary>
        /// Lines depend on the machine type alone; a type that is neither SLA nor DLP gets an empty
        /// list.
        /// </summary>
        public List<string> GetExposureSummary(Machine m)
        {
            List<string> lines = new List<string>();

            if (m.Type == MachineType.SLA)
            {
                lines.Add(ResourceStrings.LaserSpotSize() + ": " + SLASpotSize.ToString("0.000") + " mm");
                lines.Add(ResourceStrings.InfillLineWidth() + ": " + SLAWallThickness.ToString("0.000") + " mm");
                lines.Add(ResourceStrings.NormalSpeed() + ": " + SLASpeedNormal.ToString("0") + " mm/s");
                lines.Add(ResourceStrings.BottomLayerSpeed() + ": " + SLASpeedBottom.ToString("0") + " mm/s");
            }
            else if (m.Type == MachineType.DLP)
            {
                lines.Add(ResourceStrings.ExposureTime() + ": " + ExposureTime.ToString("0") + " ms");
                lines.Add(ResourceStrings.ExposureTimeBottomLayers() + ": " + ExposureTimeBottom.ToString("0") + " ms");
                lines.Add(ResourceStrings.BottomLayersCount() + ": " + ExposureNrOfBottomLayers.ToString("0"));
                lines.Add(ResourceStrings.ZRetractSpeed() + ": " + ZLiftSpeedRetract.ToString("0") + " mm/s");
            }

            return lines;
        }

        /// <summary>
        /// True when any of the five custom keys is non-null and non-empty; the values themselves
        /// are not checked.
        /// </summary>
        public bool HasCustomSettings()
        {
            return (
                !string.IsNullOrEmpty(CustomSetting1Key) ||
                !string.IsNullOrEmpty(CustomSetting2Key) ||
                !string.IsNullOrEmpty(CustomSetting3Key) ||
                !string.IsNullOrEmpty(CustomSetting4Key) ||
                !string.IsNullOrEmpty(CustomSetting5Key)
                );
        }

        /// <summary>
        /// Divides the compensation by the machine's pixel width and rounds with Math.Round's
        /// default to-even rule: with 0.25 wide pixels, 0.375 gives 1.5 and becomes 2, while 0.625
        /// gives 2.5 and also becomes 2.
        /// </summary>
        public int GetXYCompensationPixels(Machine m)
        {
            Vector2 pixelSize = m.GetPixelSize();
            return (int)System.Math.Round((float)XYCompensation / pixelSize.X);
        }

        /// <summary>
        /// Same conversion for the bottom-layer value; only the X pixel size is used, so non-square
        /// pixels are converted by their width.
        /// </summary>
        public int GetXYCompensationBottomPixels(Machine m)
        {
            Vector2 pixelSize = m.GetPixelSize();
            return (int)System.Math.Round((float)XYCompensationBottom / pixelSize.X);
        }

        /// <summary>
        /// Integer division truncates, then the count is clamped to at least 1 and at most 20. With
        /// a spot size of 0.125: wall 0.5 gives 4, wall 0.05 gives 0 and becomes 1, wall 3 gives 24
        /// and becomes 20.
        /// </summary>
        public int GetWallLineCount()
        {
            int wallCount = 0;

            int count_wall_thikness_at_least_once = (int)(SLAWallThickness / SLASpotSize);

            wallCount = System.Math.Min(System.Math.Max(count_wall_thikness_at_least_once, 1), 20);

            return wallCount;
        }

        /// <summary>
        /// Creates or overwrites the file at filePath. Entitized newline handling writes line
        /// breaks inside values as character references, so multi-line strings keep their exact
        /// breaks when read back; writer failures propagate to the caller, and on success the same
        /// path is returned.
        /// </summary>
        public string SaveToXml(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(PrintProfile));
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.NewLineHandling = NewLineHandling.Entitize;
            xmlWriterSettings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(filePath, xmlWriterSettings))
            {
                serializer.Serialize(writer, this);
            }
            return filePath;
        }

        /// <summary>
        /// Replaces every character the current platform forbids in file names with '-', so "A/B"
        /// becomes "A-B"; the set of forbidden characters depends on the platform.
        /// </summary>
        public string GetSafeFileName()
        {
            string safeFileName = PName;
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
            {
                safeFileName = safeFileName.Replace(c, '-');
            }
            return safeFileName;
        }

        /// <summary>
        /// Uses this profile's own color and thickness values; the square bitmap of side w is
        /// returned to the caller.
        /// </summary>
        public SKBitmap CreatePreviewImage(int w)
        {
            return CreateLayerPreviewImage(w, Color, LayerThickness, AdaptiveLayerThickness, AdaptiveLayerThicknessMin, AdaptiveLayerThicknessMax);
        }

        public SKColor GetPreviewColor()
        {
            return DrawingHelpers.ParseColor(Color);
        }

        /// <summary>
        /// Draws a square w by w bitmap: a diagonal gradient from the parsed color to a lighter
        /// offset of it, the label "PRINTPROFILE" in the bottom quarter and the thickness values
        /// above it. Although the look comes from the parameters, the default badge depends on this
        /// profile's Default flag. The canvas is disposed in finally, and the caller owns the
        /// returned bitmap.
        /// </summary>
        public SKBitmap CreateLayerPreviewImage(int w, string color, float lay, bool adaptive, float adaptiveMin, float adaptiveMax)
        {
            SKColor c;
            int rw;

            rw = w;

            SKBitmap ret = DrawingHelpers.CreateBlankBitmap(rw, w);
            SKCanvas can = new SKCanvas(ret);

            try
            {
                c = DrawingHelpers.ParseColor(color);

                can.Clear(c);

                using (SKPaint basePaint = new SKPaint())
                {
                    basePaint.Shader = SKShader.CreateLinearGradient(
                        new SKPoint(0, 0),
                        new SKPoint(rw, w),
                        new SKColor[] { c,
                            DrawingHelpers.OffsetColor(c, 40) },
                        new float[] { 0, 1 },
                        SKShaderTileMode.Repeat);

                    // The extra pixel on each side makes the gradient cover the whole bitmap edge
                    // to edge.
                    can.DrawRect(0, 0, rw + 1, w + 1, basePaint);
                }

                int barHeight;

                // For w = 100 this is 10, passed as the same argument to every text draw below so
                // all labels use one value.
                barHeight = w / 10;

                // text
                DrawingHelpers.DrawFittedText(can, "PRINTPROFILE",
                    RenderDefaults.GetLabelFont(),
                    DrawingHelpers.OffsetColor(c, -20),
                    new SKRect(0, w * 3 / 4, rw, w),
                    barHeight,
                    true);

                SKColor emboss = DrawingHelpers.OffsetColor(c, -40);

                // Adaptive profiles split the upper area into two bands; with w = 100 the minimum
                // goes in y 0 to 37 and the maximum in y 37 to 75, since integer division turns
                // 300/8 into 37.
                if (adaptive)
                {
                    DrawingHelpers.DrawFittedText(can, adaptiveMin.ToString("0.00"),
                        RenderDefaults.GetLabelFont(),
                        emboss,
                        new SKRect(0, 0, rw, w * 3 / 8),
                        barHeight,
                        true);

                    DrawingHelpers.DrawFittedText(can, adaptiveMax.ToString("0.00"),
                        RenderDefaults.GetLabelFont(),
                        emboss,
                        new SKRect(0, w * 3 / 8, rw, w * 6 / 8),
                        barHeight,
                        true);
                }
                else
                {
                    string l = lay.ToString("0.00");
                    DrawingHelpers.DrawFittedText(can, l, RenderDefaults.GetLabelFont(), emboss, new SKRect(0, 0, rw, w * 3 / 4), barHeight, true);
                }

                // The bar is a tenth of the width but at least 5 pixels wide: w = 100 gives a 10
                // pixel bar starting at x 90, w = 30 gives 5 pixels. A black line marks its left
                // edge.
                if (adaptive)
                {
                    int ww = System.Math.Max(5, rw / 10);

                    using (SKPaint defPaint = new SKPaint())
                    {
                        defPaint.Style = SKPaintStyle.Fill;
                        defPaint.Shader = SKShader.CreateLinearGradient(
                            new SKPoint(0, 0),
                            new SKPoint(0, w),
                            new SKColor[] { SKColors.LawnGreen,
                                SKColors.Red },
                            new float[] { 0, 1 },
                            SKShaderTileMode.Repeat);
                        can.DrawRect(rw - ww, 0, ww, w, defPaint);
                    }

                    using (SKPaint stroke = new SKPaint())
                    {
                        stroke.Color = SKColors.Black;
                        stroke.IsAntialias = true;
                        can.DrawLine(rw - ww, 0, rw - ww, w, stroke);
                    }
                }

                // The badge bitmap is scaled into a rectangle flush with the top right corner,
                // inset 3 pixels at the top and right.
                if (Default)
                {
                    using (SKPaint paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        paint.FilterQuality = SKFilterQuality.High;
                        SKBitmap bm = BitmapCache.GetCachedBitmap157();
                        SKRect rect = new SKRect(rw - bm.Width, 0 + 3, rw - 0 - 3, 0 + 3 - 0 + bm.Height - 3);
                        can.DrawBitmap(bm, rect, null);
                    }
                }
            }
            finally
            {
                can.Dispose();
            }
            return ret;
        }

        /// <summary>
        /// Draws a test illustration on white: a part with a top block, a zigzag lattice and a base
        /// plate, plus dimension markers on the right side. The lattice fills down to half the
        /// bitmap height, or a quarter with halfHeight. When split is set, each side's two sizes
        /// must not sum to zero, because they are divided by that sum.
        /// </summary>
        public static SKBitmap CreateGridTestImage(int w, int h, SKColor fillColor, SKColor gridColor, bool split, float leftLowerSize, float leftUpperSize, float rightLowerSize, float rightUpperSize, float leftLowerValue, float leftUpperValue, float rightLowerValue, float rightUpperValue, bool halfHeight)
        {
            SKBitmap bitmap = DrawingHelpers.CreateBlankBitmap(w, h);
            using (SKCanvas canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);

                int topHeight = 15;
                int baseWidth = 60;
                int baseHeight = 10;

                using (SKPaint paint = new SKPaint())
                {
                    paint.Style = SKPaintStyle.Stroke;
                    paint.IsAntialias = true;
                    paint.StrokeWidth = 4;
                    paint.Color = gridColor;

                    // With baseWidth 60 the lattice cells are 20 pixels square, between x 20 and x
                    // 40.
                    int step = baseWidth / 3;
                    int right = 2 * step;
                    int lastY = 0;
                    int maxY = bitmap.Height / 2;

                    if (halfHeight)
                    {
                        maxY /= 2;
                    }

                    // Each pass draws two crossing diagonals in one cell and records where that
                    // cell ends. For h = 200, maxY is 100, so cells start at 15, 35, 55, 75 and 95
                    // and lastY ends at 115; if maxY is 15 or less no cell is drawn and lastY
                    // stays 0.
                    for (int yPos = topHeight; yPos < maxY; yPos += step)
                    {
                        canvas.DrawLine(step, yPos, right, yPos + step, paint);
                        canvas.DrawLine(right, yPos, step, yPos + step, paint);
                        lastY = yPos + step;
                    }

                    // The two vertical rails run from the top block to 5 pixels past the last
                    // cell, joining the crosses into one lattice.
                    canvas.DrawLine(step, topHeight, step, lastY + 5, paint);
                    canvas.DrawLine(right, topHeight, right, lastY + 5, paint);
                }

                SKPoint[] plate = new SKPoint[]
                {
                    new SKPoint(0, bitmap.Height - 2 * baseHeight),
                    new SKPoint(0, bitmap.Height - baseHeight),
                    new SKPoint(baseWidth, bitmap.Height - baseHeight),
                    new SKPoint(baseWidth, bitmap.Height - 2 * baseHeight)
                };
                DrawingHelpers.DrawPolygon(canvas, plate, gridColor, true, true);

                SKPoint[] top = new SKPoint[]
                {
                    new SKPoint(0, 0),
                    new SKPoint(0, topHeight),
                    new SKPoint(baseWidth, topHeight),
                    new SKPoint(baseWidth / 2, topHeight / 2),
                    new SKPoint(baseWidth / 2, 0)
                };
                DrawingHelpers.DrawPolygon(canvas, top, fillColor, true, true);

                SKPoint[] bottom = new SKPoint[]
                {
                    new SKPoint(0, bitmap.Height - baseHeight),
                    new SKPoint(0, bitmap.Height),
                    new SKPoint(baseWidth + baseHeight, bitmap.Height),
                    new SKPoint(baseWidth + baseHeight, bitmap.Height - 3 * baseHeight),
                    new SKPoint(baseWidth, bitmap.Height - 3 * baseHeight),
                    new SKPoint(baseWidth, bitmap.Height - baseHeight)
                };
                DrawingHelpers.DrawPolygon(canvas, bottom, fillColor, true, true);

                // Both dimension ends sit at the same x, to the right of the bitmap center,
                // spanning from the top block's lower edge down to the base.
                SKPoint bottomPoint = new SKPoint(bitmap.Width / 2 + baseWidth / 2, bitmap.Height - baseHeight);
                SKPoint topPoint = new SKPoint(bitmap.Width / 2 + baseWidth / 2, topHeight);

                SKColor textColor = RenderDefaults.GetPrimaryTextColor();
                SKColor lightTextColor = DrawingHelpers.OffsetColor(textColor, 40);
                SKColor rightLowerColor = SKColors.OrangeRed;
                SKColor rightUpperColor = SKColors.Orange;
                RenderDefaults.PickContrastColor();

                using (SKPaint dashPaint = new SKPaint())
                {
                    dashPaint.Style = SKPaintStyle.Stroke;
                    dashPaint.StrokeWidth = 1;
                    dashPaint.Color = SKColors.DarkGray;
                    dashPaint.IsAntialias = true;
                    dashPaint.PathEffect = SKPathEffect.CreateDash(new float[] { 3, 3 }, 0);

                    // Dashed guide lines start 5 pixels past the part and stop 10 pixels before
                    // the dimension axis, linking the top and bottom of the part to the dimension
                    // ends.
                    int gap = baseHeight / 2;
                    canvas.DrawLine(baseWidth + gap + baseHeight, bitmap.Height - baseHeight, topPoint.X - 2 * gap, bitmap.Height - baseHeight, dashPaint);
                    canvas.DrawLine(baseWidth + gap, topHeight, topPoint.X - 2 * gap, topHeight, dashPaint);
                }

                if (split)
                {
                    float leftTotal = leftUpperSize + leftLowerSize;
                    // The split point lies at the upper share of the height between the top and
                    // the base: for h = 200 with an upper size of 1 and a lower size of 3 it is 15
                    // + (int)(0.25 * 175) = 58.
                    SKPoint leftMid = new SKPoint(bitmap.Width / 2 + baseWidth / 2, topHeight + (int)(leftUpperSize / leftTotal * (bitmap.Height - baseHeight - topHeight)));
                    DrawingHelpers.DrawDimension(canvas, bottomPoint, leftMid, lightTextColor, leftLowerValue, leftLowerSize, false);
                    DrawingHelpers.DrawDimension(canvas, leftMid, topPoint, textColor, leftUpperValue, leftUpperSize, false);

                    float rightTotal = rightUpperSize + rightLowerSize;
                    SKPoint rightMid = new SKPoint(bitmap.Width / 2 + baseWidth / 2, topHeight + (int)(rightUpperSize / rightTotal * (bitmap.Height - baseHeight - topHeight)));
                    // The right side is drawn from top to bottom with the orange colors and its
                    // final flag set, while the left side runs from bottom to top without it.
                    DrawingHelpers.DrawDimension(canvas, topPoint, rightMid, rightUpperColor, rightUpperValue, rightUpperSize, true);
                    DrawingHelpers.DrawDimension(canvas, rightMid, bottomPoint, rightLowerColor, rightLowerValue, rightLowerSize, true);
                }
                else
                {
                    DrawingHelpers.DrawDimension(canvas, bottomPoint, topPoint, lightTextColor, leftLowerValue, leftLowerSize, false);
                    DrawingHelpers.DrawDimension(canvas, topPoint, bottomPoint, rightUpperColor, rightLowerValue, rightLowerSize, true);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Draws a white ellipse on black, centered on the bottom right corner with radii w and h,
        /// so only its upper-left quarter appears as one curve across the bitmap. Smoothing is just
        /// on or off, so every level other than off gives the same image.
        /// </summary>
        public static SKBitmap CreateAntiAliasingSample(AntiAliasing aa, int w, int h)
        {
            SKBitmap bitmap = DrawingHelpers.CreateBlankBitmap(w, h);
            using (SKCanvas canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.Black);
                using (SKPaint paint = new SKPaint())
                {
                    paint.IsAntialias = aa != AntiAliasing.off;
                    paint.Color = SKColors.White;
                    paint.Style = SKPaintStyle.Fill;
                    canvas.DrawOval(w, h, w, h, paint);
                }
            }
            return bitmap;
        }

        public static SKBitmap CreateMeasurementImage(int w, int h)
        {
            SKBitmap bitmap = DrawingHelpers.CreateBlankBitmap(w, h);
            using (SKCanvas canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);
                using (SKPaint paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.Color = SKColors.White;
                    paint.Style = SKPaintStyle.Fill;

                    // Four corner points of a zigzag, 3 to 5 pixels inside the edges: for w = 90
                    // and h = 60 they are (3,57), (30,3), (72,55) and (87,30).
                    SKPoint dt = new SKPoint(3, h - 3);
                    SKPoint da = new SKPoint(w / 3, 3);
                    SKPoint dc = new SKPoint(4 * w / 5, h - 5);
                    SKPoint db = new SKPoint(w - 3, h / 2);

                    List<SKPoint> positions = new List<SKPoint>();
                    positions.Add(dt);
                    positions.Add(da);
                    positions.Add(dc);
                    positions.Add(db);

                    // Joins consecutive points in black, so the three segments run dt to da, da to
                    // dc and dc to db.
                    for (int i = 0; i < positions.Count - 1; i++)
                    {
                        paint.StrokeWidth = 1;
                        paint.Color = SKColors.Black;
                        canvas.DrawLine(positions[i], positions[i + 1], paint);
                    }

                    // The thick green line joins the first and last points directly, forming the
                    // base line that the red distance is measured against.
                    paint.Color = SKColors.Green;
                    paint.StrokeWidth = 3;
                    canvas.DrawLine(dt, db, paint);

                    paint.Color = SKColors.Red;
                    paint.StrokeWidth = 2;

                    // The red line runs from da to the point Geometry2.ProjectOnLine returns for
                    // da and the base line dt to db; the label is drawn in the same red just right
                    // of and below da.
                    Vector2 projected = Geometry2.ProjectOnLine(new Vector2(dt.X, dt.Y), new Vector2(db.X, db.Y), new Vector2(da.X, da.Y));
                    SKPoint projectionPoint = new SKPoint(projected.X, projected.Y);
                    canvas.DrawLine(da, projectionPoint, paint);

                    SKPoint textOffset = new SKPoint(da.X + 5, da.Y + 10);
                    canvas.DrawText("XY correction", textOffset, paint);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Draws the lower half of an ellipse centered on the top edge with horizontal radius w/2.
        /// Any non-zero adaptionPct, positive or negative, shrinks the filled shape's vertical
        /// radius by 5 pixels and adds a red outline at full size: for h = 100 the black outline
        /// has radius 90 and the red one 95.
        /// </summary>
        public static SKBitmap CreateResinTestImage(float adaptionPct, int w, int h)
        {
            int s = 5;
            if (adaptionPct == 0)
            {
                s = 0;
            }
            SKBitmap bitmap = DrawingHelpers.CreateBlankBitmap(w, h);
            using (SKCanvas canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);
                using (SKPaint paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.Color = RenderDefaults.GetFrameColor();
                    paint.Style = SKPaintStyle.Fill;
                    canvas.DrawOval(w / 2, 0, w / 2, h - 5 - s, paint);
                    paint.Style = SKPaintStyle.Stroke;
                    paint.Color = SKColors.Black;
                    paint.StrokeWidth = 1;
                    canvas.DrawOval(w / 2, 0, w / 2, h - 5 - s, paint);
                    if (s > 0)
                    {
                        paint.Color = SKColors.Red;
                        paint.StrokeWidth = 1;
                        canvas.DrawOval(w / 2, 0, w / 2, h - 5, paint);
                    }
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Draws an isometric box as the reference shape; any axis scale that is not exactly 1
        /// grows or shrinks that side by a fixed 3 pixels whatever the magnitude, so 1.02 and 2
        /// look the same. When any axis differs, a red outline of the unscaled box is drawn last,
        /// on top, for comparison.
        /// </summary>
        public static SKBitmap CreateCircleTestImage(int w, int h, float scaleX, float scaleY, float scaleZ)
        {
            SKBitmap bitmap = DrawingHelpers.CreateBlankBitmap(w, h);
            using (SKCanvas canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);

                float halfWidth = w / 2f;
                float bottom = h - 2;
                float zSize = h / 3f;
                float ySize = h / 2f;
                float xSize = h / 2f;

                float refHalfWidth = w / 2f;
                float refBottom = h - 2;
                float refZSize = h / 3f;
                float refYSize = h / 2f;
                float refXSize = h / 2f;

                // Exact float comparison: 1.0000001 already counts as scaled and triggers the red
                // reference outline.
                if (scaleY == 1f && scaleX == 1f && scaleZ == 1f)
                {
                    DrawingHelpers.DrawIsometricBox(canvas, RenderDefaults.GetFrameColor(), halfWidth, bottom, ySize, xSize, zSize, true);
                    DrawingHelpers.DrawIsometricBox(canvas, SKColors.Black, halfWidth, bottom, ySize, xSize, zSize, false);
                }
                else
                {
                    if (scaleY != 1f)
                    {
                        if (scaleY > 1f)
                        {
                            ySize += 3;
                        }
                        else
                        {
                            ySize -= 3;
                        }
                    }
                    if (scaleX != 1f)
                    {
                        if (scaleX > 1f)
                        {
                            xSize += 3;
                        }
                        else
                        {
                            xSize -= 3;
                        }
                    }
                    if (scaleZ != 1f)
                    {
                        if (scaleZ > 1f)
                        {
                            zSize += 3;
                        }
                        else
                        {
                            zSize -= 3;
                        }
                    }

                    DrawingHelpers.DrawIsometricBox(canvas, RenderDefaults.GetFrameColor(), halfWidth, bottom, ySize, xSize, zSize, true);
                    DrawingHelpers.DrawIsometricBox(canvas, SKColors.Black, halfWidth, bottom, ySize, xSize, zSize, false);
                    DrawingHelpers.DrawIsometricBox(canvas, SKColors.Red, refHalfWidth, refBottom, refYSize, refXSize, refZSize, false);
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Millisecond estimate from lift, exposure and retract per layer, leaving off and rest
        /// times out. Speeds are per minute: 5000 / (50 / 60) gives about 6000 ms, so with the
        /// machine-id defaults a bottom layer costs about 22000 ms and a normal layer about 16000.
        /// The sum is an int, so it holds at most about 24.8 days.
        /// </summary>
        public int GetEstimatedPrintTimeMs(int numberOfLayers)
        {
            int ret = 0;

            for (int layerNr = 0; layerNr < numberOfLayers; layerNr++)
            {
                if (layerNr < ExposureNrOfBottomLayers)
                {
                    ret += (int)(1000f * ZLiftDistance / (ZLiftSpeedBottom / 60.0));
                    ret += ExposureTimeBottom;
                    // A bottom retract speed of exactly zero falls back to the normal retract
                    // speed, so an unset value does not end up as a divisor.
                    float zSpeedRetract = ZLiftSpeedRetractBottom == 0 ? ZLiftSpeedRetract : ZLiftSpeedRetractBottom;
                    ret += (int)(1000f * ZLiftDistance / (zSpeedRetract / 60.0));
                }
                else
                {
                    ret += (int)(1000f * ZLiftDistance / (ZLiftSpeed / 60.0));
                    ret += ExposureTime;
                    ret += (int)(1000f * ZLiftDistance / (ZLiftSpeedRetract / 60.0));
                }
            }

            return ret;
        }

        /// <summary>
        /// Splits the seconds into hours, minutes and seconds and shows only the two largest units:
        /// 3725 s gives hours 1 and minutes 2, 188 s gives 3 minutes with the seconds dropped, and
        /// 45 s gives "45s".
        /// </summary>
        public string GetPrintTimeText(Machine m, int numberOfLayers)
        {
            int totalSecondsRounded = GetPrintTimeSeconds(m, numberOfLayers);

            int totalMinutes = totalSecondsRounded / 60;
            int ss = totalSecondsRounded % 60;
            int mm = totalMinutes % 60;
            int hh = totalMinutes / 60;

            if (hh > 0)
            {
                return hh.ToString() + " " + ResourceStrings.Hours() + " " + mm.ToString() + " " + ResourceStrings.Minutes();
            }
            else
            {
                if (hh <= 0 && totalMinutes > 0)
                {
                    return mm.ToString() + " " + ResourceStrings.Minutes();
                }
                else
                {
                    return ss.ToString() + "s";
                }
            }
        }

        /// <summary>
        /// Returns whole seconds. For DLP machines each layer adds exposure, off time, lift and
        /// retract; other machine types, or the override flag, use layers times AverageLayerTime.
        /// With the machine-id defaults a bottom layer costs about 23000 ms and a normal one about
        /// 17000, so 3 bottom plus 7 normal layers come to 188 seconds.
        /// </summary>
        public int GetPrintTimeSeconds(Machine m, int numberOfLayers)
        {
            int ret = 0;

            if (AverageLayerTimeAsOverridePrintTime)
            {
                // AverageLayerTime is in milliseconds like every other term here, so 100 layers at
                // 14000 give 1400000 ms, which becomes 1400 seconds after the final division.
                ret = numberOfLayers * AverageLayerTime;
            }
            else
            {
                if (m.Type == MachineType.DLP)
                {
                    for (int layerNr = 0; layerNr < numberOfLayers; layerNr++)
                    {
                        if (layerNr < ExposureNrOfBottomLayers)
                        {
                            ret += ExposureTimeBottom;
                            ret += ExposureOffTimeBetweenLayersBottom;
                            // Bottom layers use the bottom lift distance for both lift and
                            // retract, with distance / speed * 60000 giving milliseconds: 5 / 50 *
                            // 60000 is about 6000.
                            int lift = (int)((ZLiftDistanceBottom / ZLiftSpeedBottom) * 60000f);
                            float zSpeedRetract = ZLiftSpeedRetractBottom == 0 ? ZLiftSpeedRetract : ZLiftSpeedRetractBottom;
                            int retract = (int)((ZLiftDistanceBottom / zSpeedRetract) * 60000f);
                            ret = ret + lift;
                            ret = ret + retract;
                        }
                        else
                        {
                            ret += ExposureTime;
                            ret += ExposureOffTimeBetweenLayers;
                            int lift = (int)((ZLiftDistance / ZLiftSpeed) * 60000f);
                            // Normal layers take no zero fallback for the retract speed, so
                            // ZLiftSpeedRetract has to be positive for the estimate to be finite.
                            int retract = (int)((ZLiftDistance / ZLiftSpeedRetract) * 60000f);
                            ret = ret + lift;
                            ret = ret + retract;
                        }
                    }
                }
                else
                {
                    ret = numberOfLayers * AverageLayerTime;
                }
            }

            // note that ret is in milliseconds
            ret /= 1000;

            // The division by 1000 truncates, so 1999 ms counts as 1 second and anything under
            // 1000 ms as 0.
            return ret;
        }
    }
}
