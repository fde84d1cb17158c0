using System;
using System.Linq;
using SkiaSharp;

internal sealed class ScaledCountProvider: LayerItem
{
    public override void Dispose()
    {
    }

    public override long GetByteCount()
    {
        // The result is the number of viy entries across all contours times 8 times 2; 100 entries
        // give 1600.
        return GetLayers().Sum((Contour t) => t.viy.Count) * 8 * 2;
    }
}
