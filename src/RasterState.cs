using System;
using System.Collections.Generic;

/// <summary>
/// One swept pixel row of a layer: the coverage of each pixel between the outline's left and right
/// ends, and the spans of consecutive covered pixels (X the first pixel, Y its length, Z the index
/// of its first coverage in GetBuffer). GetFirstLayer returns the first span and each GetLastLayer
/// the next one.
/// </summary>
internal sealed class RasterState : IBufferedLayers
{
    private int minX;

    private int row;

    private byte[] covers = new byte[0];

    private List<Point3i> spans = new List<Point3i>();

    private int nextSpan;

    public void Initialize(int minX, int maxX)
    {
        this.minX = minX;
        covers = new byte[maxX - minX + 3];
        Reset();
    }

    public void Reset()
    {
        spans.Clear();
        nextSpan = 0;
    }

    /// <summary>One pixel at x with this coverage.</summary>
    public void Resize(int x, int coverage)
    {
        Update(x, 1, coverage);
    }

    /// <summary>length pixels from x, all with this coverage.</summary>
    public void Update(int x, int length, int coverage)
    {
        int index = x - minX;
        for (int i = 0; i < length; i++)
        {
            covers[index + i] = (byte)coverage;
        }
        if (spans.Count > 0 && spans[spans.Count - 1].X + spans[spans.Count - 1].Y == x)
        {
            Point3i last = spans[spans.Count - 1];
            last.Y += length;
            spans[spans.Count - 1] = last;
            return;
        }
        spans.Add(new Point3i { X = x, Y = length, Z = index });
    }

    /// <summary>Ends the row with its number.</summary>
    public void SetCapacity(int y)
    {
        row = y;
        nextSpan = 0;
    }

    public int GetCount()
    {
        return spans.Count;
    }

    public int GetOffset()
    {
        return row;
    }

    public byte[] GetBuffer()
    {
        return covers;
    }

    public Point3i GetFirstLayer()
    {
        nextSpan = 1;
        return spans[0];
    }

    public Point3i GetLastLayer()
    {
        return spans[nextSpan++];
    }
}
