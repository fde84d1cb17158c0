using System;

/// <summary>
/// Two-component double vector: slice contours, polygons and tool paths.
/// Several members stand under a second name that callers use (obfuscated names kept as aliases).
/// </summary>
[Serializable]
public struct Point2D : IEquatable<Point2D>
{
	public double X;

	public double Y;

	public static readonly Point2D Origin = default(Point2D);

	public double this[int index]
	{
		get => index == 0 ? X : index == 1 ? Y : throw new IndexOutOfRangeException();
		set
		{
			if (index == 0) X = value;
			else if (index == 1) Y = value;
			else throw new IndexOutOfRangeException();
		}
	}

	public Point2D(double value)
	{
		X = value;
		Y = value;
	}

	public Point2D(double x, double y)
	{
		X = x;
		Y = y;
	}

	public double Length() => Math.Sqrt(X * X + Y * Y);

	public double LengthSquared() => X * X + Y * Y;

	public Point2D Normalized()
	{
		Point2D v = this;
		v.Normalize();
		return v;
	}

	public void Normalize()
	{
		double scale = 1.0 / Length();
		X *= scale;
		Y *= scale;
	}

	public static double Dot(Point2D a, Point2D b) => a.X * b.X + a.Y * b.Y;

	public static Point2D operator +(Point2D a, Point2D b) => new Point2D(a.X + b.X, a.Y + b.Y);

	public static Point2D operator -(Point2D a, Point2D b) => new Point2D(a.X - b.X, a.Y - b.Y);

	public static Point2D operator -(Point2D v) => new Point2D(-v.X, -v.Y);

	public static Point2D operator *(Point2D v, double s) => new Point2D(v.X * s, v.Y * s);

	public static Point2D operator *(double s, Point2D v) => v * s;

	public static Point2D operator /(Point2D v, double s) => new Point2D(v.X / s, v.Y / s);

	public static bool operator ==(Point2D a, Point2D b) => a.Equals(b);

	public static bool operator !=(Point2D a, Point2D b) => !a.Equals(b);

	public bool Equals(Point2D other) => X == other.X && Y == other.Y;

	public override bool Equals(object obj) => obj is Point2D v && Equals(v);

	public override int GetHashCode() => X.GetHashCode() * 397 ^ Y.GetHashCode();

	public override string ToString() => $"({X}, {Y})";
}
