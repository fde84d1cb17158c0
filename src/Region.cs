using System.Collections.Generic;

/// <summary>
/// One labelled region of a raster that Contourer traces: its label colour, seed pixel, pixel
/// count, outline and the holes inside it.
/// </summary>
internal sealed class Region
{
    private byte color;

    private List<Hole> holes;

    private int x;

    private int y;

    private int count;

    private List<Vector2> outline;

    public byte GetColor()
    {
        return color;
    }

    public void SetColor(byte value)
    {
        color = value;
    }

    public List<Hole> GetHoles()
    {
        return holes;
    }

    public void SetHoles(List<Hole> value)
    {
        holes = value;
    }

    public void SetX(int value)
    {
        x = value;
    }

    public void SetY(int value)
    {
        y = value;
    }

    public int GetCount()
    {
        return count;
    }

    public void SetCount(int value)
    {
        count = value;
    }

    public List<Vector2> GetOutline()
    {
        return outline;
    }

    public void SetOutline(List<Vector2> value)
    {
        outline = value;
    }
}
