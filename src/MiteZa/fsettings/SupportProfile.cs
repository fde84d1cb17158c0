using MiteZa.objects;
using SkiaSharp;
using System;
using System.IO;
using System.Xml.Serialization;

namespace MiteZa.fsettings
{
    /// <summary>
    /// How surface or support placement should behave.
    /// </summary>
    [Serializable] [FlagAttribute2(0)] [FlagAttribute(1)]
    public sealed class SupportProfile
    {
        /// <summary>
        /// Parameter structure to store support object per machine
        /// </summary>
        /// <param name="machineId">The machine the support profile belongs to.</param>
        public SupportProfile(Guid machineId)
        {
            // The thumbnail is rendered before any field is set, so SImage is still null here and
            // RenderThumbnail takes the cached bitmap path. At size 150 it returns that bitmap
            // directly, without drawing markers on it.
            MemoryStream ms = new MemoryStream();
            SKBitmap bmp = RenderThumbnail(150, false);
            SKData data = bmp.Encode(SKEncodedImageFormat.Png, 100);
            data.SaveTo(ms);
            // The PNG bytes become the stored picture. Later RenderThumbnail calls decode them
            // again instead of reaching for the cached image.
            SImage = ms.ToArray();
            // A fresh Guid per construction means two profiles made for the same machine never
            // share an id.
            ProfileId = Guid.NewGuid();
            SMachineId = machineId;
            SName = "New support settings";
            Density = 100;
            CriticalAngle = 30;
            // The tip, beam, foot and diameter values from here on are provisional.
            // ApplyPresetDimensions at the end overwrites TipDiameter, TipBeamDiameter,
            // TipContactDepth, TopBeamLength, TopBeamJointMultiplier, Diameter, FootHeight,
            // FootDiameterTop and FootDiameterBottom with medium-preset values.
            TipDiameter = 0.5f;
            TipBeamDiameter = TipDiameter * 0.8f;
            TipContactDepth = 0.1f;
            TopBeamLength = 4;
            TopBeamJointMultiplier = 1.4f;
            CreaseOffset = true;
            CreaseOffsetAmount = 0.5f;
            PointPlacement = PointPlacement.CreasesAndSurfaces;
            PointSampling = PointSampling.Random;
            Diameter = 1;
            DiameterWideningFactor = 2;
            FootHeight = 1;
            FootDiameterBottom = 5;
            FootDiameterTop = 4;
            FootAddBaseplate = false;
            FootAbsoluteFootSizes = false;
            PlaceAboveBase = true;
            PlaceAboveBaseAmount = 8;
            StructureSegments = false;
            StructureSegmentsX = 2;
            StructureSegmentsY = 2;
            InternalSupports = true;
            InternalSupportsLowerBorder = 10;
            InternalSupportsLowerBorderProps = true;
            InternalSupportFeetCount = 3; // 3 feet at bottom

            // The medium preset (1.5, 0.8, 1.5) leaves TipDiameter at 1.5, Diameter at 0.8,
            // FootHeight at 1.5, FootDiameterTop at 3.4, FootDiameterBottom at 2.4 and
            // TopBeamLength at 4.6. These replace the values assigned above.
            var supportFactors = CreateMediumSize();
            // The preset also fills every per-structure settings object. A new profile therefore
            // starts with a consistent Cylinder geometry across single, lattice, tree and internal
            // supports.
            ApplyPresetDimensions(supportFactors.Item1, supportFactors.Item2, supportFactors.Item3, FSupportGeometryType.Cylinder);
        }

        /// <summary>
        /// Overloaded constructor
        /// </summary>
        public SupportProfile( )
        {
        }

        /// <summary>
        /// If it belongs to the default SupportProfile in a machine.
        /// </summary>
        public bool Default
        {
            get;
            set;
        }

        /// <summary>
        /// The Id of this support profile.
        /// </summary>
        public Guid ProfileId
        {
            get;
            set;
        }

        /// <summary>
        /// The machine the support profile belongs to.
        /// </summary>
        public Guid SMachineId{get;set;}
        
        /// <summary>
        /// The name of the support profile.
        /// </summary>
        public string SName{get;set;}

        /// <summary>
        /// The support profile archiving status.
        /// </summary>
        public bool SArchived
        {
            get;
            set;
        }

        /// <summary>
        /// A picture to visualize the support profile through its color and shape.
        /// </summary>
        public byte[] SImage
        {
            get;
            set;
        }

        ///<summary>
        /// The density percentage is a multiply for how many support points there will be generated. Together with the tip diameter it results in a density (mm) that is absolute to the model.
        /// Only relevant when using simple structure type.
        /// </summary>
        [CommandAttribute( "Density", SettingsCategory.SupportGenerationBasic, "The density percentage is a multiplier for how many support points will be generated. Together with the tip diameter it results in a density (mm) that is absolute to your model. Critical creases/surfaces will be sampled with this density.", 0 ) ] 
        public float Density{get;set;}

        ///<summary> 
        /// The critical build angle is a parameter to determine which crease or surface is critical or not. The critical parts receive support points. This is typically electrical machine dependent but a good start is an angle of 30 degrees.
        /// </summary>
        [CommandAttribute("Critical angle", SettingsCategory.SupportGenerationBasic, "The critical build angle determines which surfaces/creases are critical. Critical parts receive support points. This setting typically depends on your printer but a start would be 30 degrees. If you choose this value to low your prints might fail.", 0)]
        public float CriticalAngle{get;set;}

        ///<summary>
        /// Tip of the contact.
        /// </summary>
        [CommandAttribute("Tip diameter", SettingsCategory.SupportGenerationBasic, "The diameter in millimeter of the tip of connecting to your object. This influences the absolute density at which points are generated. Depending on your printer you can go as low as 0.1mm. The smaller the easier supports are removed.", 0)]
        public float TipDiameter{get;set;}

        /// <summary>
        /// Distance between the tip and the tip when it has reached its maximum diameter.
        /// </summary>
        [CommandAttribute("Length of the first beam", SettingsCategory.SupportGenerationAdvanced, "this has a big influence on how far your supports are from your model. It will depend a bit per model what is best.", 0)]
        public float TopBeamLength{get;set;}

        /// <summary>
        /// Multiplier for the diameter at the base of the tip. The value is combined with the biggest diameter it has reached.
        /// </summary>
        [CommandAttribute("Thickness multiplier top joint", SettingsCategory.SupportGenerationAdvanced, "this will make your top joint (just before the tip) bigger by this factor. This increases the strength of your connection to your object to reduce warping.", 0)]
        public float TopBeamJointMultiplier{get;set;}

        ///<summary>
        /// The placement of the point either on Creases or Creases and Surfaces.
        /// </summary>
        [CommandAttribute("Point placement", SettingsCategory.SupportGenerationBasic, "The way the software adds support points can also be chosen. For certain models it might not be useful to support surface but only to look at creases and vice versa.\n\nCreases & surfaces (places points at critical creases and critical surfaces)\nCreases only (best for geometrical shapes only like cubes, certain but not all machine parts etc.)\nSurface only (best for natural objects or highly detailed meshes)", 0)]
        public PointPlacement PointPlacement{get;set;}

        ///<summary>
        /// Normal mode of a surface from which it is determined on which face the support will be generated.
        /// </summary>
        [CommandAttribute("Surface sampling", SettingsCategory.SupportGenerationBasic, "This determines the method that is used for generating support points on a surface. A random placement is very fast. For placing the supports on a grid a slower calculation runs so this might take some more time. For some printers a regular interval between supports can produce better prints.", 0)]
        public PointSampling PointSampling{get;set;}

        /// <summary>
        /// When this flag is set the support tip will be offsetted a little from the crease. After that it will follow the crease path. 
        /// This might be handy if you have very sharp creases in your object. Then the support tip is not directly touching your sharp edge.
        /// </summary>
        [CommandAttribute("Crease offset", SettingsCategory.SupportGenerationAdvanced, "this will place your contact tips of your supports on a small distance from sharp creases in your part. This will enable you to print very sharp creases", 0)]
        public bool CreaseOffset { get; set; }

        /// <summary>
        /// Paired with CreaseOffset above. It holds how far the contact tip is moved away from the
        /// crease when that flag is set.
        /// </summary>
        public float CreaseOffsetAmount { get; set; }
        
        ///<summary>
        /// The algoritm will ignore small creases if this flag is checked.
        /// </summary>
        [CommandAttribute("Ignore small items", SettingsCategory.SupportGenerationAdvanced, "The support generation algorithm works by detecting amongst others creases and surfaces that are under a critical angle and need support. With these to options you can select at which size it should ignore these features. This might be handy if you have a large model with some small features at the bottom like a text imprint.", 0)]
        public bool IgnoreSmallCreases { get; set; }

        ///<summary> 
        /// All creases that are smaller than this amount will be ignored in the support generation process.
        /// </summary>
        public float IgnoreSmallCreasesAmount { get; set; }

        ///<summary>
        /// The algoritm will ignore small surfaces if this flag is checked.
        /// </summary>
        public bool IgnoreSmallSurfaces{get;set;}

        ///<summary> 
        /// All surfaces that are smaller than this area will be ingored in the support generation process.
        /// </summary>
        public float IgnoreSmallSurfacesAmount{get;set;}

        ///<summary> 
        /// The structure for supports. Can either be single or lattice.
        /// </summary>
        [CommandAttribute("Structure type", SettingsCategory.SupportGenerationBasic, "The strategy shows which options you have for automatically adding supports. It can be one of the following:\nSplit style lattice supports (recommended)\nSingle supports\nLattice supports", 0)]
        public SupportStructureType SupportStructureType { get; set; }

        ///<summary> 
        /// Diameter of a column in the splitting and combining algorithms.
        /// </summary>
        [CommandAttribute("Diameter", SettingsCategory.SupportGenerationBasic, "In the splitting/combining algorithms this is the starting diameter for a column", 0)]
        public float Diameter { get; set; }

        ///<summary>
        /// The widening factor will multiply the diameter of the column at the bottom to increase the strength of the column. Please note that not al columns get the factor.
        /// </summary>
        [CommandAttribute("Pole widening factor", SettingsCategory.SupportGenerationBasic, "This factor multiplies the diameter of columns at the bottom of the build table. Hence increasing your column strength. Please note the full multiplication is only reached at the highest column. The others are scaled down proportionally to their length. This keeps all columns proportionally the same.", 0)]
        public float DiameterWideningFactor { get; set; }

        ///<summary>
        /// Enable internal supports.
        /// </summary>
        [CommandAttribute("Internal supports", SettingsCategory.SupportGenerationBasic, "This option allows you to turn off any internal supports. This might be handy when you have an infill generated already for hollow parts.", 0)]
        public bool InternalSupports{get;set;}

        ///<summary>
        /// Determines how many feet (pads) there should be for the internal supports.
        /// </summary>
        [CommandAttribute("Internal supports", SettingsCategory.SupportGenerationAdvanced, "The internal support settings allow for more fine grained control over the automatically generated internal supports. Internal supports are categorized in 2 types based on their length; small or large. For both types you can set how many feet the algoritm should try to add. With more feet you create more stability for your supports but the downside is more post processing time.\n\n", 0)]
        public int InternalSupportFeetCount { get; set; }

        /// <summary>
        /// Paired with InternalSupports. It is only read by code outside this class; here it is
        /// just stored and serialized.
        /// </summary>
        public float InternalSupportsLowerBorder{get;set;}
        
        public bool InternalSupportsLowerBorderProps{get;set;}

        ///<summary>
        /// Enable segmented support structures. With these structures it is easier to remove supports from the model after printing.
        /// </summary>
        [CommandAttribute("Support segmentation", SettingsCategory.SupportGenerationAdvanced, "Segmentation allows you to create your supports in multiple parts. The main reason for this is to make support removal more easy.\n\n", 0)]
        public bool StructureSegments { get; set; }

        ///<summary>
        ///The number of horizontal segments.
        /// </summary>
        public int StructureSegmentsX{get;set;}
        /// <summary>
        ///The number of vertical segments.
        /// </summary>
        public int StructureSegmentsY{get;set;}

        /// <summary>
        /// If this flag is checked the support generation places your object at a certain height above the base.
        /// </summary>
        [CommandAttribute("Place above base", SettingsCategory.SupportGenerationBasic, "If this option is checked the support generation places your object at an exact height above the base.", 0)]
        public bool PlaceAboveBase { get; set; }

        /// <summary>
        /// See property <see cref="PlaceAboveBase"/>.
        /// </summary>
        public float PlaceAboveBaseAmount{get;set;}
 
        /// <summary>
        /// Support height of the foot (bottom part).
        /// </summary>
        [CommandAttribute("Foot height", SettingsCategory.SupportGenerationBasic, "This option adapts the height of the feet of the generated supports.", 0)]
        public float FootHeight{get;set;}

        /// <summary>
        /// The top part of the foot diameter.
        /// </summary>
        public float FootDiameterTop{get;set;}

        /// <summary>
        /// The bottom part of the foot diameter.
        /// </summary>
        public float FootDiameterBottom{get;set;}

        /// <summary>
        /// When the flag is true the foot sizes will be used as absolute values instead of the relative width of the support it is connected to. 
        /// </summary>
        [CommandAttribute("Absolute foot sizes", SettingsCategory.SupportGenerationBasic, "This option allows you to use an absolute size for the feet of the automatically generated supports. This gives you a little more flexibility when peeling your models from the build platform.", 0)]
        public bool FootAbsoluteFootSizes{get;set;}

        /// <summary>
        /// If you want to add a baseplate support to the whole model after generation.
        /// </summary>
        [CommandAttribute("Base plate", SettingsCategory.SupportGenerationBasic, "Check this option if you would like to add a base plate support right after generation. This can be added later on as well.", 0)]
        public bool FootAddBaseplate{get;set;}

        /// <summary>
        /// Kept in step with TipDiameter by ApplyPresetDimensions as 0.7 times the tip diameter.
        /// The constructor's first assignment uses 0.8, but the preset replaces it.
        /// </summary>
        public float TipBeamDiameter { get; set; }
        /// <summary>
        /// Set by ApplyPresetDimensions to 0.1 times the tip diameter. For example, a 1.5 tip gives
        /// a 0.15 contact depth.
        /// </summary>
        public float TipContactDepth { get; set; }

        /// <summary>
        /// Clone the existing support profile.
        /// </summary>
        /// <param name="machineId">the machine the clone belongs to.</param>
        /// <param name="nameSuffix">text appended to the name of the clone.</param>
        /// <returns></returns>
        public SupportProfile CloneWithName(Guid machineId, string nameSuffix)
        {
            // MemberwiseClone copies the value properties and the references. Without the
            // reassignments below, the clone would share every settings object with this profile,
            // and editing one would change both. The SImage array reference remains shared.
            SupportProfile c = (SupportProfile)this.MemberwiseClone();
            // The clone gets its own id so it can be stored next to the original without
            // colliding.
            c.ProfileId = Guid.NewGuid();
            // If the suffix is empty, the clone keeps exactly the same name as the original.
            c.SName = c.SName+ nameSuffix;
            c.SMachineId = machineId;
            // Only one profile per machine should carry the default marker, so a copy never
            // inherits it. This applies even when it is cloned from the default profile.
            c.Default = false;

            // Each Clone call must produce a separate instance. Otherwise the clone and the
            // original would still edit the same nested settings. The casts assume every CreateInstance
            // returns its own type.
            c.SupportSingleSetting = (FSupportSingleSettings)SupportSingleSetting.CreateInstance();
            c.SupportLatticeSetting = (FSupportLatticeSettings)SupportLatticeSetting.CreateInstance();
            c.SupportTreeSetting = (FSupportTreeSettings)SupportTreeSetting.CreateInstance();
            c.SupportInternalSetting = (FSupportInternalSettings)SupportInternalSetting.CreateInstance();
            c.SupportInternalTreeSetting = (FSupportInternalTreeSettings)SupportInternalTreeSetting.CreateInstance();
            c.SupportBasePlateSetting = (FSupportBasePlateSetting)SupportBasePlateSetting.CreateInstance();
            c.SupportLatticeSplitSetting = (FSupportLatticeSplitSettings)SupportLatticeSplitSetting.CreateInstance();
            c.DrainageHoleSettings = (FDrainageHoleSettings)DrainageHoleSettings.CreateInstance();
            c.SupportBaseConnectorSetting = (FSupportBaseConnectorSettings)SupportBaseConnectorSetting.CreateInstance();
            c.SupportScaffoldingSettings= (FSupportScaffoldingSettings)SupportScaffoldingSettings.CreateInstance();
            c.SupportFeetConnectorSettings = (FSupportFeetConnectorSettings)SupportFeetConnectorSettings.CreateInstance();
            c.SupportBasicSettings = (FSupportBasicSettings)SupportBasicSettings.CreateInstance();
            c.SupportInternalPropSettings = (FSupportInternalPropSettings)SupportInternalPropSettings.CreateInstance();

            // The SArchived status and all plain values are carried over unchanged from the
            // original.
            return c;
        }

        /// <summary>
        /// Public fields are serialized by XmlSerializer just like public properties. Every
        /// settings object below is written into the profile's XML. Each one is replaced with a
        /// copy in CloneWithName.
        /// </summary>
        public FSupportSingleSettings SupportSingleSetting = new FSupportSingleSettings();

        /// <summary>
        /// Lattice support related settings.
        /// </summary>
        public FSupportLatticeSettings SupportLatticeSetting = new FSupportLatticeSettings();

        /// <summary>
        /// Tree support related settings.
        /// </summary>
        public FSupportTreeSettings SupportTreeSetting = new FSupportTreeSettings();

        /// <summary>
        /// Internal support related settings.
        /// </summary>
        public FSupportInternalSettings SupportInternalSetting = new FSupportInternalSettings();

        /// <summary>
        /// This settings object is filled by ApplyPresetDimensions together with
        /// SupportInternalSetting. Its bottom diameter is 1.5 times the top diameter instead of
        /// equal to it.
        /// </summary>
        public FSupportInternalTreeSettings SupportInternalTreeSetting = new FSupportInternalTreeSettings();

        /// <summary>
        /// Baseplate support related settings.
        /// </summary>
        public FSupportBasePlateSetting SupportBasePlateSetting = new FSupportBasePlateSetting();

        /// <summary>
        /// Lattice split support related settings.
        /// </summary>
        public FSupportLatticeSplitSettings SupportLatticeSplitSetting = new FSupportLatticeSplitSettings();

        /// <summary>
        /// Lattice support and base plate connector related settings.
        /// </summary>
        public FSupportBaseConnectorSettings SupportBaseConnectorSetting = new FSupportBaseConnectorSettings();

        /// <summary>
        /// Lattice related drainage hole settings.
        /// </summary>
        public FDrainageHoleSettings DrainageHoleSettings = new FDrainageHoleSettings();

        /// <summary>
        /// This one is cloned and serialized, but ApplyPresetDimensions does not touch it, so
        /// presets leave its values as they are.
        /// </summary>
        public FSupportFeetConnectorSettings SupportFeetConnectorSettings = new FSupportFeetConnectorSettings();

        /// <summary>
        /// Receives the same values as SupportSingleSetting in ApplyPresetDimensions, except that
        /// no middle diameter or top beam length is set here.
        /// </summary>
        public FSupportBasicSettings SupportBasicSettings = new FSupportBasicSettings();

        /// <summary>
        /// Its tip values are derived from SupportInternalSetting.DiameterTop. Both are set to the
        /// same diameter, so the result matches.
        /// </summary>
        public FSupportInternalPropSettings SupportInternalPropSettings = new FSupportInternalPropSettings();

        /// <summary>
        /// Settings For Scaffolding
        /// </summary>
        public FSupportScaffoldingSettings SupportScaffoldingSettings = new FSupportScaffoldingSettings();

        /// <summary>
        /// Get the support profile name.
        /// </summary>
        /// <returns></returns>
        public string GetDisplayName()
        {
            // Only the display text changes. SName itself never includes the "(Default)" suffix,
            // so saving and cloning do not accumulate it.
            if (Default)
            {
                return SName + " (Default)";
            }
            else
            {
                return SName;
            }
        }

        /// <summary>
        /// Get the image to represent the support profile visually.
        /// </summary>
        /// <param name="size">size of the image in pixels.</param>
        /// <param name="isSelected">adds the selection marker to the image.</param>
        /// <returns></returns>
        public SKBitmap RenderThumbnail(int size, bool isSelected)
        {
            // The picture source is tried in order: stored PNG bytes, then the cached fallback
            // bitmap, then a blank size by size bitmap if both yield null.
            SKBitmap bmp = null;
            if (SImage != null)
            {
                bmp = SKBitmap.Decode(SImage);
            }
            else
            {
                bmp = BitmapCache.GetCachedBitmap170();
            }

            if (bmp == null)
            {
                bmp = new SKBitmap(size, size, false);
            }

            // 150 is the size the stored picture is rendered at in the constructor. At that size
            // the decoded bitmap is returned as is, with no selection or default marker and no
            // rescaling. The caller then owns and disposes it.
            if (size == 150) return bmp;

            // For any other size, a new bitmap is drawn. The source is scaled to fill it with
            // high-quality filtering, and the markers are added on top.
            SKBitmap result = DrawingHelpers.CreateBlankBitmap(size, size);
            using (SKCanvas canvas = new SKCanvas(result))
            using (SKPaint paint = new SKPaint() { FilterQuality = SKFilterQuality.High, IsAntialias = true })
            {
                SKRect rect = new SKRect(0, 0, size, size);

                canvas.DrawBitmap(bmp, rect, paint);
                if (isSelected)
                {
                    //Mouse cursor
                    SKBitmap imgPointer = BitmapCache.GetCachedBitmap158();
                    // The pointer is anchored to the bottom-right corner with a 3-pixel margin on
                    // the right and bottom. This squeezes it slightly: at size 64 with a 16-pixel
                    // marker, the rectangle is 48,48 to 61,61, so the marker is drawn 13 pixels
                    // wide.
                    SKRect rectPointer = new SKRect(size - imgPointer.Width, size - imgPointer.Height, size - 3, size - 3);
                    canvas.DrawBitmap(imgPointer, rectPointer, paint);
                }
                if (Default)
                {
                    SKBitmap defaultImage = BitmapCache.GetCachedBitmap157();
                    // The default marker is anchored to the top-right corner. Top is 3 and bottom
                    // is 3 + height - 3, which equals the marker height, so a 16-pixel marker is
                    // drawn 13 pixels tall from y 3 to 16.
                    SKRect defaultRect = new SKRect(size - defaultImage.Width, 3, size - 3, 3 + defaultImage.Height - 3);
                    canvas.DrawBitmap(defaultImage, defaultRect, paint);
                }
            }
            // The source bitmap is only disposed on this path, and never when it is the shared
            // cached bitmap. The returned result is a separate bitmap that the caller must dispose.
            if (SImage != null || !ReferenceEquals(bmp, BitmapCache.GetCachedBitmap170())) bmp.Dispose();

            return result;
        }

        /// <summary>
        /// The structure type used by the support profile.
        /// </summary>
        /// <returns></returns>
        public string GetStructureTypeName()
        {
            return SupportStructureType.ToString();
        }

        /// <summary>
        /// Foot type of the support profile.
        /// </summary>
        /// <returns></returns>
        public string GetBaseplateText()
        {
            // With the base plate off, the text always falls back to the absolute-foot-sizes
            // string, whether or not FootAbsoluteFootSizes is set.
            if (FootAddBaseplate)
            {
                return ResourceStrings.FootAddBaseplate();
            }
            return ResourceStrings.FootAbsoluteFootSizes();
        }

        /// <summary>
        /// Base design of the support profile.
        /// </summary>
        /// <returns></returns>
        public string GetPlaceAboveBaseText()
        {
            if (PlaceAboveBase)
            {
                // The height is formatted with one decimal. For example, 8 shows as "8.0 MM",
                // using the current culture's decimal separator.
                return ResourceStrings.PlaceAboveBase() + $" : {PlaceAboveBaseAmount.ToString("0.0")} MM";
            }
            return ResourceStrings.PlaceAboveBaseOff();
        }

        /// <summary>
        /// Update all support structure options.
        /// </summary>
        /// <param name="diameter">top support diameter.</param>
        /// <param name="diameterTop">middle support diameter.</param>
        /// <param name="diameterFoot">support foot height.</param>
        /// <param name="type"></param>
        public void ApplyPresetDimensions(float diameter, float diameterTop, float diameterFoot, FSupportGeometryType type)
        {
            // Foot diameters are derived from the middle diameter, not from the top one. With the
            // medium preset's 0.8, the foot top is 0.8 × 3 + 1 = 3.4 and the foot bottom is 0.8 ×
            // 3 = 2.4, so the foot always narrows by exactly 1 toward the bottom.
            float diameterFootTop = diameterTop * 3f + 1f;
            float diameterFootBottom = diameterTop * 3f;

            // All tip geometry scales with the top diameter. Contact depth is 10% and beam
            // diameter is 70%. For example, a 1.5 top gives a 0.15 depth and a 1.05 beam.
            float tipContactDepthRatio = 0.1f;
            float tipBeamDiameterRatio = 0.7f;

            SupportSingleSetting.DiameterTop = diameter;
            SupportSingleSetting.DiameterMiddle = diameterTop;
            // The bottom is 20% wider than the middle. For example, 0.8 gives 0.96.
            SupportSingleSetting.DiameterBottom = 1.2f * diameterTop;
            SupportSingleSetting.FootHeight = diameterFoot;
            SupportSingleSetting.DiameterFootTop = diameterFootTop;
            SupportSingleSetting.DiameterFootBottom = diameterFootBottom;
            // The first beam is four times the tip diameter. For example, 1.5 gives 6.0 for single
            // supports, unlike the profile-level TopBeamLength set further down.
            SupportSingleSetting.TopBeamLength = diameter * 4f;
            SupportSingleSetting.Type = type;
            SupportSingleSetting.TipContactDepth = tipContactDepthRatio * SupportSingleSetting.DiameterTop;
            SupportSingleSetting.TipBeamDiameter = tipBeamDiameterRatio * SupportSingleSetting.DiameterTop;

            SupportBasicSettings.DiameterTop = diameter;
            SupportBasicSettings.DiameterBottom = 1.2f * diameterTop;
            SupportBasicSettings.FootHeight = diameterFoot;
            SupportBasicSettings.DiameterFootTop = diameterFootTop;
            SupportBasicSettings.DiameterFootBottom = diameterFootBottom;
            SupportBasicSettings.Type = type;
            // These use SupportSingleSetting.DiameterTop, which was set to the same diameter just
            // above. The result equals using this object's own top diameter.
            SupportBasicSettings.TipContactDepth = tipContactDepthRatio * SupportSingleSetting.DiameterTop;
            SupportBasicSettings.TipBeamDiameter = tipBeamDiameterRatio * SupportSingleSetting.DiameterTop;

            SupportLatticeSetting.DiameterTop = diameter;
            SupportLatticeSetting.Diameter = diameterTop;
            SupportLatticeSetting.FootHeight = diameterFoot;
            SupportLatticeSetting.DiameterFootTop = diameterFootTop;
            SupportLatticeSetting.DiameterFootBottom = diameterFootBottom;
            // The lattice cell edge is 0.6 × middle × 3 × 2, which is 3.6 times the middle
            // diameter. For example, 0.8 gives 2.88 in each axis, so cells stay cubic.
            SupportLatticeSetting.GridSizeX = 0.6f * diameterTop * 3f * 2f;
            SupportLatticeSetting.GridSizeY = 0.6f * diameterTop * 3f * 2f;
            SupportLatticeSetting.GridSizeZ = 0.6f * diameterTop * 3f * 2f;
            SupportLatticeSetting.Type = type;
            SupportLatticeSetting.TipContactDepth = tipContactDepthRatio * SupportLatticeSetting.DiameterTop;
            SupportLatticeSetting.TipBeamDiameter = tipBeamDiameterRatio * SupportLatticeSetting.DiameterTop;

            SupportTreeSetting.DiameterObject = diameter;
            SupportTreeSetting.DiameterJunction = diameterTop;
            // The tree widens in steps down its length: the junction is 1× the middle diameter,
            // junction 2 is 1.5×, and the bottom is 2×. For example, 0.8 gives 0.8, 1.2 and 1.6.
            SupportTreeSetting.DiameterJunction2 = 1.5f * diameterTop;
            SupportTreeSetting.DiameterBottom = 2f * diameterTop;
            SupportTreeSetting.FootHeight = diameterFoot;
            SupportTreeSetting.DiameterFootTop = diameterFootTop;
            SupportTreeSetting.DiameterFootBottom = diameterFootBottom;
            // The distances are 7.2 and 5.4 times the middle diameter. For example, 0.8 gives 5.76
            // from the object and 4.32 between junctions.
            SupportTreeSetting.DistanceObject = 1.2f * diameterTop * 3f * 2f;
            SupportTreeSetting.DistanceJunction = 1.2f * diameterTop * 3f * 1.5f;
            SupportTreeSetting.Type = type;
            SupportTreeSetting.TipContactDepth = tipContactDepthRatio * SupportTreeSetting.DiameterObject;
            SupportTreeSetting.TipBeamDiameter = tipBeamDiameterRatio * SupportTreeSetting.DiameterObject;

            SupportInternalSetting.DiameterTop = diameter;
            SupportInternalSetting.DiameterMiddle = diameterTop;
            // Internal supports end with the same diameter they start with. The foot beam below is
            // therefore the same 70% of it.
            SupportInternalSetting.DiameterBottom = diameter;
            SupportInternalSetting.Type = type;
            SupportInternalSetting.TipContactDepth = tipContactDepthRatio * SupportInternalSetting.DiameterTop;
            SupportInternalSetting.TipBeamDiameter = tipBeamDiameterRatio * SupportInternalSetting.DiameterTop;
            SupportInternalSetting.TipFootBeamDiameter = tipBeamDiameterRatio * SupportInternalSetting.DiameterBottom;

            SupportInternalPropSettings.DiameterTop = diameter;
            SupportInternalPropSettings.Type = type;
            SupportInternalPropSettings.TipContactDepth = tipContactDepthRatio * SupportInternalSetting.DiameterTop;
            SupportInternalPropSettings.TipBeamDiameter = tipBeamDiameterRatio * SupportInternalSetting.DiameterTop;

            SupportInternalTreeSetting.DiameterTop = diameter;
            SupportInternalTreeSetting.DiameterMiddle = diameterTop;
            SupportInternalTreeSetting.DiameterBottom = diameter * 1.5f;
            SupportInternalTreeSetting.Type = type;
            SupportInternalTreeSetting.TipContactDepth = tipContactDepthRatio * SupportInternalTreeSetting.DiameterTop;
            SupportInternalTreeSetting.TipBeamDiameter = tipBeamDiameterRatio * SupportInternalTreeSetting.DiameterTop;
            SupportInternalTreeSetting.TipFootBeamDiameter = tipBeamDiameterRatio * SupportInternalTreeSetting.DiameterBottom;

            // The base plate and its connector are twice the foot height tall and offset by one
            // foot height. For example, 1.5 gives a height of 3.0 and an offset of 1.5.
            SupportBasePlateSetting.Height = 2f * diameterFoot;
            SupportBasePlateSetting.Offset = diameterFoot;
            SupportBasePlateSetting.AddHoles = true;
            SupportBasePlateSetting.Hollow = true;
            SupportBasePlateSetting.Type = BasePlateType.Contour_Beta;
            SupportBasePlateSetting.AddText = true;
            // The hole diameter matches the foot bottom diameter. For example, 2.4 with the medium
            // preset.
            SupportBasePlateSetting.HoleDiameter = diameterFootBottom;

            SupportBaseConnectorSetting.Height = 2f * diameterFoot;
            // For example, 4 × 0.8 gives a connector width of 3.2.
            SupportBaseConnectorSetting.Width = 4f * diameterTop;
            SupportBaseConnectorSetting.Offset = diameterFoot;
            SupportBaseConnectorSetting.Hollow = true;

            // The inner and outer drainage diameters are set equal, both 3 times the middle
            // diameter. For example, 0.8 gives 2.4.
            DrainageHoleSettings.DiameterInside = 3f * diameterTop;
            DrainageHoleSettings.DiameterOutside = 3f * diameterTop;

            //Contact Tip
            TipDiameter = diameter;
            // The profile-level fields mirror the preset. These are the values shown and used
            // outside the per-structure settings objects.
            Diameter = diameterTop;
            FootHeight = diameterFoot;
            FootDiameterTop = diameterFootTop;
            FootDiameterBottom = diameterFootBottom;

            //Beam
            TopBeamLength = (3 + diameterTop * 2f);
            TopBeamJointMultiplier = 1.1f;

            // TipDiameter has just been set to diameter, so both tip values scale from the same
            // number as the per-structure settings.
            TipBeamDiameter = TipDiameter * tipBeamDiameterRatio;
            TipContactDepth = tipContactDepthRatio * diameter;
        }

        /// <summary>
        /// These values are factors that determine how supports are scaled. Do not change these numbers because all support profiles rely on them.
        /// </summary>
        /// <returns>A vector with the following content: Item1 = diameter of the support top (on or above the surface), Item2 = diameter of the support middle, Item3 = foot height.</returns>
        public static SizeVector CreateExtraSmallSize()
        {
            // The extra-small preset. It has the thinnest middle (0.2), so its feet come out at
            // 1.6 on top and 0.6 on the bottom.
            return new SizeVector(0.6f, 0.2f, 0.6f);
        }

        /// <summary>
        /// These values are factors that determine how supports are scaled. Do not change these numbers because all support profiles rely on them.
        /// </summary>
        /// <returns>A vector with the following content: Item1 = diameter of the support top (on or above the surface), Item2 = diameter of the support middle, Item3 = foot height.</returns>
        public static SizeVector CreateSmallSize()
        {
            return new SizeVector(1.0f, 0.5f, 1.0f);
        }
        
        /// <summary>
        /// These values are factors that determine how supports are scaled. Do not change these numbers because all support profiles rely on them.
        /// </summary>
        /// <returns>A vector with the following content: Item1 = diameter of the support top (on or above the surface), Item2 = diameter of the support middle, Item3 = foot height.</returns>
        public static SizeVector CreateMediumSize()
        {
            return new SizeVector(1.5f, 0.8f, 1.5f);
        }

        /// <summary>
        /// These values are factors that determine how supports are scaled. Do not change these numbers because all support profiles rely on them.
        /// </summary>
        /// <returns>A vector with the following content: Item1 = diameter of the support top (on or above the surface), Item2 = diameter of the support middle, Item3 = foot height.</returns>
        public static SizeVector CreateLargeSize()
        {
            // The large preset. Its foot height of 1.6 grows less than its diameters relative to
            // medium.
            return new SizeVector(2.0f, 1.0f, 1.6f);
        }

        /// <summary>
        /// These values are factors that determine how supports are scaled. Do not change these numbers because all support profiles rely on them.
        /// </summary>
        /// <returns>A vector with the following content: Item1 = diameter of the support top (on or above the surface), Item2 = diameter of the support middle, Item3 = foot height.</returns>
        public static SizeVector CreateExtraLargeSize()
        {
            return new SizeVector(2.5f, 1.2f, 2.0f);
        }

        /// <summary>
        /// Get a valid file name for this support profile.
        /// </summary>
        /// <returns></returns>
        public string GetSafeFileName()
        {
            // Each character that the platform rejects in a file name becomes '-'. For example,
            // "A/B" becomes "A-B". The name's length and any other characters are kept as they
            // are, and an empty name stays empty.
            string fileName = SName;
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(c, '-');
            }
            return fileName;
        }

        /// <summary>
        /// Save the support profile to a file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string SaveToXml(string fileName)
        {

            // XmlSerializer needs the public parameterless constructor and writes every public
            // read/write property and public field, including all the nested settings objects.
            XmlSerializer xmlser = new XmlSerializer(typeof(SupportProfile));
            // Create an XmlWriterSettings object with the correct options.
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings()
            {
                NewLineHandling = System.Xml.NewLineHandling.Entitize,
                Indent = true,
            };
            // XmlWriter.Create with a path creates the file or overwrites an existing one. The
            // using block flushes and closes it even if Serialize throws.
            using (System.Xml.XmlWriter w = System.Xml.XmlWriter.Create(fileName, settings))
            {
                // Serialize using the XmlWriter.
                xmlser.Serialize(w, this);
            }
            // The path is returned unchanged, so callers can chain with the name they passed in.
            return fileName;
        }
    }
}
