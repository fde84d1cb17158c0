/// <summary>
/// Settings of a cylindrical (rotating) slice, as PolarChart reads them: levels step outward from
/// MinRadiusZ by LayerHeight, MaxAngleZ levels in all, and the preview image is written to
/// OutputPath with one column per XYResolution of circumference.
/// </summary>
public sealed class MachineParams
{
    public bool PreviewEnabled;
    public float MinRadiusZ;
    public int MaxAngleZ;
    public float LayerHeight;
    public float XYResolution;
    public string OutputPath;
}
