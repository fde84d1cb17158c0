/*
 * Holds a one-byte-per-pixel image of width × height, stored row by row, which the encoder fills
 * with runs and row copies. Both writers find their target through GetSegment, which returns the
 * whole array plus the offset of (x, y). They convert each value with ByteConverter.ToPixel and
 * add the converted values to the caller's sum. Flush, SetBufferSize and Finish do nothing, and
 * segments and depth are only stored for callers.
 */
using System.Collections.Generic;

[Flag(1)]
[FlagAttribute2(0)]
internal sealed class RasterBuffer : IRasterEncoder
{
    private int width;

    private int height;

    private List<SolidBase> segments;

    private int depth;

    private byte[] pixels;

    public RasterBuffer(int width, int height)
    {
        SetWidth(width);
        SetHeight(height);
        pixels = new byte[width * GetHeight()];
    }

    public int GetWidth()
    {
        return width;
    }

    private void SetWidth(int value)
    {
        width = value;
    }

    public int GetHeight()
    {
        return height;
    }

    private void SetHeight(int value)
    {
        height = value;
    }

    public List<SolidBase> GetSegments()
    {
        return segments;
    }

    public void SetSegments(List<SolidBase> value)
    {
        segments = value;
    }

    public bool IsSyncedFromPart()
    {
        return false;
    }

    public int GetDepth()
    {
        return depth;
    }

    public void SetDepth(int value)
    {
        depth = value;
    }

    public byte[] GetPixels()
    {
        return pixels;
    }

    public byte[] GetSegment(int x, int y, out int offset)
    {
        offset = ComputeOffset(x, y);
        return pixels;
    }

    /// <summary>
    /// Row-major index: with width 100, pixel (3, 2) is at 2 × 100 + 3 = 203.
    /// </summary>
    public int ComputeOffset(int x, int y)
    {
        return y * GetWidth() + x;
    }

    /// <summary>
    /// endX is inclusive, so startX 5 to endX 7 writes three bytes.
    /// </summary>
    public void EncodeRun(int startX, int y, int endX, byte value, ref long sum)
    {
        int count = endX - startX + 1;
        int offset = 0;
        byte[] buffer = GetSegment(startX, y, out offset);
        byte converted = ByteConverter.ToPixel(value);
        do
        {
            buffer[offset] = converted;
            sum += converted;
            offset++;
            count--;
        }
        while (count != 0);
    }

    /// <summary>
    /// Copies count bytes from source, starting at sourceIndex, into consecutive pixels from (x,
    /// y), converting each one.
    /// </summary>
    public void EncodeRows(int x, int y, int count, byte[] source, int sourceIndex, ref long sum)
    {
        int offset = 0;
        byte[] buffer = GetSegment(x, y, out offset);
        do
        {
            byte converted = ByteConverter.ToPixel(source[sourceIndex]);
            buffer[offset] = converted;
            sum += converted;
            offset++;
            sourceIndex++;
            count--;
        }
        while (count != 0);
    }

    public void Flush()
    {
    }

    private void ReleasePixels()
    {
        if (pixels != null)
        {
            pixels = null;
        }
    }

    public void SetBufferSize(int size)
    {
    }

    public void Finish()
    {
    }
}
