using System;

/// <summary>
/// One layer of the layer stack: its thickness, the height of its middle and its index. Adaptive
/// slicing keeps the steepest surface slope met in the layer and the thickness it allows.
/// </summary>
public sealed class LayerSlice
{
    public float SizeZ;

    public float Height;

    public int Index;

    public float SlopeMax;

    public float TargetSizeZ;

    public LayerSlice(float sizeZ, float height, int index)
    {
        SizeZ = sizeZ;
        Height = height;
        Index = index;
    }

    public float GetBottom()
    {
        return Height - 0.5f * SizeZ;
    }

    public float GetTop()
    {
        return Height + 0.5f * SizeZ;
    }

    /// <summary>
    /// Adds the next slice on top of this one: the bottom stays, the middle moves up, and the
    /// layer keeps the steeper slope and the thinner target of the two.
    /// </summary>
    public void StackData(LayerSlice upper)
    {
        float bottom = GetBottom();
        SizeZ += upper.SizeZ;
        Height = bottom + 0.5f * SizeZ;
        SlopeMax = Math.Max(SlopeMax, upper.SlopeMax);
        TargetSizeZ = Math.Min(TargetSizeZ, upper.TargetSizeZ);
    }
}
