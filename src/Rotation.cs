using System;

/// <summary>
/// A rotation stored as a unit quaternion of floats (X, Y, Z the vector part, W the scalar part).
/// It turns the same way as Matrix4.CreateFromAxisAngle: counter-clockwise looking down the axis.
/// </summary>
[Serializable]
public struct Rotation
{
	public float X;

	public float Y;

	public float Z;

	public float W;

	public static readonly Rotation Identity = new Rotation(0f, 0f, 0f, 1f);

	public Rotation(float x, float y, float z, float w)
	{
		X = x;
		Y = y;
		Z = z;
		W = w;
	}

	public static Rotation FromAxisAngle(Vector33 axis, float angle)
	{
		if (axis.LengthSquared() == 0f)
		{
			return Identity;
		}
		Vector33 v = axis.Normalized() * (float)Math.Sin(angle * 0.5f);
		return new Rotation(v.X, v.Y, v.Z, (float)Math.Cos(angle * 0.5f));
	}

	public static Rotation CreateFromAxisAngle(Vector33 axis, float angle) => FromAxisAngle(axis, angle);

	public void ToAxisAngle(out Vector33 axis, out float angle)
	{
		float w = Math.Max(-1f, Math.Min(1f, W));
		angle = 2f * (float)Math.Acos(w);
		float s = (float)Math.Sqrt(1f - w * w);
		axis = s > 0.0001f ? new Vector33(X / s, Y / s, Z / s) : Vector33.UnitX;
	}

	/// <summary>Turns a vector by this rotation.</summary>
	public Vector33 Rotate(Vector33 v)
	{
		Vector33 q = new Vector33(X, Y, Z);
		Vector33 t = 2f * Vector33.Cross(q, v);
		return v + W * t + Vector33.Cross(q, t);
	}
}
