using System;
using System.Collections.Generic;

/// <summary>
/// Triangles of the solid supports that are drawn from a footprint: a bar between two points on
/// the platform (BaseConnector) and an upright prism over an outline (SupportArea).
/// </summary>
internal static class SupportGeometry
{
	/// <summary>
	/// A bar of the given width and height standing on z = 0 from a to b (only X and Y are used).
	/// </summary>
	public static List<Triangle2> Bar(Vector33 a, Vector33 b, float width, float height)
	{
		float dx = b.X - a.X;
		float dy = b.Y - a.Y;
		float length = (float)Math.Sqrt(dx * dx + dy * dy);
		if (length == 0f)
			return new List<Triangle2>();
		float nx = -dy / length * width / 2f;
		float ny = dx / length * width / 2f;
		var outline = new List<Vector2>
		{
			new Vector2(a.X - nx, a.Y - ny),
			new Vector2(b.X - nx, b.Y - ny),
			new Vector2(b.X + nx, b.Y + ny),
			new Vector2(a.X + nx, a.Y + ny),
		};
		return Prism(outline, 0f, height);
	}

	/// <summary>
	/// A prism from bottom to top over a convex outline (fan-triangulated caps, two triangles a side).
	/// </summary>
	public static List<Triangle2> Prism(List<Vector2> outline, float bottom, float top)
	{
		var result = new List<Triangle2>();
		for (int i = 1; i + 1 < outline.Count; i++)
		{
			result.Add(new Triangle2(outline[0], outline[i + 1], outline[i], bottom));
			result.Add(new Triangle2(outline[0], outline[i], outline[i + 1], top));
		}
		for (int i = 0; i < outline.Count; i++)
		{
			Vector2 p = outline[i];
			Vector2 q = outline[(i + 1) % outline.Count];
			result.Add(new Triangle2(new Vector33(p.X, p.Y, bottom), new Vector33(q.X, q.Y, bottom), new Vector33(q.X, q.Y, top)));
			result.Add(new Triangle2(new Vector33(p.X, p.Y, bottom), new Vector33(q.X, q.Y, top), new Vector33(p.X, p.Y, top)));
		}
		return result;
	}
}
