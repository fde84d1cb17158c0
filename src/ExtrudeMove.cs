sealed class ExtrudeMove : LayerItem
{
    public override void Dispose()
    {
        
    }


    public override long GetByteCount()
    {
        // Estimates 16 bytes per point (8 × 2), so 100 points give 1600.
        var size = GetLayers().Sum(x => x.Points.Count) * 8 * 2;
        return size;
    }
}
