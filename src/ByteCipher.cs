/// <summary>
/// Keyed byte encoding of wrapped mesh streams: each byte is XORed with the key repeated over the
/// data, so the same call encodes and decodes. An empty key leaves the data as it is.
/// </summary>
internal static class ByteCipher
{
    public static byte[] Decode(byte[] data, byte[] key)
    {
        byte[] result = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            result[i] = key.Length == 0 ? data[i] : (byte)(data[i] ^ key[i % key.Length]);
        }
        return result;
    }
}
