/// <summary>
/// The extents of a set of cells, which PlotSeries copies when a series starts from one. They
/// start inverted, as in PlotSeries, so that the first cell sets both the min and the max.
/// </summary>
public sealed class ExtentTracker
{
    public int MinX = int.MaxValue;
    public int MaxX = int.MinValue;
    public int MinY = int.MaxValue;
    public int MaxY = int.MinValue;
}
