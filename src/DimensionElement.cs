using SkiaSharp;

/// <summary>
/// A capped rod between two support nodes (a Rod beam): a pillar whose ends take the node sizes.
/// SetStartRadius and SetEndRadius set the start and end radius, SetBothRadii sets both.
/// </summary>
[ModelType(MiteZa.io.FTypes.FCylinderCapped)]
public sealed class DimensionElement : ArcShape, IPropertyHost
{
    public DimensionElement(SKColor color, Vector33 start, float startDiameter, Vector33 end, float endDiameter, float height, bool inverNorm, bool lifting)
        : base(color, start, startDiameter, end, endDiameter, inverNorm, lifting)
    {
    }

    public void SetBothRadii(float radius)
    {
        SetStartRadius(radius);
        SetEndRadius(radius);
    }
}
