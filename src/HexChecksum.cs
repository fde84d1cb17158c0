/// <summary>
/// Computes a one-byte XOR checksum over raw bytes, or over a hex string that is first decoded two
/// digits per byte, high digit first; for example "1F2A" decodes to 0x1F, 0x2A, and the checksum is
/// 0x35.
/// </summary>
internal sealed class HexChecksum
{
    public static byte Checksum(byte[] data)
    {
        // Starting at zero means an empty array yields 0.
        byte checksum = 0;
        foreach (byte value in data)
        {
            checksum ^= value;
        }
        return checksum;
    }

    public static byte Checksum(string hex)
    {
        return Checksum(HexToBytes(hex));
    }

    public static byte[] HexToBytes(string hex)
    {
        // An odd digit count cannot form whole bytes.
        if (hex.Length % 2 == 1)
        {
            throw new System.Exception(StringTable.lkx(-1394830417));
        }

        byte[] bytes = new byte[hex.Length >> 1];
        for (int i = 0; i < hex.Length >> 1; i++)
        {
            bytes[i] = (byte)((HexDigitValue(hex[i << 1]) << 4) + HexDigitValue(hex[(i << 1) + 1]));
        }
        return bytes;
    }

    public static int HexDigitValue(char digit)
    {
        int value = digit;
        // Digits below 58 subtract 48, uppercase letters subtract 55 ('A', 65, becomes 10), and
        // lowercase letters subtract 87 ('a', 97, becomes 10).
        return value - (value < 58 ? 48 : value < 97 ? 55 : 87);
    }
}
