using System;
using System.Runtime.InteropServices;

/// <summary>
/// Two-component float vector: points on the build plate, texture coordinates and 2D outlines.
/// Several members stand under a second name that callers use (obfuscated names kept as aliases).
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential)]
public struct Vector2 : IEquatable<Vector2>
{
	public float X;

	public float Y;

	public static readonly Vector2 Zero = default(Vector2);

	public static readonly Vector2 UnitY = new Vector2(0f, 1f);

	public static readonly int SizeInBytes = Marshal.SizeOf(typeof(Vector2));

	public static Vector2 Origin => Zero;

	public Vector2(float value)
	{
		X = value;
		Y = value;
	}

	public Vector2(float x, float y)
	{
		X = x;
		Y = y;
	}

	public float Length() => (float)Math.Sqrt(X * X + Y * Y);

	public float Magnitude() => Length();

	public float LengthSquared() => X * X + Y * Y;

	public Vector2 Normalized()
	{
		Vector2 v = this;
		v.Normalize();
		return v;
	}

	public Vector2 GetNormalized() => Normalized();

	public void Normalize()
	{
		float scale = 1f / Length();
		X *= scale;
		Y *= scale;
	}

	public static float Dot(Vector2 a, Vector2 b) => a.X * b.X + a.Y * b.Y;

	public static Vector2 Min(Vector2 a, Vector2 b) => new Vector2(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y));

	public static Vector2 Max(Vector2 a, Vector2 b) => new Vector2(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));

	public static Vector2 Multiply(Vector2 v, float s) => v * s;

	/// <summary>Transforms a point in the XY plane by a row-vector matrix (translation in Row3).</summary>
	public static Vector2 Transform(Vector2 v, Matrix4 m) => Vector33.Transform(new Vector33(v, 0f), m).Xy();

	/// <summary>Turns a point of the XY plane by a rotation (about Z for a plane rotation).</summary>
	public static Vector2 Transform(Vector2 v, Rotation rotation) => rotation.Rotate(new Vector33(v, 0f)).Xy();

	public static Vector2 Rotate(Vector2 v, Rotation rotation) => Transform(v, rotation);

	public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.X + b.X, a.Y + b.Y);

	public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.X - b.X, a.Y - b.Y);

	public static Vector2 operator -(Vector2 v) => new Vector2(-v.X, -v.Y);

	public static Vector2 operator *(Vector2 v, float s) => new Vector2(v.X * s, v.Y * s);

	public static Vector2 operator *(float s, Vector2 v) => v * s;

	public static Vector2 operator *(Vector2 a, Vector2 b) => new Vector2(a.X * b.X, a.Y * b.Y);

	public static Vector2 operator /(Vector2 v, float s) => new Vector2(v.X / s, v.Y / s);

	public static bool operator ==(Vector2 a, Vector2 b) => a.Equals(b);

	public static bool operator !=(Vector2 a, Vector2 b) => !a.Equals(b);

	public bool Equals(Vector2 other) => X == other.X && Y == other.Y;

	public override bool Equals(object obj) => obj is Vector2 v && Equals(v);

	public override int GetHashCode() => X.GetHashCode() * 397 ^ Y.GetHashCode();

	public override string ToString() => $"({X}, {Y})";
}
