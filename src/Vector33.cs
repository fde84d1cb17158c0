using System;
using System.Runtime.InteropServices;

/// <summary>
/// Three-component float vector: positions, directions and normals of meshes and the 3D view.
/// Several members stand under a second name that callers use (obfuscated names kept as aliases).
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential)]
public struct Vector33 : IEquatable<Vector33>
{
	public float X;

	public float Y;

	public float Z;

	public static readonly Vector33 UnitX = new Vector33(1f, 0f, 0f);

	public static readonly Vector33 UnitY = new Vector33(0f, 1f, 0f);

	public static readonly Vector33 UnitZ = new Vector33(0f, 0f, 1f);

	public static readonly Vector33 Zero = default(Vector33);

	public static readonly Vector33 One = new Vector33(1f);

	public static readonly int SizeInBytes = Marshal.SizeOf(typeof(Vector33));

	public static Vector33 Empty2 => Zero;

	public static Vector33 AxisX => UnitX;

	public static Vector33 AxisY => UnitY;

	public static Vector33 AxisZ => UnitZ;

	public static Vector33 Normal => UnitZ;

	public static Vector33 DefaultAxis => UnitZ;

	/// <summary>Directions of the plane-cut anchors and the isometric look direction.</summary>
	public static Vector33 BottomCenter => UnitZ;

	public static Vector33 Center => UnitX;

	public static Vector33 BottomLeft => UnitY;

	public float x { get => X; set => X = value; }

	public float y { get => Y; set => Y = value; }

	public float z { get => Z; set => Z = value; }

	public Vector33(float value)
	{
		X = value;
		Y = value;
		Z = value;
	}

	public Vector33(float x, float y, float z)
	{
		X = x;
		Y = y;
		Z = z;
	}

	public Vector33(Vector2 v, float z)
	{
		X = v.X;
		Y = v.Y;
		Z = z;
	}

	public Vector33(Vector2 v)
		: this(v, 0f)
	{
	}

	public Vector33(Vector33 v)
	{
		X = v.X;
		Y = v.Y;
		Z = v.Z;
	}

	public float this[int index]
	{
		get => index == 0 ? X : index == 1 ? Y : index == 2 ? Z : throw new IndexOutOfRangeException();
		set
		{
			if (index == 0) X = value;
			else if (index == 1) Y = value;
			else if (index == 2) Z = value;
			else throw new IndexOutOfRangeException();
		}
	}

	public float Length() => (float)Math.Sqrt(X * X + Y * Y + Z * Z);

	public float GetLength() => Length();

	public float LengthSquared() => X * X + Y * Y + Z * Z;

	public float GetLengthSquared() => LengthSquared();

	public Vector33 Normalized()
	{
		Vector33 v = this;
		v.Normalize();
		return v;
	}

	public Vector33 GetUnitized() => Normalized();

	public Vector33 GetNormalized() => Normalized();

	public Vector33 Round() => new Vector33((float)Math.Round(X), (float)Math.Round(Y), (float)Math.Round(Z));

	public void Normalize()
	{
		float scale = 1f / Length();
		X *= scale;
		Y *= scale;
		Z *= scale;
	}

	public Vector2 Xy() => new Vector2(X, Y);

	public Vector33 ToVector3() => this;

	public Vector2 ToXy() => Xy();

	public Vector2 ToXY() => Xy();

	public Vector2 ToVector2() => Xy();

	public Vector2 ToXz() => new Vector2(X, Z);

	public Vector2 ToYz() => new Vector2(Y, Z);

	public void SetXy(Vector2 v)
	{
		X = v.X;
		Y = v.Y;
	}

	public static Vector33 Normalize(Vector33 v) => v.Normalized();

	public static Vector33 Subtract(Vector33 a, Vector33 b) => a - b;

	public static float Dot(Vector33 a, Vector33 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

	/// <summary>The dot product summed in double precision.</summary>
	public static float DotPosAccurate(Vector33 a, Vector33 b) => (float)((double)a.X * b.X + (double)a.Y * b.Y + (double)a.Z * b.Z);

	public static Vector33 Cross(Vector33 a, Vector33 b) => new Vector33(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

	public static Vector33 Min(Vector33 a, Vector33 b) => new Vector33(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));

	public static Vector33 Max(Vector33 a, Vector33 b) => new Vector33(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z));

	public static Vector33 Midpoint(Vector33 a, Vector33 b) => (a + b) * 0.5f;

	/// <summary>The heading of the vector in the XY plane: radians from +X towards +Y.</summary>
	public float Angle() => (float)Math.Atan2(Y, X);

	/// <summary>Transforms a position by a row-vector matrix (translation in Row3).</summary>
	public static Vector33 Transform(Vector33 v, Matrix4 m)
	{
		return new Vector33(
			v.X * m.Row0.X + v.Y * m.Row1.X + v.Z * m.Row2.X + m.Row3.X,
			v.X * m.Row0.Y + v.Y * m.Row1.Y + v.Z * m.Row2.Y + m.Row3.Y,
			v.X * m.Row0.Z + v.Y * m.Row1.Z + v.Z * m.Row2.Z + m.Row3.Z);
	}

	/// <summary>Transforms a direction by the matrix, leaving out the translation.</summary>
	public static Vector33 TransformVector(Vector33 v, Matrix4 m)
	{
		return new Vector33(
			v.X * m.Row0.X + v.Y * m.Row1.X + v.Z * m.Row2.X,
			v.X * m.Row0.Y + v.Y * m.Row1.Y + v.Z * m.Row2.Y,
			v.X * m.Row0.Z + v.Y * m.Row1.Z + v.Z * m.Row2.Z);
	}

	/// <summary>Transforms a normal by the inverse of the matrix that moved its surface (the transpose of that inverse).</summary>
	public static Vector33 TransformNormalInverse(Vector33 n, Matrix4 inverse)
	{
		return new Vector33(
			n.X * inverse.Row0.X + n.Y * inverse.Row0.Y + n.Z * inverse.Row0.Z,
			n.X * inverse.Row1.X + n.Y * inverse.Row1.Y + n.Z * inverse.Row1.Z,
			n.X * inverse.Row2.X + n.Y * inverse.Row2.Y + n.Z * inverse.Row2.Z);
	}

	public static Vector33 operator +(Vector33 a, Vector33 b) => new Vector33(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

	public static Vector33 operator -(Vector33 a, Vector33 b) => new Vector33(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

	public static Vector33 operator -(Vector33 v) => new Vector33(-v.X, -v.Y, -v.Z);

	public static Vector33 operator *(Vector33 v, float s) => new Vector33(v.X * s, v.Y * s, v.Z * s);

	public static Vector33 operator *(float s, Vector33 v) => v * s;

	public static Vector33 operator *(Vector33 a, Vector33 b) => new Vector33(a.X * b.X, a.Y * b.Y, a.Z * b.Z);

	public static Vector33 operator /(Vector33 v, float s) => v * (1f / s);

	public static Vector33 operator /(Vector33 a, Vector33 b) => new Vector33(a.X / b.X, a.Y / b.Y, a.Z / b.Z);

	public static bool operator ==(Vector33 a, Vector33 b) => a.Equals(b);

	public static bool operator !=(Vector33 a, Vector33 b) => !a.Equals(b);

	public bool Equals(Vector33 other) => X == other.X && Y == other.Y && Z == other.Z;

	public override bool Equals(object obj) => obj is Vector33 v && Equals(v);

	public override int GetHashCode() => (X.GetHashCode() * 397 ^ Y.GetHashCode()) * 397 ^ Z.GetHashCode();

	public override string ToString() => $"({X}, {Y}, {Z})";
}
