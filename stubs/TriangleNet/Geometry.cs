// Stand-in for TriangleNet's input types (namespace TriangleNet.Geometry) as src/MeshBuilder.cs
// calls them: points, closed rings given as segments between point indices, and hole markers.
using System.Collections.Generic;

namespace TriangleNet.Geometry
{
	public class Point
	{
		public double X { get; }
		public double Y { get; }

		public Point(double x, double y)
		{
			X = x;
			Y = y;
		}
	}

	public class InputGeometry
	{
		internal readonly List<Point> points = new List<Point>();
		internal readonly List<int[]> segments = new List<int[]>();
		internal readonly List<Point> holes = new List<Point>();

		public IEnumerable<Point> Points => points;

		public void AddPoint(double x, double y) => points.Add(new Point(x, y));

		public void AddSegment(int start, int end) => segments.Add(new[] { start, end });

		// The region around (x, y) that segments enclose is left out of the mesh.
		public void AddHole(double x, double y) => holes.Add(new Point(x, y));
	}
}
