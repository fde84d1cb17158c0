using System.Collections.Generic;

/// <summary>
/// A part made of slices rather than a mesh, as an SLC or SVG slice file is imported: its layers'
/// curves are held by a ScalarVolume among its parts, and slicing takes them as they are. An SLC
/// file also brings its header lines and its exposure table, which give the layer thickness.
/// A project file tags it as the slice-file part (FSlcFileDisplay), whichever file it came from.
/// </summary>
[ModelType(MiteZa.io.FTypes.FSlcFileDisplay)]
public class ResinObject : StlModel
{
    private List<string> headerLines = new List<string>();

    private readonly List<ExposureSetting> exposureSettings = new List<ExposureSetting>();

    private int layerThicknessMicrons;

    private ResinObject()
    {
    }

    public ResinObject(string name) : base(name)
    {
    }

    public List<string> GetHeaderLines() => headerLines;

    public void SetHeaderLines(List<string> lines) => headerLines = lines;

    public List<ExposureSetting> GetExposureSettings() => exposureSettings;

    public void SetLayerThicknessMicrons(int microns) => layerThicknessMicrons = microns;

    /// <summary>
    /// In microns, as the print profile's layer thickness.
    /// </summary>
    public float GetLayerThickness() => layerThicknessMicrons;
}
