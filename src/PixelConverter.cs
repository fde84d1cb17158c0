/*
 * Converts between raw pixel buffers and several compact run-length encodings. One family packs
 * pixels into 16-bit words with 5 bits per channel, and bit 5 marks a run whose length follows
 * inline or sits in a separate list; these decoders write four bytes per pixel with alpha 255.
 * Other families hold one byte per pixel: lit or unlit bit runs, nibble runs, 7-bit values with
 * variable-size counts, and value-and-repeat row runs. Encoders and decoders pair up by format,
 * for example EncodeRunLengths with DecodeLengthRuns and GroupRuns with ExpandRunsWithCounts; all
 * methods are static and share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

internal static class PixelConverter
{
	/// <summary>
	/// Reads little-endian 16-bit words: bits 11-15 are red, 6-10 green and 0-4 blue, each shifted
	/// left 3 so that 31 becomes 248, and bit 5 marks a run. Pixels are written as blue, green,
	/// red, 255, and decoding stops after width*height pixels. Example: bytes 0x20 0xF8 0x04 0x01
	/// give word 0xF820, red 248, green and blue 0, the run flag set, and 1+4+(1&lt;&lt;8) = 261
	/// pixels.
	/// </summary>
	public static byte[] DecodeWordRuns(byte[] data, int width, int height)
	{
		byte[] pixels = new byte[width * height * 4];
		int pos = 0;
		// The loop header and the ++i inside each consume one byte of the pair, so a trailing odd
		// byte is never read.
		for (int i = 0; i + 1 < data.Length; i++)
		{
			ushort word = (ushort)((data[i] & 0xFF) | ((data[++i] & 0xFF) << 8));
			byte red = (byte)(((uint)(word >> 11) & 0x1F) << 3);
			byte green = (byte)(((uint)(word >> 6) & 0x1F) << 3);
			byte blue = (byte)(((uint)word & 0x1Fu) << 3);
			int count = 1;
			if ((word & 0x20) == 32)
			{
				// The two count bytes sit at i+1 and i+2; if either is missing, decoding ends
				// instead of reading past the array.
				if (i + 2 >= data.Length)
				{
					break;
				}
				// Count is 1 plus a 12-bit value: the next byte, then the low nibble of the byte
				// after it, so one word covers at most 4096 pixels.
				count += data[++i] & 0xFF;
				count += (data[++i] & 0xF) << 8;
			}
			while (count > 0 && pos < pixels.Length / 4)
			{
				pos++;
				pixels[(pos - 1) * 4] = blue;
				pixels[(pos - 1) * 4 + 1] = green;
				pixels[(pos - 1) * 4 + 2] = red;
				pixels[(pos - 1) * 4 + 3] = byte.MaxValue;
				count--;
			}
		}
		return pixels;
	}

	/// <summary>
	/// Uses the same word layout as DecodeWordRuns, but bit 5 is not treated as a run: every word
	/// is exactly one pixel, and channels are written red, green, blue, 255.
	/// </summary>
	public static byte[] ExpandWordRunsAscending(int width, int height, byte[] data)
	{
		byte[] pixels = new byte[width * height * 4];
		int pos = 0;
		for (int i = 0; i + 1 < data.Length; i++)
		{
			ushort word = (ushort)((data[i] & 0xFF) | ((data[++i] & 0xFF) << 8));
			byte red = (byte)(((uint)(word >> 11) & 0x1F) << 3);
			byte green = (byte)(((uint)(word >> 6) & 0x1F) << 3);
			byte blue = (byte)(((uint)word & 0x1Fu) << 3);
			int count = 1;
			while (count > 0 && pos < pixels.Length / 4)
			{
				pos++;
				pixels[(pos - 1) * 4] = red;
				pixels[(pos - 1) * 4 + 1] = green;
				pixels[(pos - 1) * 4 + 2] = blue;
				pixels[(pos - 1) * 4 + 3] = byte.MaxValue;
				count--;
			}
		}
		return pixels;
	}

	/// <summary>
	/// Decodes exactly as DecodeWordRuns does, including run counts and blue-first output, but
	/// takes width and height before the data.
	/// </summary>
	public static byte[] ExpandWordRunsReversed(int width, int height, byte[] data)
	{
		byte[] pixels = new byte[width * height * 4];
		int pos = 0;
		for (int i = 0; i + 1 < data.Length; i++)
		{
			ushort word = (ushort)((data[i] & 0xFF) | ((data[++i] & 0xFF) << 8));
			byte red = (byte)(((uint)(word >> 11) & 0x1F) << 3);
			byte green = (byte)(((uint)(word >> 6) & 0x1F) << 3);
			byte blue = (byte)(((uint)word & 0x1Fu) << 3);
			int count = 1;
			if ((word & 0x20) == 32)
			{
				if (i + 2 >= data.Length)
				{
					break;
				}
				count += data[++i] & 0xFF;
				count += (data[++i] & 0xF) << 8;
			}
			while (count > 0 && pos < pixels.Length / 4)
			{
				pos++;
				pixels[(pos - 1) * 4] = blue;
				pixels[(pos - 1) * 4 + 1] = green;
				pixels[(pos - 1) * 4 + 2] = red;
				pixels[(pos - 1) * 4 + 3] = byte.MaxValue;
				count--;
			}
		}
		return pixels;
	}

	/// <summary>
	/// Reads words high byte first, one pixel per word with no run flag, and writes them blue,
	/// green, red, 255; this reverses PackWordPixels.
	/// </summary>
	public static byte[] ExpandWordRunsBigEndian(int width, int height, byte[] data)
	{
		byte[] pixels = new byte[width * height * 4];
		int pos = 0;
		for (int i = 0; i + 1 < data.Length; i++)
		{
			ushort word = (ushort)(((data[i] & 0xFF) << 8) | (data[++i] & 0xFF));
			byte red = (byte)(((uint)(word >> 11) & 0x1F) << 3);
			byte green = (byte)(((uint)(word >> 6) & 0x1F) << 3);
			byte blue = (byte)(((uint)word & 0x1Fu) << 3);
			int count = 1;
			while (count > 0 && pos < pixels.Length / 4)
			{
				pos++;
				pixels[(pos - 1) * 4] = blue;
				pixels[(pos - 1) * 4 + 1] = green;
				pixels[(pos - 1) * 4 + 2] = red;
				pixels[(pos - 1) * 4 + 3] = byte.MaxValue;
				count--;
			}
		}
		return pixels;
	}

	/// <summary>
	/// Reads 4-byte pixels, taking bytes 0, 1 and 2 as red, green and blue (bytes 2 and 0 swap for
	/// red and blue when swapChannels is set) and ignoring byte 3. With useRuns, following pixels
	/// equal in all three full 8-bit channels are counted and skipped, up to 4095 repeats. The
	/// output is in the format DecodeWordRuns reads.
	/// </summary>
	public static byte[] EncodeWordRuns(byte[] data, bool useRuns, bool swapChannels)
	{
		List<byte> list = new List<byte>();
		for (int i = 0; i < data.Length / 4; i++)
		{
			byte red = data[4 * i];
			byte green = data[4 * i + 1];
			byte blue = data[4 * i + 2];
			if (swapChannels)
			{
				red = data[4 * i + 2];
				blue = data[4 * i];
			}
			int count = 0;
			if (useRuns)
			{
				bool same = true;
				// Keeping count below 4096 lets it fit the 12 bits the decoder reads back.
				while (same && i < data.Length / 4 - 1 && count < 4095)
				{
					byte nextRed = data[4 * (i + 1) + (swapChannels ? 2 : 0)];
					byte nextGreen = data[4 * (i + 1) + 1];
					byte nextBlue = data[4 * (i + 1) + (swapChannels ? 0 : 2)];
					if (nextBlue == blue && nextGreen == green && nextRed == red)
					{
						same = true;
						count++;
						i++;
					}
					else
					{
						same = false;
					}
				}
			}
			red = (byte)((uint)(red >> 3) & 0x1Fu);
			green = (byte)((uint)(green >> 3) & 0x1Fu);
			blue = (byte)((uint)(blue >> 3) & 0x1Fu);
			ushort word = (ushort)((uint)(red << 11) & 0xF800u | (uint)((green << 6) & 0x7C0) | ((uint)blue & 0x1Fu));
			if (useRuns)
			{
				// count holds the repeats after the first pixel, which matches the decoder's
				// implicit 1: three equal pixels give count 2 and decode as 1+2 = 3.
				if (count > 1)
				{
					word = (ushort)(word | 0x20u);
				}
				else if (count == 1)
				{
					// A pair of equal pixels is not stored as a run; stepping i back makes the
					// second pixel the next iteration's single word.
					i--;
				}
			}
			byte low = (byte)word;
			byte high = (byte)((uint)word >> 8);
			list.Add(low);
			list.Add(high);
			if (count > 1)
			{
				byte countLow = (byte)count;
				// The decoder masks off the high nibble 0x3 set here and keeps only the low 4
				// bits.
				byte countHigh = (byte)(((uint)(count >> 8) & 0xFu) | 0x30u);
				list.Add(countLow);
				list.Add(countHigh);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// Quantizes bytes 0, 1 and 2 of each pixel to 5 bits and places them at bits 0-4, 6-10 and
	/// 11-15, writing the high byte first. ExpandWordRunsBigEndian therefore returns each channel
	/// to its input byte position with alpha 255. No runs are formed.
	/// </summary>
	public static byte[] PackWordPixels(byte[] data)
	{
		List<byte> list = new List<byte>();
		for (int i = 0; i < data.Length / 4; i++)
		{
			byte first = data[4 * i];
			byte second = data[4 * i + 1];
			byte third = data[4 * i + 2];
			first = (byte)((uint)(first >> 3) & 0x1Fu);
			second = (byte)((uint)(second >> 3) & 0x1Fu);
			third = (byte)((uint)(third >> 3) & 0x1Fu);
			ushort word = (ushort)((uint)(third << 11) & 0xF800u | (uint)((second << 6) & 0x7E0) | ((uint)first & 0x1Fu));
			byte low = (byte)word;
			byte high = (byte)((uint)word >> 8);
			list.Add(high);
			list.Add(low);
		}
		return list.ToArray();
	}

	/// <summary>
	/// Each byte is a run: its low 7 bits give the length in output bytes, not pixels, and the high
	/// bit sets those bytes to 255, while unlit runs only advance. The output holds
	/// width*height*bytesPerPixel bytes, and runs past the end are clipped. Example: 0x03 0x85
	/// leaves 3 zero bytes followed by 5 bytes of 255.
	/// </summary>
	public static byte[] ExpandBitRuns(int width, int height, byte[] data, int bytesPerPixel)
	{
		byte[] pixels = new byte[width * height * bytesPerPixel];
		int pos = 0;
		foreach (byte b in data)
		{
			int length = b & 0x7F;
			bool lit = (b & 0x80) == 128;
			for (int j = pos; j < pos + length && j < pixels.Length; j++)
			{
				if (lit)
				{
					pixels[j] = byte.MaxValue;
				}
			}
			pos += length;
		}
		return pixels;
	}

	/// <summary>
	/// Each byte's high nibble is copied into both nibbles to form the value, and its low nibble is
	/// the length, so 0xA3 writes 0xAA to 3 pixels. Values 0 and 255 take a 12-bit length whose low
	/// 8 bits are the next byte: 0xF1 0x20 writes 255 to 288 pixels.
	/// </summary>
	public static byte[] ExpandNibbleRuns(int width, int height, byte[] data)
	{
		byte[] pixels = new byte[width * height];
		int pos = 0;
		for (int i = 0; i < data.Length; i++)
		{
			byte value = (byte)((uint)((int)data[i] & 0xF0) | ((uint)data[i] >> 4));
			int length = data[i] & 0xF;
			if (value == 0 || value == 255)
			{
				if (i + 1 >= data.Length)
				{
					throw new FileLoadException(StringTable.GetString(-1394830726));
				}
				length = (length << 8) + data[++i];
			}
			// A missing extension byte or a run that would pass width*height throws
			// FileLoadException instead of clipping.
			if (pos + length > pixels.Length)
			{
				throw new FileLoadException(StringTable.GetString(-1394830726));
			}
			for (int j = pos; j < pos + length; j++)
			{
				// Zero runs are skipped because the new array already holds zeros.
				if (value > 0)
				{
					pixels[j] = value;
				}
			}
			pos += length;
		}
		return pixels;
	}

	/// <summary>
	/// Reverses ExpandNibbleRuns, keeping only the high nibble of each byte. Runs of 0x00 and 0xF0
	/// may reach 4095 and take two bytes; other values stop at 15 so the length fits one byte's low
	/// nibble. Example: 20 bytes of 0x57 give 0x5F then 0x55.
	/// </summary>
	public static byte[] EncodeNibbleRuns(byte[] data)
	{
		List<byte> list = new List<byte>();
		for (int i = 0; i < data.Length; i++)
		{
			byte value = (byte)(data[i] & 0xF0);
			int limit = 4095;
			if (value != 0 && value != 240)
			{
				limit = 15;
			}
			bool same = true;
			int length = 1;
			while (same)
			{
				if (i >= data.Length - 1 || length >= limit)
				{
					break;
				}
				if ((byte)(data[i + 1] & 0xF0) == value)
				{
					length++;
					i++;
				}
				else
				{
					same = false;
				}
			}
			if (value == 0 || value == 240)
			{
				byte high = (byte)((uint)(length >> 8) | ((uint)value & 0xFFu));
				byte low = (byte)length;
				list.Add(high);
				list.Add(low);
			}
			else
			{
				byte packed = (byte)(length | (uint)value);
				list.Add(packed);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// Walks a bit-run stream as ExpandBitRuns reads it, summing the 7-bit lengths, and cuts a
	/// block each time the sum reaches width*height. It stops after layerCount blocks and drops any
	/// bytes after the last full block. A run that crosses the boundary does not carry its excess
	/// into the next block.
	/// </summary>
	public static List<byte[]> SplitIntoBlocks(int width, int height, byte[] data, int layerCount)
	{
		int pos = 0;
		List<byte[]> list = new List<byte[]>(layerCount);
		List<byte> current;
		int total = width * height;
		pos = 0;
		current = new List<byte>();
		foreach (byte b in data)
		{
			int length = b & 0x7F;
			pos += length;
			current.Add(b);
			if (pos >= total)
			{
				pos = 0;
				// ToArray copies the bytes, so clearing current afterwards leaves the stored block
				// intact.
				list.Add(current.ToArray());
				current.Clear();
				if (list.Count == layerCount)
				{
					break;
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Writes the ExpandBitRuns format: bytes at or above threshold form lit runs (0x80) and the
	/// rest form unlit runs, at most 125 per output byte so the length fits 7 bits. An unlit run
	/// only extends while both the current and next byte are exactly 0, so each nonzero byte below
	/// threshold becomes its own run of 1.
	/// </summary>
	public static byte[] EncodeBitRuns(byte[] data, byte threshold)
	{
		List<byte> list = new List<byte>();
		for (int i = 0; i < data.Length; i++)
		{
			byte b = 0;
			if (data[i] >= threshold)
			{
				b = 128;
			}
			bool same = true;
			int length = 1;
			while (same)
			{
				if (i >= data.Length - 1 || length >= 125)
				{
					break;
				}
				if (b == 0)
				{
					if (data[i] == 0 && data[i + 1] == 0)
					{
						length++;
						i++;
					}
					else
					{
						same = false;
					}
				}
				else if (data[i] >= threshold && data[i + 1] >= threshold)
				{
					length++;
					i++;
				}
				else
				{
					same = false;
				}
			}
			b = (byte)((uint)(length & 0x7F) | b);
			list.Add(b);
		}
		return list.ToArray();
	}

	/// <summary>
	/// Doubles each byte's low 7 bits to get the value (0-254); with the high bit clear, that value
	/// fills one pixel. With it set, a length follows whose first byte chooses its size: below 128
	/// one byte, 128-191 two bytes holding 14 bits, 192-223 three bytes holding 21 bits, 224-239
	/// four bytes holding 28 bits. A lead of 240 or more leaves length 0 and writes nothing.
	/// Truncated input ends decoding, and pixels past width*height are dropped.
	/// </summary>
	public static byte[] DecodeLengthRuns(int width, int height, byte[] data)
	{
		int length = 0;
		byte[] pixels = new byte[width * height];
		int pos = 0;
		for (int i = 0; i < data.Length; i++)
		{
			if (pos >= pixels.Length)
			{
				break;
			}
			int value = (data[i] & 0x7F) << 1;
			int j;
			if ((data[i] & 0x80) != 128)
			{
				pixels[pos] = (byte)value;
				pos++;
				continue;
			}
			if (i + 1 >= data.Length)
			{
				break;
			}
			int lead = data[++i];
			length = 0;
			if (lead < 128)
			{
				length = lead;
			}
			else if (lead < 192)
			{
				if (i + 1 >= data.Length)
				{
					break;
				}
				length = ((lead & 0x3F) << 8) | data[++i];
			}
			else if (lead < 224)
			{
				if (i + 2 >= data.Length)
				{
					break;
				}
				uint partial = (uint)((lead & 0x1F) << 16) | (uint)(data[++i] << 8);
				length = (int)(partial | data[++i]);
			}
			else if (lead < 240)
			{
				if (i + 3 >= data.Length)
				{
					break;
				}
				uint partial = (uint)((lead & 0xF) << 24) | (uint)(data[++i] << 16);
				uint partial2 = partial | (uint)(data[++i] << 8);
				length = (int)(partial2 | data[++i]);
			}
			for (j = pos; j < pos + length; j++)
			{
				if (j < pixels.Length)
				{
					pixels[j] = (byte)value;
				}
			}
			pos += length;
		}
		return pixels;
	}

	/// <summary>
	/// Reverses DecodeLengthRuns; sizeHint only sets the list's starting capacity. Each value loses
	/// its low bit. Example: 10 bytes of 200 give 0xE4 0x0A, and 300 bytes of 201 give 0xE4 0x81
	/// 0x2C, which decodes as 200.
	/// </summary>
	public static byte[] EncodeRunLengths(byte[] data, int sizeHint)
	{
		List<byte> list = new List<byte>(sizeHint * 10);
		for (int i = 0; i < data.Length; i++)
		{
			byte b = data[i];
			bool same = true;
			int length = 1;
			while (same && i < data.Length - 1)
			{
				if (data[i + 1] == b)
				{
					length++;
					i++;
				}
				else
				{
					same = false;
				}
			}
			if (length == 1)
			{
				list.Add((byte)(b >> 1));
				continue;
			}
			list.Add((byte)((uint)(b >> 1) | 0x80u));
			if (length <= 127)
			{
				list.Add((byte)length);
				continue;
			}
			if (length <= 16383)
			{
				list.Add((byte)((uint)(length >> 8) | 0x80u));
				list.Add((byte)length);
				continue;
			}
			if (length <= 2097151)
			{
				list.Add((byte)((uint)(length >> 16) | 0xC0u));
				list.Add((byte)((uint)(length >> 8) & 0xFFu));
				list.Add((byte)length);
				continue;
			}
			if (length <= 268435455)
			{
				list.Add((byte)((uint)(length >> 24) | 0xE0u));
				list.Add((byte)((uint)(length >> 16) & 0xFFu));
				list.Add((byte)((uint)(length >> 8) & 0xFFu));
				list.Add((byte)length);
			}
		}
		list.TrimExcess();
		return list.ToArray();
	}

	/// <summary>
	/// A byte with the high bit set becomes the new current value (shifted left one, dropping the
	/// flag) and writes one pixel; any other byte repeats the current value that many more times.
	/// The value starts at 0, and writes stop at width*height. This reads the EncodeRowRuns format.
	/// </summary>
	public static byte[] ExpandByteRuns(int width, int height, byte[] data)
	{
		byte[] pixels = new byte[width * height];
		int pos = 0;
		byte value = 0;
		for (int i = 0; i < data.Length; i++)
		{
			if ((data[i] & 0x80) == 128)
			{
				value = (byte)(data[i] << 1);
				if (pos < pixels.Length)
				{
					pixels[pos] = value;
					pos++;
				}
				continue;
			}
			for (int j = 0; j < data[i]; j++)
			{
				if (pos < pixels.Length)
				{
					pixels[pos] = value;
					pos++;
				}
			}
		}
		return pixels;
	}

	/// <summary>
	/// Splits data into runs. A run starting at 0 or 255 continues only over equal bytes; any other
	/// run continues while the next byte is equal, or is neither 0 nor 255 and differs from the
	/// run's first byte by less than 5. Each run stores its length and its first byte halved, with
	/// 0x80 added when the length exceeds 1. Example: 100 103 96 0 gives lengths 3 and 1 and values
	/// 0xB2 and 0x00.
	/// </summary>
	public static Tuple<List<uint>, List<byte>> GroupRuns(byte[] data)
	{
		List<byte> values = new List<byte>(30000);
		List<uint> lengths = new List<uint>(30000);
		uint pos = 0u;
		while (pos < data.Length)
		{
			uint start = pos;
			byte b = data[pos++];
			while (pos < data.Length)
			{
				if (b != 0 && b != byte.MaxValue)
				{
					byte current = b;
					byte next = data[pos];
					if (current != next && (next == 0 || next == byte.MaxValue || Math.Abs(next - current) >= 5))
					{
						break;
					}
					pos++;
				}
				else
				{
					if (data[pos] != b)
					{
						break;
					}
					pos++;
				}
			}
			uint length = pos - start;
			if (length > 1)
			{
				b = (byte)((uint)(b >> 1) | 0x80u);
			}
			else
			{
				b >>= 1;
			}
			lengths.Add(length);
			values.Add(b);
		}
		return new Tuple<List<uint>, List<byte>>(lengths, values);
	}

	/// <summary>
	/// Counts runs as EncodeWordRuns does with useRuns, but returns two index-aligned lists instead
	/// of bytes. A run word carries 0x20, and its count is the repeats after the first pixel.
	/// Single pixels record count 1, which BuildPixelsFromRuns ignores because their word lacks
	/// 0x20.
	/// </summary>
	public static Tuple<List<uint>, List<uint>> GroupWordRuns(byte[] data, bool swapChannels)
	{
		List<uint> counts = new List<uint>();
		List<uint> words = new List<uint>();
		for (int i = 0; i < data.Length / 4; i++)
		{
			byte red = data[4 * i];
			byte green = data[4 * i + 1];
			byte blue = data[4 * i + 2];
			if (swapChannels)
			{
				red = data[4 * i + 2];
				blue = data[4 * i];
			}
			int count = 0;
			bool same = true;
			while (true)
			{
				if (!(same && i < data.Length / 4 - 1 && count < 4095))
				{
					break;
				}
				byte nextRed = data[4 * (i + 1) + (swapChannels ? 2 : 0)];
				byte nextGreen = data[4 * (i + 1) + 1];
				byte nextBlue = data[4 * (i + 1) + (swapChannels ? 0 : 2)];
				if (nextBlue == blue && nextGreen == green && nextRed == red)
				{
					count++;
					i++;
				}
				else
				{
					same = false;
				}
			}
			red = (byte)((uint)(red >> 3) & 0x1Fu);
			green = (byte)((uint)(green >> 3) & 0x1Fu);
			blue = (byte)((uint)(blue >> 3) & 0x1Fu);
			int word = 0;
			word = (int)(((uint)(red << 11) & 0xF800u) | (uint)((green << 6) & 0x7C0) | ((uint)blue & 0x1Fu));
			if (count > 1)
			{
				word = (int)((uint)word | 0x20u);
			}
			else if (count == 1)
			{
				i--;
			}
			words.Add((uint)word);
			if (count > 1)
			{
				counts.Add((uint)count);
			}
			else
			{
				counts.Add(1u);
			}
		}
		return new Tuple<List<uint>, List<uint>>(counts, words);
	}

	/// <summary>
	/// Reads the lists from GroupWordRuns at matching indices: a word with 0x20 draws 1+counts[i]
	/// pixels and any other word draws one, written blue, green, red, 255. Pixels past width*height
	/// are not written.
	/// </summary>
	public static byte[] BuildPixelsFromRuns(int width, int height, List<uint> words, List<uint> counts)
	{
		int pos = 0;
		byte[] pixels = new byte[width * height * 4];
		int total = width * height;
		pos = 0;
		for (int i = 0; i < words.Count; i++)
		{
			uint word = words[i] & 0xFFFFu;
			byte red = (byte)((word >> 11) & 0x1F);
			byte green = (byte)((word >> 6) & 0x1F);
			byte blue = (byte)(word & 0x1Fu);
			red = (byte)(red << 3);
			green = (byte)(green << 3);
			blue = (byte)(blue << 3);
			int count = 1;
			if ((word & 0x20u) == 32)
			{
				count += (int)counts[i];
			}
			while (count > 0)
			{
				pos++;
				if (pos > total)
				{
					break;
				}
				pixels[(pos - 1) * 4] = blue;
				pixels[(pos - 1) * 4 + 1] = green;
				pixels[(pos - 1) * 4 + 2] = red;
				pixels[(pos - 1) * 4 + 3] = byte.MaxValue;
				count--;
			}
		}
		return pixels;
	}

	/// <summary>
	/// Reverses GroupRuns by doubling each value; 254 becomes 255 so that runs of 255 come back
	/// exact. Entries without 0x80 write one pixel and ignore their length, and the others write
	/// length pixels, clipped at width*height. values needs at least as many entries as lengths.
	/// </summary>
	public static byte[] ExpandRunsWithCounts(int width, int height, List<uint> lengths, List<byte> values)
	{
		byte[] pixels = new byte[width * height];
		int pos = 0;
		for (int i = 0; i < lengths.Count; i++)
		{
			if (pos >= pixels.Length || i >= lengths.Count)
			{
				break;
			}
			int value = (values[i] & 0x7F) << 1;
			bool single = (values[i] & 0x80) != 128;
			if (value == 254)
			{
				value++;
			}
			if (single)
			{
				pixels[pos] = (byte)value;
				pos++;
				continue;
			}
			uint length = lengths[i];
			for (int j = pos; j < pos + length; j++)
			{
				if (j < pixels.Length)
				{
					pixels[j] = (byte)value;
				}
			}
			pos = (int)((ulong)pos + (ulong)length);
		}
		return pixels;
	}

	/// <summary>
	/// Reads height*2 rows of width/2 bytes each. A value byte (the input byte halved, high bit
	/// set) is written whenever the value changes, and its repeats are counted in bytes below 0x80,
	/// flushed at 125. previous resets on each row, so every row begins with a value byte. Both 254
	/// and 255 are stored as 252, which decodes to 248. Example: 10 10 10 20 gives 0x85 0x02 0x8A.
	/// </summary>
	public static byte[] EncodeRowRuns(byte[] data, int width, int height)
	{
		byte repeat = 0;
		List<byte> row;
		int i;
		int j;
		List<byte> list = new List<byte>();
		for (i = 0; i < height * 2; i++)
		{
			byte previous = 0;
			repeat = 0;
			row = new List<byte>();
			for (j = 0; j < width / 2; j++)
			{
				byte item = (byte)((uint)(data[i * (width / 2) + j] >> 1) | 0x80u);
				if (item == byte.MaxValue)
				{
					item = 252;
				}
				if (item != previous)
				{
					if (repeat > 0)
					{
						row.Add(repeat);
					}
					row.Add(item);
					repeat = 0;
					previous = item;
				}
				else
				{
					repeat++;
					if (repeat == 125)
					{
						row.Add(repeat);
						repeat = 0;
					}
				}
			}
			if (repeat > 0)
			{
				row.Add(repeat);
			}
			list.AddRange(row);
		}
		return list.ToArray();
	}

	/// <summary>
	/// Counts bytes above zero, one per array element whatever the pixel layout.
	/// </summary>
	public static int CountNonZero(byte[] data)
	{
		int count = 0;
		for (int i = 0; i < data.Length; i++)
		{
			if (data[i] > 0)
			{
				count++;
			}
		}
		return count;
	}
}
