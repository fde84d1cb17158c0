/*
 * Layer item whose Dispose does nothing and whose size comes from its layers' points.
 */
using System.Linq;

sealed class ExtrudeMove : LayerItem
{
    public ExtrudeMove(int index, float height, float thickness, string label) : base(index, height, thickness, label)
    {
    }

    public override void Dispose()
    {
        
    }


    public override long GetByteCount()
    {
        // Each point counts as 16 bytes, so 100 points give 1600.
        var size = GetLayers().Sum(x => x.Points.Count) * 8 * 2;
        return size;
    }
}
