/*
 * Holds a start point, a size vector taken from a direction, a colour defaulting to black, and a
 * per-axis reciprocal of the size; PointAt returns start plus t times size.
 */
using SkiaSharp;

public struct Frame
{
    private Vector33 myStart;
    private Vector33 mySize;
    private SKColor myColor;
    private Vector33 myScale;

    public Frame(Vector33 start, Vector33 direction) : this()
    {
        SetStart(start);
        // The size is taken from direction through Normalized.
        SetSize(direction.Normalized());
        SetColor(SKColors.Black);
        // Scale is the per-component reciprocal of size: a size of (0.5, 0.25, 2) gives a scale of
        // (2, 4, 0.5).
        SetScale(new Vector33(1f / GetSize().X, 1f / GetSize().Y, 1f / GetSize().Z));
    }

    public readonly Vector33 GetStart()
    {
        return myStart;
    }

    public void SetStart(Vector33 start)
    {
        myStart = start;
    }

    public readonly Vector33 GetSize()
    {
        return mySize;
    }

    public void SetSize(Vector33 size)
    {
        mySize = size;
    }

    public readonly SKColor GetColor()
    {
        return myColor;
    }

    public void SetColor(SKColor color)
    {
        myColor = color;
    }

    public readonly Vector33 GetScale()
    {
        return myScale;
    }

    public void SetScale(Vector33 scale)
    {
        myScale = scale;
    }

    public Vector33 PointAt(float t)
    {
        // t = 0 returns the start and t = 1 the start plus the full size; SetSize alone leaves the
        // scale as the constructor computed it.
        return GetStart() + t * GetSize();
    }
}
