using System;

/// <summary>
/// Three-component double vector: exact positions for slicing, contours and rotations.
/// Several members stand under a second name that callers use (obfuscated names kept as aliases).
/// </summary>
[Serializable]
public struct Vector34 : IEquatable<Vector34>
{
	public double X;

	public double Y;

	public double Z;

	public static readonly Vector34 Zero = default(Vector34);

	public static readonly Vector34 UnitX = new Vector34(1.0, 0.0, 0.0);

	public static readonly Vector34 UnitY = new Vector34(0.0, 1.0, 0.0);

	public static readonly Vector34 UnitZ = new Vector34(0.0, 0.0, 1.0);

	public static Vector34 Origin => Zero;

	public double x { get => X; set => X = value; }

	public double y { get => Y; set => Y = value; }

	public double z { get => Z; set => Z = value; }

	public double this[int index]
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

	public Vector34(double value)
	{
		X = value;
		Y = value;
		Z = value;
	}

	public Vector34(double x, double y, double z)
	{
		X = x;
		Y = y;
		Z = z;
	}

	public Vector34(Point2D v)
	{
		X = v.X;
		Y = v.Y;
		Z = 0.0;
	}

	public double Length() => Math.Sqrt(X * X + Y * Y + Z * Z);

	public double LengthSquared() => X * X + Y * Y + Z * Z;

	public Vector34 Normalized()
	{
		Vector34 v = this;
		v.Normalize();
		return v;
	}

	public void Normalize()
	{
		double scale = 1.0 / Length();
		X *= scale;
		Y *= scale;
		Z *= scale;
	}

	public Point2D ToPoint2D() => new Point2D(X, Y);

	public static double Dot(Vector34 a, Vector34 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

	public static Vector34 Cross(Vector34 a, Vector34 b) => new Vector34(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

	public static Vector34 Min(Vector34 a, Vector34 b) => new Vector34(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));

	public static Vector34 Max(Vector34 a, Vector34 b) => new Vector34(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z));

	public static Vector34 operator +(Vector34 a, Vector34 b) => new Vector34(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

	public static Vector34 operator -(Vector34 a, Vector34 b) => new Vector34(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

	public static Vector34 operator -(Vector34 v) => new Vector34(-v.X, -v.Y, -v.Z);

	public static Vector34 operator *(Vector34 v, double s) => new Vector34(v.X * s, v.Y * s, v.Z * s);

	public static Vector34 operator *(double s, Vector34 v) => v * s;

	public static Vector34 operator /(Vector34 v, double s) => new Vector34(v.X / s, v.Y / s, v.Z / s);

	public static bool operator ==(Vector34 a, Vector34 b) => a.Equals(b);

	public static bool operator !=(Vector34 a, Vector34 b) => !a.Equals(b);

	public bool Equals(Vector34 other) => X == other.X && Y == other.Y && Z == other.Z;

	public override bool Equals(object obj) => obj is Vector34 v && Equals(v);

	public override int GetHashCode() => (X.GetHashCode() * 397 ^ Y.GetHashCode()) * 397 ^ Z.GetHashCode();

	public override string ToString() => $"({X}, {Y}, {Z})";
}
