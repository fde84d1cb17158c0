/*
 * Converts 16-bit, 32-bit and double values to and from big-endian byte order. Each writer takes
 * BitConverter's bytes, reverses them in place and writes them. Each reader first pulls an exact
 * byte count through ReadBytesExact, reverses the array, then decodes it from offset 0, so a
 * truncated stream throws before any partial value is decoded.
 */
using System;
using System.IO;

//**************************************************************************
// These extension methods write and read big-endian binary data types
// by reversing the byte order used by BitConverter.
//**************************************************************************
internal static class BinaryExtensions
{
    /// <summary>
    /// Reverses the caller's array in place and returns that same instance, so a chained call gets
    /// no copy.
    /// </summary>
    public static byte[] ReverseBytes(this byte[] a)
    {
        Array.Reverse(a);
        return a;
    }

    public static void WriteUInt16BigEndian(this BinaryWriter a, UInt16 d) { a.Write(BitConverter.GetBytes(d).ReverseBytes()); }
    public static void WriteInt16BigEndian(this BinaryWriter a, Int16 d) { a.Write(BitConverter.GetBytes(d).ReverseBytes()); }
    public static void WriteUInt32BigEndian(this BinaryWriter a, UInt32 d) { a.Write(BitConverter.GetBytes(d).ReverseBytes()); }
    public static void WriteInt32BigEndian(this BinaryWriter a, Int32 d) { a.Write(BitConverter.GetBytes(d).ReverseBytes()); }
    public static void WriteDoubleBigEndian(this BinaryWriter a, double d) { a.Write(BitConverter.GetBytes(d).ReverseBytes()); }

    /// <summary>
    /// On a little-endian machine, stream bytes 01 02 are reversed to 02 01 and decode to 0x0102,
    /// which is 258.
    /// </summary>
    public static UInt16 ReadUInt16BigEndian(this BinaryReader a) { return BitConverter.ToUInt16(a.ReadBytesExact(2).ReverseBytes(), 0); }
    public static Int16 ReadInt16BigEndian(this BinaryReader a) { return BitConverter.ToInt16(a.ReadBytesExact(2).ReverseBytes(), 0); }
    public static UInt32 ReadUInt32BigEndian(this BinaryReader a) { return BitConverter.ToUInt32(a.ReadBytesExact(4).ReverseBytes(), 0); }
    public static Int32 ReadInt32BigEndian(this BinaryReader a) { return BitConverter.ToInt32(a.ReadBytesExact(4).ReverseBytes(), 0); }
    public static double ReadDoubleBigEndian(this BinaryReader a) { return BitConverter.ToDouble(a.ReadBytesExact(8).ReverseBytes(), 0); }

    public static byte[] ReadBytesExact(this BinaryReader a, int count)
    {
        // ReadBytes returns a shorter array at end of stream instead of throwing, so this check
        // turns a short read into an EndOfStreamException that reports both counts.
        byte[] barray = a.ReadBytes(count);
        if (barray.Length != count)
            throw new EndOfStreamException(string.Format("expected {0} bytes, ReadBytes({0}) returned {1} bytes", count, barray.Length));
        return barray;
    }
}
