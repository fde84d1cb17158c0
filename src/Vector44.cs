// The program names this one four-float type several ways: as a row, an RGBA colour and a clip plane.
global using Vector4 = Vector44;
global using Vector4F = Vector44;
global using ColorVector = Vector44;
global using RgbaColor = Vector44;
global using Color4 = Vector44;
global using ColorF = Vector44;
global using Plane = Vector44;
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Four-component float vector: matrix rows, RGBA colours for shaders and clip planes.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential)]
public struct Vector44 : IEquatable<Vector44>
{
	public float X;

	public float Y;

	public float Z;

	public float W;

	public static readonly Vector44 Zero = default(Vector44);

	public Vector44(float value)
	{
		X = value;
		Y = value;
		Z = value;
		W = value;
	}

	public Vector44(float x, float y, float z, float w)
	{
		X = x;
		Y = y;
		Z = z;
		W = w;
	}

	public Vector44(Vector33 v, float w)
	{
		X = v.X;
		Y = v.Y;
		Z = v.Z;
		W = w;
	}

	public float this[int index]
	{
		get => index == 0 ? X : index == 1 ? Y : index == 2 ? Z : index == 3 ? W : throw new IndexOutOfRangeException();
		set
		{
			if (index == 0) X = value;
			else if (index == 1) Y = value;
			else if (index == 2) Z = value;
			else if (index == 3) W = value;
			else throw new IndexOutOfRangeException();
		}
	}

	public Vector33 Xyz() => new Vector33(X, Y, Z);

	public Vector33 GetXyz() => Xyz();

	public void SetXyz(Vector33 v)
	{
		X = v.X;
		Y = v.Y;
		Z = v.Z;
	}

	public void Set(Vector33 v) => SetXyz(v);

	public static Vector44 operator +(Vector44 a, Vector44 b) => new Vector44(a.X + b.X, a.Y + b.Y, a.Z + b.Z, a.W + b.W);

	public static Vector44 operator -(Vector44 a, Vector44 b) => new Vector44(a.X - b.X, a.Y - b.Y, a.Z - b.Z, a.W - b.W);

	public static Vector44 operator *(Vector44 v, float s) => new Vector44(v.X * s, v.Y * s, v.Z * s, v.W * s);

	public static Vector44 operator *(float s, Vector44 v) => v * s;

	public static bool operator ==(Vector44 a, Vector44 b) => a.Equals(b);

	public static bool operator !=(Vector44 a, Vector44 b) => !a.Equals(b);

	public bool Equals(Vector44 other) => X == other.X && Y == other.Y && Z == other.Z && W == other.W;

	public override bool Equals(object obj) => obj is Vector44 v && Equals(v);

	public override int GetHashCode() => ((X.GetHashCode() * 397 ^ Y.GetHashCode()) * 397 ^ Z.GetHashCode()) * 397 ^ W.GetHashCode();

	public override string ToString() => $"({X}, {Y}, {Z}, {W})";
}
