/// <summary>
/// Mutable reference type holding three Point2D values with a count and an offset.
/// </summary>
internal sealed class PackedBuffer
{
    public Point2D First;
    public Point2D Second;
    public Point2D Third;
    public int Count;
    public int Offset;
}
