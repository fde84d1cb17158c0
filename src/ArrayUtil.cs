using System;

/// <summary>
/// Small shared helpers: random numbers, clamping, filling and copying grids, joining byte
/// arrays, wrapping button labels, and the up axis and a perpendicular for the geometry code.
/// </summary>
internal static class ArrayUtil
{
	private static readonly Random random = new Random();

	/// <summary>Limits value to the range from min to max.</summary>
	public static int Clamp(int value, int max, int min) => Math.Max(min, Math.Min(max, value));

	/// <summary>A random whole number from min up to, not including, max.</summary>
	public static int GetRandom(int min, int max)
	{
		lock (random)
		{
			return random.Next(min, max);
		}
	}

	public static int mis(int min, int max) => GetRandom(min, max);

	/// <summary>A random number from 0 up to, not including, 1.</summary>
	public static float GetRandomFloat()
	{
		lock (random)
		{
			return (float)random.NextDouble();
		}
	}

	/// <summary>A random number between -amplitude and amplitude.</summary>
	public static float Random(float amplitude) => (GetRandomFloat() * 2f - 1f) * amplitude;

	/// <summary>The bytes of first followed by the bytes of second.</summary>
	public static byte[] mit(byte[] first, byte[] second)
	{
		byte[] result = new byte[first.Length + second.Length];
		Buffer.BlockCopy(first, 0, result, 0, first.Length);
		Buffer.BlockCopy(second, 0, result, first.Length, second.Length);
		return result;
	}

	/// <summary>Sets every cell of the grid to value.</summary>
	public static void mjb<T>(T[][] grid, T value)
	{
		foreach (T[] row in grid)
		{
			for (int i = 0; i < row.Length; i++)
			{
				row[i] = value;
			}
		}
	}

	public static void mjb<T>(T[][][] grid, T value)
	{
		foreach (T[][] plane in grid)
		{
			mjb(plane, value);
		}
	}

	/// <summary>Copies every cell of source into the same cell of target.</summary>
	public static void mjc<T>(T[][] source, T[][] target)
	{
		for (int i = 0; i < source.Length; i++)
		{
			Array.Copy(source[i], target[i], source[i].Length);
		}
	}

	/// <summary>
	/// A label that fits a toolbar button: text longer than maxLength is broken into two lines at
	/// the space nearest its middle; text without a space stays on one line.
	/// </summary>
	public static string LabelText(string text, int maxLength)
	{
		if (text == null || text.Length <= maxLength)
		{
			return text;
		}
		int best = -1;
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == ' ' && (best < 0 || Math.Abs(i - text.Length / 2) < Math.Abs(best - text.Length / 2)))
			{
				best = i;
			}
		}
		return best < 0 ? text : text.Substring(0, best) + "\n" + text.Substring(best + 1);
	}

	/// <summary>
	/// The area of the triangle seen along normal (as Triangle3.ComputeArea): half the dot of the
	/// unit normal with the cross product of two edges, negative when the winding opposes it.
	/// </summary>
	public static float FaceEnergy(Vector33 v0, Vector33 v1, Vector33 v2, Vector33 normal) => 0.5f * Vector33.Dot(normal.Normalized(), Vector33.Cross(v1 - v0, v2 - v0));

	/// <summary>The build direction, +Z.</summary>
	public static Vector33 GetUpAxis() => Vector33.UnitZ;

	/// <summary>A unit vector at right angles to v.</summary>
	public static Vector33 Perpendicular(Vector33 v)
	{
		Vector33 other = Math.Abs(v.X) < Math.Abs(v.Y) ? Vector33.UnitX : Vector33.UnitY;
		if (Math.Abs(v.Z) < Math.Min(Math.Abs(v.X), Math.Abs(v.Y)))
		{
			other = Vector33.UnitZ;
		}
		return Vector33.Cross(v, other).Normalized();
	}
}
