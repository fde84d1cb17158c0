/// <summary>
/// One pixel cell touched by a layer outline: how much the outline crosses it vertically (Cover)
/// and twice the area it cuts off (Area), both in subpixel units.
/// </summary>
internal struct SpanCell
{
    public int X;

    public int Y;

    public int Cover;

    public int Area;
}
