// BoundingBox3 is the other name callers give this type.
global using BoundingBox3 = BoundingBox2;
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

/// <summary>
/// A box in 3D: an axis-aligned extent from min to max, carried by a transform so that it can be
/// turned with its part (ApplyTransform) and turned back. GetMin and GetMax give the axis-aligned
/// box around it in world coordinates. It is drawn with a line colour and width.
/// The obfuscated names callers use stand beside the readable ones.
/// </summary>
public sealed partial class BoundingBox2
{
	private Vector33 min;

	private Vector33 max;

	private Matrix4 transform = Matrix4.Identity;

	private SKColor lineColor = SKColors.Black;

	/// <summary>Extra distance around the box that a ray test still counts as a hit.</summary>
	public float Margin;

	/// <summary>The width of the box's lines when drawn.</summary>
	public float LineWidth = 1f;

	public BoundingBox2(Vector33 min, Vector33 max)
	{
		this.min = min;
		this.max = max;
	}

	/// <summary>The box around the points.</summary>
	public BoundingBox2(List<Vector33> points)
		: this(points.Aggregate(Vector33.Min), points.Aggregate(Vector33.Max))
	{
	}

	/// <summary>The eight corners in world coordinates, the lower four first, counter-clockwise from min.</summary>
	public Vector33[] GetCorners()
	{
		Vector33[] corners = new Vector33[8];
		for (int i = 0; i < 8; i++)
		{
			int k = i & 3;
			Vector33 local = new Vector33(k == 1 || k == 2 ? max.X : min.X, k >= 2 ? max.Y : min.Y, i < 4 ? min.Z : max.Z);
			corners[i] = Vector33.Transform(local, transform);
		}
		return corners;
	}

	public Vector33 GetMin() => transform == Matrix4.Identity ? min : GetCorners().Aggregate(Vector33.Min);

	public Vector33 GetMax() => transform == Matrix4.Identity ? max : GetCorners().Aggregate(Vector33.Max);

	public Vector33 GetSize() => GetMax() - GetMin();

	public Vector33 getSize() => GetSize();

	public Vector33 GetCenter() => Vector33.Transform((min + max) * 0.5f, transform);

	public Vector33 Center => GetCenter();

	public Vector33 Size => GetSize();

	public Vector33 GetPosition() => GetCenter();

	/// <summary>The middle of the bottom face.</summary>
	public Vector33 GetLowerBound()
	{
		Vector33 center = GetCenter();
		return new Vector33(center.X, center.Y, GetMin().Z);
	}

	/// <summary>How far the box is turned about Z, in degrees.</summary>
	public float GetRotation() => (float)(Math.Atan2(transform.Row0.Y, transform.Row0.X) * 180.0 / Math.PI);

	public Vector33 GetCorner0() => GetCorners()[0];

	public Vector33 GetCorner1() => GetCorners()[1];

	public Vector33 GetCorner2() => GetCorners()[2];

	public Vector33 GetCorner3() => GetCorners()[3];

	/// <summary>The outline of the box on the XY plane, counter-clockwise from min.</summary>
	public List<Point2D> ToPolygon()
	{
		Vector33 lo = GetMin();
		Vector33 hi = GetMax();
		return new List<Point2D> { new Point2D(lo.X, lo.Y), new Point2D(hi.X, lo.Y), new Point2D(hi.X, hi.Y), new Point2D(lo.X, hi.Y) };
	}

	public BoundingBox2 Clone() => (BoundingBox2)MemberwiseClone();

	/// <summary>Grows this box to the axis-aligned box around both.</summary>
	public void Include(BoundingBox2 other)
	{
		Vector33 lo = Vector33.Min(GetMin(), other.GetMin());
		Vector33 hi = Vector33.Max(GetMax(), other.GetMax());
		min = lo;
		max = hi;
		transform = Matrix4.Identity;
	}

	public void Add(BoundingBox2 other) => Include(other);

	public void Contain(BoundingBox2 other) => Include(other);

	public void Union(BoundingBox2 other) => Include(other);

	/// <summary>True when the two boxes overlap or touch.</summary>
	public bool Intersects(BoundingBox2 other)
	{
		Vector33 a0 = GetMin(), a1 = GetMax(), b0 = other.GetMin(), b1 = other.GetMax();
		return a0.X <= b1.X && b0.X <= a1.X && a0.Y <= b1.Y && b0.Y <= a1.Y && a0.Z <= b1.Z && b0.Z <= a1.Z;
	}

	/// <summary>True when the point lies inside the box or on its faces.</summary>
	public bool Contains(Vector33 point)
	{
		Vector33 lo = GetMin(), hi = GetMax();
		return point.X >= lo.X && point.X <= hi.X && point.Y >= lo.Y && point.Y <= hi.Y && point.Z >= lo.Z && point.Z <= hi.Z;
	}

	public void ApplyTransform(Matrix4 matrix) => transform *= matrix;

	public void Translate(Vector33 offset) => ApplyTransform(Matrix4.CreateTranslation(offset));

	/// <summary>Grows the box by x, y and z on each side.</summary>
	public void Expand(float x, float y, float z)
	{
		min -= new Vector33(x, y, z);
		max += new Vector33(x, y, z);
	}

	public void Expand(float margin) => Expand(margin, margin, margin);

	public void SetLineColor(SKColor color) => lineColor = color;

	public SKColor GetLineColor() => lineColor;

	/// <summary>
	/// The distance along the ray to where it enters the box grown by Margin (the slab test), or to
	/// where it leaves it when the ray starts inside; -1 when it misses.
	/// </summary>
	public float IntersectRay(Frame ray)
	{
		Vector33 lo = GetMin() - new Vector33(Margin), hi = GetMax() + new Vector33(Margin);
		Vector33 start = ray.GetStart(), direction = ray.GetSize();
		float near = float.NegativeInfinity, far = float.PositiveInfinity;
		for (int axis = 0; axis < 3; axis++)
		{
			if (direction[axis] == 0f)
			{
				if (start[axis] < lo[axis] || start[axis] > hi[axis])
				{
					return -1f;
				}
				continue;
			}
			float t0 = (lo[axis] - start[axis]) / direction[axis];
			float t1 = (hi[axis] - start[axis]) / direction[axis];
			near = Math.Max(near, Math.Min(t0, t1));
			far = Math.Min(far, Math.Max(t0, t1));
		}
		if (near > far || far < 0f)
		{
			return -1f;
		}
		return near >= 0f ? near : far;
	}
}
