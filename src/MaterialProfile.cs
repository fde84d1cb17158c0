using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// The materialParameters block of an export manifest; PrintJobLoader copies it into the print profile.
/// </summary>
sealed class MaterialProfile
{
    [JsonExtensionData]
    [JsonInclude]
    Dictionary<string, JsonElement> _other;

    public string name { get; set; }
    public float cost_mm3 { get; set; }
    public float density_kg_mm3 { get; set; }
    public string costCurrency { get; set; }
    public string color { get; set; }
    public float shrinkRatioX { get; set; }
    public float shrinkRatioY { get; set; }
}
