/*
 * Supplies layered data with a size, layer count and current index; TryLoad reports success as a
 * bool.
 */
using System.Collections.Generic;

internal interface ILayerSource
{
    int GetWidth();
    int GetHeight();
    int GetLayerCount();
    int GetLayerIndex();
    bool TryLoad(IBufferedLayers layers);
    void Clear();
    void AddContour(List<Point2D> points, Vector2 offset, PageMetrics metrics);
    bool HasData();
}
