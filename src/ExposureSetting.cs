/// <summary>
/// One entry of an SLC file's sampling table. The file gives four values: the Z from which the entry
/// applies, the layer thickness, the line width compensation (mm) and a reserved value; only the
/// thickness is read.
/// </summary>
public sealed class ExposureSetting
{
    private readonly float thickness;

    public ExposureSetting(float minimumZ, float thickness, float lineWidthCompensation, float reserved)
    {
        this.thickness = thickness;
    }

    public float GetThickness() => thickness;
}
