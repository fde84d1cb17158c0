/*
 * Holds a print volume's size and resolution per axis for JSON serialization, keeping unmatched
 * JSON properties in _other. FillMissingDimensions fills any zeroed group from the workspace
 * device and layer settings.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

sealed class PrintVolumeSettings
{
    float sizeX;
    float sizeY;
    float sizeZ;

    float resolutionX;
    float resolutionY;
    float resolutionZ;

    /// <summary>
    /// Unmatched JSON properties land here and are written back on serialization, so they survive a
    /// load and save.
    /// </summary>
    [JsonExtensionData]
    [JsonInclude]
    Dictionary<string, JsonElement> _other;

    public float sizeX_mm { get => sizeX; set => sizeX = value; }
    public float sizeY_mm { get => sizeY; set => sizeY = value; }
    public float sizeZ_mm { get => sizeZ; set => sizeZ = value; }
    public float resolutionX_um { get => resolutionX; set => resolutionX = value; }
    public float resolutionY_um { get => resolutionY; set => resolutionY = value; }
    public float resolutionZ_um { get => resolutionZ; set => resolutionZ = value; }


    public void FillMissingDimensions()
    {
        // One zero axis replaces all three sizes, so sizes from the file and the device are never
        // mixed.
        if (sizeX == 0 || sizeY == 0 || sizeZ == 0)
        {
            sizeX = Workspace.GetDevice().SizeX;
            sizeY = Workspace.GetDevice().SizeY;
            sizeZ = Workspace.GetDevice().SizeZ;
        }

        // This runs after the size step, so derived resolutions use the filled sizes.
        if (resolutionX == 0 || resolutionY == 0 || resolutionZ == 0)
        {
            // Size times 1000 over pixel count, e.g. 120 and 1920 pixels gives 62.5 per pixel.
            resolutionX = sizeX * 1000 / Workspace.GetDevice().PixelsX;
            resolutionY = sizeY * 1000 / Workspace.GetDevice().PixelsY;
            resolutionZ = Workspace.GetLayerSettings().LayerThickness;
        }
    }
}
