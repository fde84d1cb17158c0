/*
 * Produces a 32-bit sequence from a seed and a key and scrambles bytes by XOR with it, so running
 * ScrambleBytes again with the same seed and key restores the input.
 */
using System;

internal sealed class LinearCongruentialGenerator
{
    private uint state;

    private uint increment;

    public LinearCongruentialGenerator(uint seed, uint key)
    {
        // All arithmetic is unsigned and wraps modulo 2^32; NextValue returns the current state
        // and then adds the increment.
        this.increment = seed * 763612588u + 3634902051u;
        this.state = (key * 504705229u + 3963439053u) * this.increment;
    }

    public uint NextValue()
    {
        uint result = this.state;
        this.state += this.increment;
        return result;
    }

    public static byte[] ScrambleBytes(uint seed, uint key, byte[] data)
    {
        LinearCongruentialGenerator generator = new LinearCongruentialGenerator(seed, key);
        // Length 6 gives padding 2: the array grows to 8 for two whole words and is cut back to 6.
        // A multiple of four gives padding 4, so no resize happens and the caller's array is
        // changed in place.
        int padding = 4 - data.Length % 4;
        if (padding < 4)
        {
            Array.Resize(ref data, data.Length + padding);
        }
        for (int i = 0; i < data.Length / 4; i++)
        {
            byte[] bytes = BitConverter.GetBytes((int)((uint)((int)data[i * 4] | (int)data[i * 4 + 1] << 8 | (int)data[i * 4 + 2] << 16 | (int)data[i * 4 + 3] << 24) ^ generator.NextValue()));
            for (int j = 0; j < 4; j++)
            {
                data[i * 4 + j] = bytes[j];
            }
        }
        if (padding < 4)
        {
            Array.Resize(ref data, data.Length - padding);
        }
        return data;
    }
}
