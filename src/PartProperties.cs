/// <summary>
/// Holds one part's display values for a property grid, and each property carries a group, a
/// caption and a description string by attribute. Nothing here computes or checks values. Whatever
/// fills the object must keep unit pairs such as mm² and cm², or mm³ and ml, consistent. The string
/// properties hold text already formatted for display.
/// </summary>
public sealed class PartProperties {
    #region part_info_properties 

    #region object_properties 

    [PropertyGroup("ObjectProperties")]
    [DisplayLabel("NameDescription")]
    [LocalizedDisplayName("Name")]
    public string DisplayName { get; set; }


    /// <summary>
    /// Set independently of SurfaceAreaCm2; the two are not linked here.
    /// </summary>
    [PropertyGroup("ObjectProperties")]
    [DisplayLabel("SurfaceMm2Description")]
    [LocalizedDisplayName("SurfaceMm2")]
    public float SurfaceAreaMm2 { get; set; }

    [PropertyGroup("ObjectProperties")]
    [DisplayLabel("SurfaceCm2Description")]
    [LocalizedDisplayName("SurfaceCm2")]
    public float SurfaceAreaCm2 { get; set; }


    /// <summary>
    /// Same unit pairing as the surface values, here with VolumeMl.
    /// </summary>
    [PropertyGroup("ObjectProperties")]
    [DisplayLabel("VolumeMm3Description")]
    [LocalizedDisplayName("VolumeMm3")]
    public float VolumeMm3 { get; set; }


    [PropertyGroup("ObjectProperties")]
    [DisplayLabel("VolumeMlDescription")]
    [LocalizedDisplayName("VolumeMl")]
    public float VolumeMl { get; set; }


    /// <summary>
    /// Both attributes use the same string here, as they do for SupportRatio, Price and Weight.
    /// </summary>
    [PropertyGroup("ObjectProperties")]
    [DisplayLabel("VolumeSupportsMm3")]
    [LocalizedDisplayName("VolumeSupportsMm3")]
    public float VolumeSupportMm3 { get; set; }

    /// <summary>
    /// A string, so the ratio's formatting and rounding are set by whoever fills it.
    /// </summary>
    [PropertyGroup("ObjectProperties")]
    [DisplayLabel("SupportRatio")]
    [LocalizedDisplayName("SupportRatio")]
    public string SupportRatio { get; set; }

    #endregion

    #region mesh_properties 

    /// <summary>
    /// Whole counts, kept as int.
    /// </summary>
    [PropertyGroup("MeshProperties")]
    [DisplayLabel("NumberOfFacesDescription")]
    [LocalizedDisplayName("NumberOfFaces")]
    public int FaceCount { get; set; }


    [PropertyGroup("MeshProperties")]
    [DisplayLabel("NumberOfVerticesDescription")]
    [LocalizedDisplayName("NumberOfVertices")]
    public int VertexCount { get; set; }

    #endregion

    #region ObjectSize 

    /// <summary>
    /// All three sizes share the SizeDescription string.
    /// </summary>
    [PropertyGroup("ObjectSize")]
    [DisplayLabel("SizeDescription")]
    [LocalizedDisplayName("XSize")]
    public float SizeX { get; set; }

    [PropertyGroup("ObjectSize")]
    [DisplayLabel("SizeDescription")]
    [LocalizedDisplayName("YSize")]
    public float SizeY { get; set; }

    [PropertyGroup("ObjectSize")]
    [DisplayLabel("SizeDescription")]
    [LocalizedDisplayName("ZSize")]
    public float SizeZ { get; set; }

    #endregion

    #region OriginalObjectSize 

    /// <summary>
    /// A separate OriginalObjectSize group; Scale sits in it and shares SizeDescription with the
    /// sizes.
    /// </summary>
    [PropertyGroup("OriginalObjectSize")]
    [DisplayLabel("SizeDescription")]
    [LocalizedDisplayName("XSizeOriginal")]
    public float OriginalSizeX { get; set; }

    [PropertyGroup("OriginalObjectSize")]
    [DisplayLabel("SizeDescription")]
    [LocalizedDisplayName("YSizeOriginal")]
    public float OriginalSizeY { get; set; }

    [PropertyGroup("OriginalObjectSize")]
    [DisplayLabel("SizeDescription")]
    [LocalizedDisplayName("ZSizeOriginal")]
    public float OriginalSizeZ { get; set; }

    [PropertyGroup("OriginalObjectSize")]
    [DisplayLabel("SizeDescription")]
    [LocalizedDisplayName("Scale")]
    public string Scale { get; set; }

    #endregion

    #region ObjectLocation 

    /// <summary>
    /// Only member of ObjectLocation.
    /// </summary>
    [PropertyGroup("ObjectLocation")]
    [DisplayLabel("FloorZCoordinateDesc")]
    [LocalizedDisplayName("FloorZCoordinate")]
    public float FloorZ { get; set; }

    #endregion

    #region Price 

    /// <summary>
    /// Price and the per-liter resin price are both plain strings, so currency and decimals come
    /// from whoever sets them.
    /// </summary>
    [PropertyGroup("Price")]
    [DisplayLabel("Price")]
    [LocalizedDisplayName("Price")]
    public string Price { get; set; }

    [PropertyGroup("Price")]
    [DisplayLabel("ResinPricePerLiter")]
    [LocalizedDisplayName("ResinPricePerLiter")]
    public string ResinPricePerLiter { get; set; }

    #endregion

    #region Weight 

    /// <summary>
    /// Weight and resin density are strings too; nothing here derives one from the other or from
    /// the volume.
    /// </summary>
    [PropertyGroup("Weight")]
    [DisplayLabel("Weight")]
    [LocalizedDisplayName("Weight")]
    public string Weight { get; set; }

    [PropertyGroup("Weight")]
    [DisplayLabel("ResinDensityGramPerMilliliter")]
    [LocalizedDisplayName("ResinDensityGramPerMilliliter")]
    public string ResinDensity { get; set; }

    #endregion

    #endregion
}
