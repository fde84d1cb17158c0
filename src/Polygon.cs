/*
 * Stores a polygon as an ordered point list plus an edge list derived from it, along with styling
 * values and geometry helpers. RebuildEdges links each point to its predecessor, wrapping from the
 * last point to the first. Rotate, ReversePoints, BuildRectangle, BuildTriangle and the list
 * constructor call it after replacing the points, but SetPoints does not. Translate shifts both
 * lists in place. FindBridge searches for a placement of another outline that sits against this
 * one without overlapping it. The colour-only constructor leaves points and edges null.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class Polygon
{
	public bool IsClosed;

	private Guid shapeId;

	private double width;

	private double height;

	private float thickness;

	private float opacity;

	private Point2D origin;

	private float tolerance;

	private double offset;

	private List<Point2D> points;

	private List<Edge> edges;

	private SKColor color;

	private string label;

	public Polygon(SKColor color)
	{
		SetColor(color);
	}

	/// <summary>
	/// Edges are built before the orientation check because IsCounterClockwise reads edges, not
	/// points. ReversePoints rebuilds them again after flipping the order.
	/// </summary>
	public Polygon(List<Point2D> points, bool ensureClockwise)
	{
		SetPoints(points);
		RebuildEdges();
		if (ensureClockwise)
		{
			bool counterClockwise = IsCounterClockwise();
			if (counterClockwise)
			{
				ReversePoints();
			}
		}
	}

	public Guid GetShapeId()
	{
		Polygon polygon = this;
		Guid result = polygon.shapeId;
		return result;
	}

	public void SetShapeId(Guid value)
	{
		shapeId = value;
	}

	public double GetWidth()
	{
		Polygon polygon = this;
		double result = polygon.width;
		return result;
	}

	public void SetWidth(double value)
	{
		width = value;
	}

	public double GetHeight()
	{
		Polygon polygon = this;
		double result = polygon.height;
		return result;
	}

	public void SetHeight(double value)
	{
		height = value;
	}

	public float GetThickness()
	{
		Polygon polygon = this;
		float result = polygon.thickness;
		return result;
	}

	public void SetThickness(float value)
	{
		thickness = value;
	}

	public float GetOpacity()
	{
		Polygon polygon = this;
		float result = polygon.opacity;
		return result;
	}

	public void SetOpacity(float value)
	{
		opacity = value;
	}

	public Point2D GetOrigin()
	{
		Polygon polygon = this;
		Point2D result = polygon.origin;
		return result;
	}

	public void SetOrigin(Point2D value)
	{
		origin = value;
	}

	public float GetTolerance()
	{
		Polygon polygon = this;
		float result = polygon.tolerance;
		return result;
	}

	public void SetTolerance(float value)
	{
		tolerance = value;
	}

	public double GetOffset()
	{
		Polygon polygon = this;
		double result = polygon.offset;
		return result;
	}

	public void SetOffset(double value)
	{
		offset = value;
	}

	public List<Point2D> GetPoints()
	{
		Polygon polygon = this;
		List<Point2D> result = polygon.points;
		return result;
	}

	public void SetPoints(List<Point2D> value)
	{
		points = value;
	}

	public List<Edge> GetEdges()
	{
		Polygon polygon = this;
		List<Edge> result = polygon.edges;
		return result;
	}

	public void SetEdges(List<Edge> value)
	{
		edges = value;
	}

	public SKColor GetColor()
	{
		Polygon polygon = this;
		SKColor result = polygon.color;
		return result;
	}

	public void SetColor(SKColor value)
	{
		color = value;
	}

	public string GetLabel()
	{
		Polygon polygon = this;
		string result = polygon.label;
		return result;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	/// <summary>
	/// OrderBy is a stable sort, so when points tie, the earliest one in the list wins. An empty
	/// list makes First throw. The three sibling finders below behave the same way.
	/// </summary>
	public Point2D FindLowestPoint()
	{
		List<Point2D> list = GetPoints();
		Func<Point2D, double> selector = (Point2D p) => p.Y;
		Point2D result = list.OrderBy(selector).First();
		return result;
	}

	public Point2D FindLeftmostPoint()
	{
		List<Point2D> list = GetPoints();
		Func<Point2D, double> selector = (Point2D p) => p.X;
		Point2D result = list.OrderBy(selector).First();
		return result;
	}

	public Point2D FindTopPoint()
	{
		List<Point2D> list = GetPoints();
		Func<Point2D, double> selector = (Point2D p) => p.Y;
		Point2D result = list.OrderByDescending(selector).First();
		return result;
	}

	public Point2D FindRightmostPoint()
	{
		List<Point2D> list = GetPoints();
		Func<Point2D, double> selector = (Point2D p) => p.X;
		Point2D result = list.OrderByDescending(selector).First();
		return result;
	}

	public double ComputeAverageY()
	{
		List<Point2D> list = GetPoints();
		Func<Point2D, double> selector = (Point2D p) => p.Y;
		double result = list.Average(selector);
		return result;
	}

	public double ComputeAverageX()
	{
		List<Point2D> list = GetPoints();
		Func<Point2D, double> selector = (Point2D p) => p.X;
		double result = list.Average(selector);
		return result;
	}

	/// <summary>
	/// Takes the horizontal extent, so x values from -2 to 5 give a width of 7. Height is not
	/// updated here.
	/// </summary>
	public void UpdateWidth()
	{
		SetWidth(FindRightmostPoint().X - FindLeftmostPoint().X);
	}

	/// <summary>
	/// Shoelace sum of the edge cross products, which equals twice the signed area. For the square
	/// (0,0),(1,0),(1,1),(0,1), the terms are 0, 0, 1 and 1, so the sum is 2 and the result is
	/// true. A zero-area outline returns false.
	/// </summary>
	public bool IsCounterClockwise()
	{
		double sum = 0.0;
		int i = 0;
		while (i < GetEdges().Count)
		{
			sum += GetEdges()[i].Start.X * GetEdges()[i].End.Y - GetEdges()[i].End.X * GetEdges()[i].Start.Y;
			i++;
		}
		bool result = sum > 0.0;
		return result;
	}

	/// <summary>
	/// Tries each own point i against each other point j, shifting the other outline so other[j]
	/// lands on point i. The first pairing that passes every check is returned, scanning i first
	/// and then j. Null means no pairing passed.
	/// </summary>
	public PackedBuffer FindBridge(List<Point2D> other, int index)
	{
		int i = 0;
		for (; i < GetPoints().Count; i++)
		{
			Point2D point = GetPoints()[i];
			for (int j = 0; j < other.Count; j++)
			{
				Point2D otherPoint = other[j];
				Point2D shift = point - otherPoint;
				List<Point2D> moved = Geometry2.ShiftPoints(other, shift);
				List<Edge> movedEdges = new List<Edge>();
				int previous = moved.Count - 1;
				int k = 0;
				while (k < moved.Count)
				{
					// Same wrap-around construction as RebuildEdges, using this polygon's colour.
					movedEdges.Add(new Edge(moved[previous], moved[k], GetColor(), movedEdges.Count));
					int current = k;
					k = current + 1;
					previous = current;
				}
				bool fits = true;
				foreach (Point2D item in moved)
				{
					// Rejects the placement if any moved point is classified 'o' against this
					// polygon's edges.
					char side = Geometry2.ClassifyPointAgainstEdges(GetEdges(), item);
					if (side == 'o')
					{
						fits = false;
						break;
					}
				}
				bool valid = fits;
				foreach (Point2D own in GetPoints())
				{
					// Also rejects it if any of this polygon's points is classified 'i' against
					// the moved outline.
					char side2 = Geometry2.ClassifyPointAgainstEdges(movedEdges, own);
					if (side2 == 'i')
					{
						valid = false;
						break;
					}
				}
				foreach (Edge edge in GetEdges())
				{
					foreach (Edge movedEdge in movedEdges)
					{
						ExposureSchedule hit = Geometry2.IntersectEdges(edge, movedEdge, 0);
						// An edge intersection counts only when both Width and Height lie strictly
						// between 0.1 and 0.9. Contacts near edge ends therefore do not rule out a
						// placement.
						bool crosses = hit.Enabled && hit.Width < 0.9 && hit.Width > 0.1 && hit.Height > 0.1 && hit.Height < 0.9;
						if (crosses)
						{
							valid = false;
							break;
						}
					}
				}
				if (valid)
				{
					// Third repeats the applied shift. Count carries i and Offset carries j.
					return new PackedBuffer
					{
						First = point,
						Second = otherPoint,
						Third = point - otherPoint,
						Count = i,
						Offset = j
					};
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Moves the bounding-box centre to the origin. With x in [2,6] and y in [1,3], the shift is
	/// (-4,-2). This can differ from GetCenter, which averages the vertices.
	/// </summary>
	public void Recenter()
	{
		double maxX = GetPoints().Max((Point2D p) => p.X);
		double maxY = GetPoints().Max((Point2D p) => p.Y);
		double minX = GetPoints().Min((Point2D p) => p.X);
		double minY = GetPoints().Min((Point2D p) => p.Y);
		double centerX = (maxX + minX) / 2.0;
		double centerY = (maxY + minY) / 2.0;
		Translate(new Point2D(0.0 - centerX, 0.0 - centerY));
	}

	public Point2D GetCenter()
	{
		double centerX = ComputeAverageX();
		double centerY = ComputeAverageY();
		return new Point2D(centerX, centerY);
	}

	public void Translate(Point2D shift)
	{
		for (int i = 0; i < GetPoints().Count; i++)
		{
			// Point2D is assigned back through the indexer, so each element is replaced rather
			// than changed through a copy.
			GetPoints()[i] += shift;
		}
		for (int j = 0; j < GetEdges().Count; j++)
		{
			GetEdges()[j] = GetEdges()[j].Translate(shift);
		}
	}

	/// <summary>
	/// Recentring first makes the rotation turn about the bounding-box centre. The polygon then
	/// stays centred at the origin; it is not moved back.
	/// </summary>
	public void Rotate(double degrees)
	{
		Recenter();
		double radians = degrees * MathHelper.DegreesToRadians;
		double cos = Math.Cos(radians);
		double sin = Math.Sin(radians);
		List<Point2D> rotated = new List<Point2D>();
		foreach (Point2D item in GetPoints())
		{
			Point2D point = Point2D.Origin;
			// Standard rotation matrix. At 90 degrees, (1,0) maps to about (0,1), so positive
			// angles turn counter-clockwise when y points up.
			point.X = item.X * cos - item.Y * sin;
			point.Y = item.X * sin + item.Y * cos;
			rotated.Add(point);
		}
		SetPoints(rotated);
		RebuildEdges();
	}

	/// <summary>
	/// previous starts at the last index, so edge 0 runs from the last point to the first. Each
	/// edge's index equals its position. No points give no edges, and a single point gives one
	/// zero-length edge.
	/// </summary>
	public void RebuildEdges()
	{
		SetEdges(new List<Edge>());
		int previous = GetPoints().Count - 1;
		int i = 0;
		while (i < GetPoints().Count)
		{
			GetEdges().Add(new Edge(GetPoints()[previous], GetPoints()[i], GetColor(), GetEdges().Count));
			int current = i;
			i = current + 1;
			previous = current;
		}
	}

	public void ReversePoints()
	{
		// Enumerable.Reverse yields a new reversed list instead of reordering the existing one.
		// Reversing flips the winding.
		SetPoints(Enumerable.Reverse(GetPoints()).ToList());
		RebuildEdges();
	}

	public void BuildRectangle(int width, int height)
	{
		SetPoints(new List<Point2D>());
		GetPoints().Add(new Point2D(0.0, 0.0));
		GetPoints().Add(new Point2D(width, 0.0));
		GetPoints().Add(new Point2D(width, height));
		GetPoints().Add(new Point2D(0.0, height));
		RebuildEdges();
	}

	/// <summary>
	/// Produces four points, including a collinear midpoint on the base. The integer division
	/// truncates, so a width of 5 puts the midpoint at x = 2.
	/// </summary>
	public void BuildTriangle(int width, int height)
	{
		SetPoints(new List<Point2D>());
		GetPoints().Add(new Point2D(0.0, 0.0));
		GetPoints().Add(new Point2D(width / 2, 0.0));
		GetPoints().Add(new Point2D(width, 0.0));
		GetPoints().Add(new Point2D(width / 2, height));
		RebuildEdges();
	}

	public void DrawDebug()
	{
		// Drawing happens only with a debugger attached. Edges are drawn at z 0.05, and the
		// vertex-average centre is drawn at z 1 with the label.
		if (System.Diagnostics.Debugger.IsAttached)
		{
			foreach (Edge item in GetEdges())
			{
				LineSegment2 element = new LineSegment2(new Vector33((float)item.Start.X, (float)item.Start.Y, 0.05f), new Vector33((float)item.End.X, (float)item.End.Y, 0.05f), GetColor(), null, 2f, true, false);
				DrawHub.AddLine(element);
			}
			Point2D center = GetCenter();
			DrawHub.AddPoint(new Vector33((float)center.X, (float)center.Y, 1f), true, SKColors.Black, 8f, GetLabel());
		}
	}
}
