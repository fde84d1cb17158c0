// Stand-in for TriangleNet's Mesh (namespace TriangleNet) as src/MeshBuilder.cs calls it. With
// segments, the closed rings they form are triangulated by ear clipping: a region that rings
// enclose is meshed unless a hole marker lies in it, and the outside is left out. Without
// segments, the free points get a Delaunay triangulation of their convex hull (Bowyer-Watson).
// No points are added, so Behavior's quality settings change nothing here.
using System;
using System.Collections.Generic;
using System.Linq;
using TriangleNet.Geometry;

namespace TriangleNet
{
	public class Behavior
	{
		public bool Quality { get; set; }
		public double MinAngle { get; set; }
	}

	// A counter-clockwise triangle: P0..P2 are input point indices, and Nk is the index in
	// Mesh.Triangles of the triangle across the edge opposite corner k, or -1 on the border.
	public class Triangle
	{
		private readonly List<Point> points;
		internal readonly int[] P;
		internal readonly int[] N = { -1, -1, -1 };

		internal Triangle(List<Point> points, int[] corners)
		{
			this.points = points;
			P = corners;
		}

		public int P0 => P[0];
		public int P1 => P[1];
		public int P2 => P[2];
		public int N0 => N[0];
		public int N1 => N[1];
		public int N2 => N[2];

		public Point GetVertex(int index) => points[P[index]];
	}

	public class Mesh
	{
		private List<Point> points;

		public Behavior Behavior { get; } = new Behavior();

		public List<Triangle> Triangles { get; } = new List<Triangle>();

		public void Triangulate(InputGeometry input)
		{
			points = input.points;
			List<int[]> corners = input.segments.Count == 0 ? Delaunay() : ClipRings(Rings(input.segments), input.holes);
			Triangles.Clear();
			var edges = new Dictionary<long, int>();
			foreach (int[] c in corners)
			{
				var triangle = new Triangle(points, c);
				for (int k = 0; k < 3; k++)
				{
					int a = c[(k + 1) % 3], b = c[(k + 2) % 3];
					long key = ((long)Math.Min(a, b) << 32) | (uint)Math.Max(a, b);
					if (edges.TryGetValue(key, out int other))
					{
						triangle.N[k] = other / 3;
						Triangles[other / 3].N[other % 3] = Triangles.Count;
					}
					else
					{
						edges[key] = Triangles.Count * 3 + k;
					}
				}
				Triangles.Add(triangle);
			}
		}

		private double Cross(int a, int b, Point c) => (points[b].X - points[a].X) * (c.Y - points[a].Y) - (points[b].Y - points[a].Y) * (c.X - points[a].X);

		private double Area(List<int> ring) => Enumerable.Range(0, ring.Count).Sum(i => points[ring[i]].X * points[ring[(i + 1) % ring.Count]].Y - points[ring[(i + 1) % ring.Count]].X * points[ring[i]].Y) / 2;

		private bool Inside(List<int> ring, Point p)
		{
			bool inside = false;
			for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
			{
				Point a = points[ring[i]], b = points[ring[j]];
				if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < (b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y) + a.X)
					inside = !inside;
			}
			return inside;
		}

		private static List<List<int>> Rings(List<int[]> segments)
		{
			var next = new Dictionary<int, int>();
			foreach (int[] s in segments)
				next[s[0]] = s[1];
			var seen = new HashSet<int>();
			var rings = new List<List<int>>();
			foreach (int[] s in segments)
			{
				var ring = new List<int>();
				for (int v = s[0]; seen.Add(v); )
				{
					ring.Add(v);
					if (!next.TryGetValue(v, out v))
						break;
				}
				if (ring.Count >= 3)
					rings.Add(ring);
			}
			return rings;
		}

		// Each ring that no hole marker claims is meshed less the rings directly inside it; those
		// inner rings are meshed in their turn unless a marker makes them holes.
		private List<int[]> ClipRings(List<List<int>> rings, List<Point> holes)
		{
			double[] size = rings.Select(r => Math.Abs(Area(r))).ToArray();
			int Innermost(Point p, int except)
			{
				int best = -1;
				for (int j = 0; j < rings.Count; j++)
					if (j != except && Inside(rings[j], p) && (best < 0 || size[j] < size[best]))
						best = j;
				return best;
			}
			int[] parent = Enumerable.Range(0, rings.Count).Select(i => Innermost(points[rings[i][0]], i)).ToArray();
			var isHole = new bool[rings.Count];
			foreach (Point hole in holes)
			{
				int ring = Innermost(hole, -1);
				if (ring >= 0)
					isHole[ring] = true;
			}
			var result = new List<int[]>();
			for (int i = 0; i < rings.Count; i++)
			{
				if (isHole[i])
					continue;
				List<int> outer = Oriented(rings[i], true);
				List<List<int>> inner = Enumerable.Range(0, rings.Count).Where(j => parent[j] == i).Select(j => Oriented(rings[j], false)).ToList();
				EarClip(Bridge(outer, inner), result);
			}
			return result;
		}

		private List<int> Oriented(List<int> ring, bool counterClockwise)
		{
			var copy = new List<int>(ring);
			if (Area(copy) > 0 != counterClockwise)
				copy.Reverse();
			return copy;
		}

		// Joins each hole to the outer ring by a pair of edges from its rightmost vertex to the
		// nearest outer vertex that it sees, giving one ring that ear clipping can take.
		private List<int> Bridge(List<int> outer, List<List<int>> holes)
		{
			List<int> ring = outer;
			foreach (List<int> hole in holes.OrderByDescending(h => h.Max(v => points[v].X)))
			{
				int m = Enumerable.Range(0, hole.Count).OrderByDescending(k => points[hole[k]].X).First();
				Point from = points[hole[m]];
				int at = Enumerable.Range(0, ring.Count)
					.OrderBy(k => Math.Pow(points[ring[k]].X - from.X, 2) + Math.Pow(points[ring[k]].Y - from.Y, 2))
					.Where(k => InCorner(ring, k, from) && Sees(ring, holes, hole[m], ring[k])).DefaultIfEmpty(-1).First();
				if (at < 0)
					continue;
				var joined = ring.Take(at + 1).ToList();
				joined.AddRange(Enumerable.Range(0, hole.Count + 1).Select(k => hole[(m + k) % hole.Count]));
				joined.Add(ring[at]);
				joined.AddRange(ring.Skip(at + 1));
				ring = joined;
			}
			return ring;
		}

		// Whether p lies within the interior angle of the counter-clockwise ring at position k.
		private bool InCorner(List<int> ring, int k, Point p)
		{
			int before = ring[(k + ring.Count - 1) % ring.Count], at = ring[k], after = ring[(k + 1) % ring.Count];
			bool left = Cross(before, at, p) >= 0, right = Cross(at, after, p) >= 0;
			return Cross(before, at, points[after]) >= 0 ? left && right : left || right;
		}

		private bool Sees(List<int> ring, List<List<int>> holes, int a, int b)
		{
			foreach (List<int> edges in holes.Prepend(ring))
				for (int i = 0; i < edges.Count; i++)
				{
					int c = edges[i], d = edges[(i + 1) % edges.Count];
					if (Cross(a, b, points[c]) * Cross(a, b, points[d]) < 0 && Cross(c, d, points[a]) * Cross(c, d, points[b]) < 0)
						return false;
				}
			return true;
		}

		private void EarClip(List<int> ring, List<int[]> result)
		{
			int count = ring.Count;
			var prev = Enumerable.Range(0, count).Select(i => (i + count - 1) % count).ToArray();
			var next = Enumerable.Range(0, count).Select(i => (i + 1) % count).ToArray();
			int cur = 0, misses = 0;
			while (count > 3)
			{
				if (!IsEar(ring, prev, next, cur) && ++misses <= count)
				{
					cur = next[cur];
					continue;
				}
				if (misses > count)
				{
					// No clean ear (a degenerate ring): take the most convex corner.
					for (int i = 0, v = next[cur]; i < count; i++, v = next[v])
						if (Corner(ring, prev, next, v) > Corner(ring, prev, next, cur))
							cur = v;
				}
				if (Corner(ring, prev, next, cur) > 0)
					result.Add(new[] { ring[prev[cur]], ring[cur], ring[next[cur]] });
				next[prev[cur]] = next[cur];
				prev[next[cur]] = prev[cur];
				cur = prev[cur];
				count--;
				misses = 0;
			}
			if (Corner(ring, prev, next, cur) > 0)
				result.Add(new[] { ring[prev[cur]], ring[cur], ring[next[cur]] });
		}

		private double Corner(List<int> ring, int[] prev, int[] next, int v) => Cross(ring[prev[v]], ring[v], points[ring[next[v]]]);

		private bool IsEar(List<int> ring, int[] prev, int[] next, int b)
		{
			int a = prev[b], c = next[b];
			if (Corner(ring, prev, next, b) <= 0)
				return false;
			Point pa = points[ring[a]], pb = points[ring[b]], pc = points[ring[c]];
			for (int v = next[c]; v != a; v = next[v])
			{
				Point p = points[ring[v]];
				if (Same(p, pa) || Same(p, pb) || Same(p, pc))
					continue;
				if (Cross(ring[a], ring[b], p) >= 0 && Cross(ring[b], ring[c], p) >= 0 && Cross(ring[c], ring[a], p) >= 0)
					return false;
			}
			return true;
		}

		private static bool Same(Point p, Point q) => p.X == q.X && p.Y == q.Y;

		private List<int[]> Delaunay()
		{
			var ids = Enumerable.Range(0, points.Count).GroupBy(i => (points[i].X, points[i].Y)).Select(g => g.First()).ToList();
			if (ids.Count < 3)
				return new List<int[]>();
			double minX = ids.Min(i => points[i].X), maxX = ids.Max(i => points[i].X);
			double minY = ids.Min(i => points[i].Y), maxY = ids.Max(i => points[i].Y);
			double d = Math.Max(Math.Max(maxX - minX, maxY - minY), 1) * 100, cx = (minX + maxX) / 2, cy = (minY + maxY) / 2;
			int first = points.Count;
			points = new List<Point>(points) { new Point(cx - d, cy - d), new Point(cx + d, cy - d), new Point(cx, cy + d) };
			var triangles = new List<int[]> { new[] { first, first + 1, first + 2 } };
			foreach (int id in ids)
			{
				var bad = new HashSet<int[]>(triangles.Where(t => InCircle(t, points[id])));
				var edges = new HashSet<(int, int)>(bad.SelectMany(t => new[] { (t[0], t[1]), (t[1], t[2]), (t[2], t[0]) }));
				triangles.RemoveAll(bad.Contains);
				triangles.AddRange(edges.Where(e => !edges.Contains((e.Item2, e.Item1))).Select(e => new[] { e.Item1, e.Item2, id }));
			}
			triangles.RemoveAll(t => t.Any(v => v >= first));
			return triangles;
		}

		private bool InCircle(int[] t, Point d)
		{
			double[] r = new double[9];
			for (int i = 0; i < 3; i++)
			{
				double x = points[t[i]].X - d.X, y = points[t[i]].Y - d.Y;
				r[i * 3] = x;
				r[i * 3 + 1] = y;
				r[i * 3 + 2] = x * x + y * y;
			}
			return r[0] * (r[4] * r[8] - r[5] * r[7]) - r[1] * (r[3] * r[8] - r[5] * r[6]) + r[2] * (r[3] * r[7] - r[4] * r[6]) > 0;
		}
	}
}
