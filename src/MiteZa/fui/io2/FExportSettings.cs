/*
 * Holds option groups for importing and exporting models: one sealed class per format and
 * direction (STL, SVG, SLC and PLY export; support files, SLC, SVG and PLY import), all deriving
 * from FSubSettings and copied through its shallow Clone. Each property wraps a private field
 * whose initializer is the value a new instance starts with. Most properties also carry an
 * attribute from MiteZa.fsettings.v2 whose SettingTier and ModelMesh arguments match the direction
 * and format of the enclosing class.
 */
using System;
using System.Text;
using MiteZa.fsettings.v2;

namespace MiteZa.fui.io2
{
    /// <summary>
    /// Has no fields of its own. [Serializable] is not inherited, so each subclass repeats it;
    /// runtime serialization stores the private fields by name, so renaming one changes the stored
    /// form.
    /// </summary>
    [Serializable]
    public abstract class FSubSettings
    {
        /// <summary>
        /// MemberwiseClone builds an object of the runtime subclass and copies every field, so the
        /// result must be cast back to the concrete type to reach its properties; assigning a
        /// property on the copy replaces only the copy's field and leaves the original's values as
        /// they were.
        /// </summary>
        public FSubSettings Clone()
        {
            return (FSubSettings)this.MemberwiseClone();
        }
    }

    [Serializable]
    public sealed class FExportStlSettings : FSubSettings
    {
        /// <summary>
        /// Like every setter in this file, this one assigns the value without checks; nothing here
        /// compares it with the attribute arguments.
        /// </summary>
        [ToggleChoice("BinaryStlDefault", "Ascii", null, SettingTier.Export, ModelMesh.Stl)]
        public bool Binary { get { return this.binary; } set { this.binary = value; } }
        private bool binary = true;

        /// <summary>
        /// The only property in this class without a setting attribute; it still starts true and is
        /// copied by Clone like the rest.
        /// </summary>
        public bool IncludeAttachedObjects { get { return this.includeAttachedObjects; } set { this.includeAttachedObjects = value; } }
        private bool includeAttachedObjects = true;

        [BoolSetting("ExportStlSeperateFiles", null, SettingTier.Export, ModelMesh.Stl, false)]
        public bool SeperateFiles { get { return this.seperateFiles; } set { this.seperateFiles = value; } }
        private bool seperateFiles = false;

        [BoolSetting("ExportStlSeperateSupportFiles", null, SettingTier.Export, ModelMesh.Stl, true)]
        public bool SeperateSupportFiles { get { return this.seperateSupportFiles; } set { this.seperateSupportFiles = value; } }
        private bool seperateSupportFiles = false;

        [TextSetting("Suffix", null, SettingTier.Export, ModelMesh.Stl, ".stl", true)]
        public string SeperateSupportFilesSuffix { get { return this.seperateSupportFilesSuffix; } set { this.seperateSupportFilesSuffix = value; } }
        private string seperateSupportFilesSuffix = ".stl";

        [BoolSetting("ExportStlZCorrectTo0", null, SettingTier.Export, ModelMesh.Stl, false)]
        public bool ZCorrection { get { return this.zCorrectionTo0; } set { this.zCorrectionTo0 = value; } }
        private bool zCorrectionTo0 = false;
    }

    /// <summary>
    /// SVG export options. The five settings it shares with FExportSlcSettings (LayerThickness,
    /// HorizontalSizeCompensation, ReduceCurves, ReduceCurvesAllowedError, RemoveIntersections)
    /// start from the same field values in both classes: 0.05, 0, true, 0.005 and true.
    /// </summary>
    [Serializable]
    public sealed class FExportSvgSettings : FSubSettings
    {
        [MeshDimensions("LayerThickness", null, SettingTier.Export, ModelMesh.Svg, 3, 0.001f, 10.0, 0.01f, "mm")]
        public float LayerThickness { get { return this.layerThickness; } set { this.layerThickness = value; } }
        private float layerThickness = 0.05f; //50 microns

        [MeshDimensions("HorizontalSizeCompensation", null, SettingTier.Export, ModelMesh.Svg, 3, -10.0, 10.0, 0.01f, "mm")]
        public float HorizontalSizeCompensation { get { return this.horizontalSizeCompensation; } set { this.horizontalSizeCompensation = value; } }
        private float horizontalSizeCompensation = 0.0f;

        [BoolSetting("ReduceCurves", null, SettingTier.Export, ModelMesh.Svg, false)]
        public bool ReduceCurves { get { return this.reduceCurves; } set { this.reduceCurves = value; } }
        private bool reduceCurves = true;

        [MeshDimensions("MaximumDeviationFromCurve", null, SettingTier.Export, ModelMesh.Svg, 3, -10.0, 10.0, 0.01f, "mm", Indented = true)]
        public float ReduceCurvesAllowedError { get { return this.reduceCurvesAllowedError; } set { this.reduceCurvesAllowedError = value; } }
        /// <summary>
        /// The 0.005 mm start value is a tenth of the 0.05 mm default layer thickness; its
        /// attribute is marked Indented and sits right after the ReduceCurves flag.
        /// </summary>
        private float reduceCurvesAllowedError = 0.005f;

        [BoolSetting("JoinAllSvgLayersInOneFile", null, SettingTier.Export, ModelMesh.Svg, false)]
        public bool JoinAllSVGLayersInOneFile { get { return this.joinAllSVGLayersInOneFile; } set { this.joinAllSVGLayersInOneFile = value; } }
        private bool joinAllSVGLayersInOneFile = false;

        [BoolSetting("ZipSliceExport", null, SettingTier.Export, ModelMesh.Svg, false)]
        public bool ZipSliceExport { get { return this.zipSliceExport; } set { this.zipSliceExport = value; } }
        private bool zipSliceExport = false;

        [ToggleChoice("LayerAsSvgPolygons", "LayerAsSvgPath", null, SettingTier.Export, ModelMesh.Svg)]
        public bool LayerAsSvgPolygons { get { return this.layerAsSvgPolygons; } set { this.layerAsSvgPolygons = value; } }
        private bool layerAsSvgPolygons = false;

        [ToggleChoice("SizesInMm", "SizesInPixels", null, SettingTier.Export, ModelMesh.Svg)]
        public bool SizeInMm { get { return this.sizeInMm; } set { this.sizeInMm = value; } }
        private bool sizeInMm = false;

        [BoolSetting("CropOutputToPartBoundingBox", "CropOutputToPartBoundingBoxDesc", SettingTier.Export, ModelMesh.Svg, false)]
        public bool SizeLimitToBoundingBox { get { return this.sizeLimitBB; } set { this.sizeLimitBB = value; } }
        private bool sizeLimitBB = false;

        [BoolSetting("RemoveIntersections", null, SettingTier.Export, ModelMesh.Svg, false)]
        public bool RemoveIntersections { get { return this.removeIntersections; } set { this.removeIntersections = value; } }
        private bool removeIntersections = true;
    }


    [Serializable]
    public sealed class FImportSupportSettings : FSubSettings
    {
        [MeshDimensions("Thickness", "AddThickness", SettingTier.Import, ModelMesh.MaterialiseMagicsThinSupports, 2, 0.0, 10.0, 0.1f, "mm")]
        public float SupportFilesThickness { get { return this.supportFilesThickness; } set { this.supportFilesThickness = value; } }
        private float supportFilesThickness = 0.350f; //(350 microns)

        /// <summary>
        /// The suffix starts as ".stl", the same text the STL export support suffix starts with.
        /// </summary>
        [TextSetting("SupportFileNameDistinction", null, SettingTier.Import, ModelMesh.MaterialiseMagicsThinSupports, ".stl", false)]
        public string SupportFilesSuffix { get { return this.supportFilesSuffix; } set { this.supportFilesSuffix = value; } }
        private string supportFilesSuffix = ".stl";
    }

    /// <summary>
    /// SLC import options. FImportSvgSettings declares the same six properties with the same
    /// starting values: import toggle on, XYResolution 0.1, source file not kept, ReduceMesh off
    /// with ReduceMeshPct 70, and multithreading on.
    /// </summary>
    [Serializable]
    public sealed class FImportSlcSettings : FSubSettings
    {
        [ToggleChoice("ImportSLC", "ConvertToMesh", null, SettingTier.Import, ModelMesh.Slc)]
        public bool ImportSLC { get { return this.importSLC; } set { this.importSLC = value; } }
        private bool importSLC = true;

        /// <summary>
        /// The five properties after ImportSLC carry Indented = true in their attributes; ImportSLC
        /// itself does not.
        /// </summary>
        [MeshDimensions("XYResolution", null, SettingTier.Import, ModelMesh.Slc, 3, 0.01f, 10.0, 0.01f, "mm", Indented = true)]
        public float XYResolution { get { return this.xYResolution; } set { this.xYResolution = value; } }
        private float xYResolution = 0.1f;

        [BoolSetting("KeepSLCFile", null, SettingTier.Import, ModelMesh.Slc, false, Indented = true)]
        public bool KeepSLCFile { get { return this.keepSLCFile; } set { this.keepSLCFile = value; } }
        private bool keepSLCFile = false;

        [BoolSetting("ReduceMesh", null, SettingTier.Import, ModelMesh.Slc, false, Indented = true)]
        public bool ReduceMesh { get { return this.reduceMesh; } set { this.reduceMesh = value; } }
        private bool reduceMesh = false;

        [MeshDimensions("Percentage", null, SettingTier.Import, ModelMesh.Slc, 0, 10.0, 99.0, 1.0, "%", Indented = true)]
        public float ReduceMeshPct { get { return this.reduceMeshPct; } set { this.reduceMeshPct = value; } }
        /// <summary>
        /// Stored as a whole percentage, so 70.0f means 70 percent, not a 0-to-1 fraction.
        /// </summary>
        private float reduceMeshPct = 70.0f;

        [BoolSetting("UseMultiThreadingForCalculation", null, SettingTier.Import, ModelMesh.Slc, false, Indented = true)]
        public bool UseMultiThreading { get { return this.useMultiThreading; } set { this.useMultiThreading = value; } }
        private bool useMultiThreading = true;
    }

    [Serializable]
    public sealed class FImportSvgSettings : FSubSettings
    {
        [ToggleChoice("ImportSVG", "ConvertToMesh", null, SettingTier.Import, ModelMesh.Svg)]
        public bool ImportSvg { get { return this.importSVG; } set { this.importSVG = value; } }
        private bool importSVG = true;

        [MeshDimensions("XYResolution", null, SettingTier.Import, ModelMesh.Svg, 3, 0.01f, 10.0, 0.01f, "mm", Indented = true)]
        public float XYResolution { get { return this.xYResolution; } set { this.xYResolution = value; } }
        private float xYResolution = 0.1f;

        [BoolSetting("KeepSVGFile", null, SettingTier.Import, ModelMesh.Svg, false, Indented = true)]
        public bool KeepSvgFile { get { return this.keepSvgFile; } set { this.keepSvgFile = value; } }
        private bool keepSvgFile = false;

        [BoolSetting("ReduceMesh", null, SettingTier.Import, ModelMesh.Svg, false, Indented = true)]
        public bool ReduceMesh { get { return this.reduceMesh; } set { this.reduceMesh = value; } }
        private bool reduceMesh = false;

        [MeshDimensions("Percentage", null, SettingTier.Import, ModelMesh.Svg, 0, 10.0, 99.0, 1.0, "%", Indented = true)]
        public float ReduceMeshPct { get { return this.reduceMeshPct; } set { this.reduceMeshPct = value; } }
        private float reduceMeshPct = 70.0f;

        [BoolSetting("UseMultiThreadingForCalculation", null, SettingTier.Import, ModelMesh.Svg, false, Indented = true)]
        public bool UseMultiThreading { get { return this.useMultiThreading; } set { this.useMultiThreading = value; } }
        private bool useMultiThreading = true;
    }

    [Serializable]
    public sealed class FImportPlySettings : FSubSettings
    {
        [EnumSetting("Unit", "SelectUnit", SettingTier.Import, ModelMesh.Ply, typeof(FUnit))]
        public FUnit ImportUnit { get { return this.importUnit; } set { this.importUnit = value; } }
        /// <summary>
        /// No initializer, so a new group starts at default(FUnit).
        /// </summary>
        private FUnit importUnit;
    }

    /// <summary>
    /// SLC export options: the five slicing values shared with FExportSvgSettings, plus first-layer
    /// placement, line ending and file-splitting flags.
    /// </summary>
    [Serializable]
    public sealed class FExportSlcSettings : FSubSettings
    {
        [MeshDimensions("LayerThickness", null, SettingTier.Export, ModelMesh.Slc, 3, 0.001f, 10.0, 0.01f, "mm")]
        public float LayerThickness { get { return this.layerThickness; } set { this.layerThickness = value; } }
        private float layerThickness = 0.05f;

        [MeshDimensions("HorizontalSizeCompensation", null, SettingTier.Export, ModelMesh.Slc, 3, -10.0, 10.0, 0.01f, "mm")]
        public float HorizontalSizeCompensation { get { return this.horizontalSizeCompensation; } set { this.horizontalSizeCompensation = value; } }
        private float horizontalSizeCompensation = 0.0f;

        [BoolSetting("ReduceCurves", null, SettingTier.Export, ModelMesh.Slc, true)]
        public bool ReduceCurves { get { return this.reduceCurves; } set { this.reduceCurves = value; } }
        private bool reduceCurves = true;

        [MeshDimensions("MaximumDeviationFromCurve", null, SettingTier.Export, ModelMesh.Slc, 3, -10.0, 10.0, 0.01f, "mm", Indented = true)]
        public float ReduceCurvesAllowedError { get { return this.reduceCurvesAllowedError; } set { this.reduceCurvesAllowedError = value; } }
        private float reduceCurvesAllowedError = 0.005f;

        [BoolSetting("RemoveIntersections", null, SettingTier.Export, ModelMesh.Slc, true)]
        public bool RemoveIntersections { get { return this.removeIntersections; } set { this.removeIntersections = value; } }
        private bool removeIntersections = true;

        [BoolSetting("FirstLayerAtZ0", null, SettingTier.Export, ModelMesh.Slc, false)]
        public bool FirstLayerAtZ0 { get { return this.firstLayerAtZ0; } set { this.firstLayerAtZ0 = value; } }
        private bool firstLayerAtZ0 = false;

        [EnumSetting("EndOfLine", null, SettingTier.Export, ModelMesh.Slc, typeof(FEndOfLineChar))]
        public FEndOfLineChar EndOfLineChar { get { return this.endOfLineChar; } set { this.endOfLineChar = value; } }
        /// <summary>
        /// The only end-of-line setting among these groups; a new group starts at
        /// FEndOfLineChar.CRLF.
        /// </summary>
        private FEndOfLineChar endOfLineChar = FEndOfLineChar.CRLF;

        [BoolSetting("ExportSlcSeperateFiles", null, SettingTier.Export, ModelMesh.Slc, false)]
        public bool SeperateFiles { get { return this.seperateFiles; } set { this.seperateFiles = value; } }
        private bool seperateFiles = false;

        [BoolSetting("ExportSlcSeperateSupportFiles", null, SettingTier.Export, ModelMesh.Slc, false)]
        public bool SeperateSupportFiles { get { return this.seperateSupportFiles; } set { this.seperateSupportFiles = value; } }
        private bool seperateSupportFiles = false;

        [TextSetting("Suffix", null, SettingTier.Export, ModelMesh.Slc, "", true)]
        public string SeperateSupportFilesSuffix { get { return this.seperateSupportFilesSuffix; } set { this.seperateSupportFilesSuffix = value; } }
        /// <summary>
        /// Starts as string.Empty, while the STL export support suffix starts as ".stl".
        /// </summary>
        private string seperateSupportFilesSuffix = string.Empty;
    }

    /// <summary>
    /// PLY export options; the PLY exporter reads none yet, so the group is empty.
    /// </summary>
    [Serializable]
    public sealed class FExportPlySettings : FSubSettings
    {
    }
}
