using System;
using System.Linq;
using SkiaSharp;

internal sealed class ScaledCountProvider: LayerItem
{
    public ScaledCountProvider(int index, float height, float thickness, string label = null) : base(index, height, thickness, label)
    {
    }

    public override void Dispose()
    {
    }

    public override long GetByteCount()
    {
        // The result is the number of points across all contours times 8 times 2; 100 entries
        // give 1600.
        return GetLayers().Sum((Contour t) => t.Points.Count) * 8 * 2;
    }
}
