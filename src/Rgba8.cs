/*
 * Stores one pixel as four bytes and turns it into a packed 32-bit value or into text.
 */
using System;

internal struct Rgba8
{
    public byte Red;
    public byte Green;
    public byte Blue;
    public byte Alpha;

    /// <summary>
    /// Reads the first four entries as red, green, blue and alpha; a shorter array throws
    /// IndexOutOfRangeException, and any later entries are ignored.
    /// </summary>
    public Rgba8(byte[] bytes)
    {
        Red = bytes[0];
        Green = bytes[1];
        Blue = bytes[2];
        Alpha = bytes[3];
    }

    public Rgba8(byte red, byte green, byte blue, byte alpha)
    {
        Red = red;
        Blue = blue;
        Alpha = alpha;
        Green = green;
    }

    /// <summary>
    /// BitConverter uses the machine's byte order, so on a little-endian machine Red is the low
    /// byte: Red 1 with the others 0 gives 1.
    /// </summary>
    public uint PackToUInt32()
    {
        byte[] bytes = new byte[4];
        bytes[0] = Red;
        bytes[1] = Green;
        bytes[2] = Blue;
        bytes[3] = Alpha;
        return BitConverter.ToUInt32(bytes, 0);
    }

    public override string ToString()
    {
        return string.Concat(new string[]
        {
            Red.ToString(),
            StringTable.GetString(-1394822389),
            Green.ToString(),
            StringTable.GetString(-1394822389),
            Blue.ToString(),
            StringTable.GetString(-1394822389),
            Alpha.ToString()
        });
    }
}
