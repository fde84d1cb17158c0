/*
 * An integer X,Y pair whose constructor gives it a random light colour.
 */
using SkiaSharp;

public struct IndexPair2
{
    public int X;

    public int Y;

    public SKColor Color;

    public IndexPair2(int x, int y)
    {
        X = x;
        Y = y;
        Color = DrawingHelpers.RandomLightColor();
    }
}
