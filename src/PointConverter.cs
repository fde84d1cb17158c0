using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Conversions between the float and double vector types, plane rotations, tolerant comparisons
/// and the small list and text helpers that the geometry and job code call. The obfuscated names
/// callers use stand beside the readable ones.
/// </summary>
internal static class PointConverter
{
	public const float Tolerance = 1E-05f;

	public static Vector34 ToDouble(Vector33 v) => new Vector34(v.X, v.Y, v.Z);

	public static Vector34 ToDoubleVector(Vector33 v) => ToDouble(v);

	public static Vector33 ToFloat(Vector34 v) => new Vector33((float)v.X, (float)v.Y, (float)v.Z);

	public static Vector33 Convert(Vector34 v) => ToFloat(v);

	public static Vector33 ToVector(Vector34 v) => ToFloat(v);

	public static Vector2 ToVector(Point2D v) => new Vector2((float)v.X, (float)v.Y);

	public static Point2D ToDoubleVector(Vector2 v) => new Point2D(v.X, v.Y);

	/// <summary>Turns a point about the origin by angle degrees, counter-clockwise.</summary>
	public static Point2D Rotate(Point2D p, double angle)
	{
		double radians = angle * Math.PI / 180.0;
		double c = Math.Cos(radians);
		double s = Math.Sin(radians);
		return new Point2D(p.X * c - p.Y * s, p.X * s + p.Y * c);
	}

	public static Vector2 Rotate(Vector2 p, float angle)
	{
		Point2D r = Rotate(new Point2D(p.X, p.Y), (double)angle);
		return new Vector2((float)r.X, (float)r.Y);
	}

	public static Point2D Max(Point2D a, Point2D b) => new Point2D(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));

	public static Point2D Min(Point2D a, Point2D b) => new Point2D(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y));

	public static Vector2 Max(Vector2 a, Vector2 b) => Vector2.Max(a, b);

	public static Vector2 Min(Vector2 a, Vector2 b) => Vector2.Min(a, b);

	/// <summary>True when the matrix turns space inside out (negative determinant of its 3x3 part).</summary>
	public static bool IsMirroring(Matrix4 m) => Vector33.Dot(m.Row0.Xyz(), Vector33.Cross(m.Row1.Xyz(), m.Row2.Xyz())) < 0f;

	/// <summary>True for a normal that gives no direction: zero length or not a number.</summary>
	public static bool IsDegenerate(Vector33 normal)
	{
		float length = normal.Length();
		return float.IsNaN(length) || length < Tolerance;
	}

	public static bool NearlyEqual(float a, float b, float tolerance) => Math.Abs(a - b) < tolerance;

	public static bool AlmostEqual(float a, float b, float tolerance) => NearlyEqual(a, b, tolerance);

	/// <summary>True when the two points differ by less than Tolerance on every axis.</summary>
	public static bool AlmostEqual(Vector33 a, Vector33 b) => NearlyEqual(a.X, b.X, Tolerance) && NearlyEqual(a.Y, b.Y, Tolerance) && NearlyEqual(a.Z, b.Z, Tolerance);

	/// <summary>Adds item unless the list holds it already.</summary>
	public static void AddUnique<T>(List<T> list, T item)
	{
		if (!list.Contains(item))
		{
			list.Add(item);
		}
	}

	public static void niy<T>(List<T> list, T item) => AddUnique(list, item);

	/// <summary>Removes every occurrence of item.</summary>
	public static void RemoveItem<T>(List<T> list, T item) => list.RemoveAll(x => EqualityComparer<T>.Default.Equals(x, item));

	/// <summary>The three coordinates, each formatted with format, separated by ", ".</summary>
	public static string Format(Vector33 v, string format) => v.X.ToString(format) + ", " + v.Y.ToString(format) + ", " + v.Z.ToString(format);

	/// <summary>A name made safe for a file name: trimmed, with characters a file name may not hold replaced by '_'.</summary>
	public static string CleanName(string name)
	{
		if (name == null)
		{
			return null;
		}
		foreach (char c in Path.GetInvalidFileNameChars())
		{
			name = name.Replace(c, '_');
		}
		return name.Trim();
	}

	public static string FormatName(string name) => name ?? string.Empty;

	public static string ToLabel(string text) => text ?? string.Empty;

	public static string Normalize(string text) => text == null ? string.Empty : text.Replace("\r\n", "\n").Trim();
}
