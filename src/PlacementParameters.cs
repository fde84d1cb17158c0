/*
 * Settings bag for print preparation and positioning, serialized with System.Text.Json.
 */
using System;
using System.Text.Json.Serialization;

internal sealed class PlacementParameters
{
    /// <summary>
    /// Extension data captures JSON properties with no matching member so they round-trip.
    /// JsonInclude lets the serializer use this private field.
    /// </summary>
    [JsonExtensionData]
    [JsonInclude]
    private System.Collections.Generic.Dictionary<string, System.Text.Json.JsonElement> __Datas__;

    #region PrintPreparation
    public string optimizationMode { get; set; } = StringTable.GetString(-1394772343);
    public float criticalOverhangAngle_degree { get; set; } = 45;
    public string supportProfile { get; set; } = Guid.Empty.ToString();
    #endregion

    #region Positioning
    public string nestingMode { get; set; } = "testNestingMode";
    /// <summary>
    /// Defaults the nesting origin to (0, 0).
    /// </summary>
    public PositionMm nestingOrigin { get; set; } = new PositionMm() { XMm = 0, YMm = 0 };
    public float minPartDistance_mm { get; set; } = 10;
    #endregion

    public void Reset() { }
}
