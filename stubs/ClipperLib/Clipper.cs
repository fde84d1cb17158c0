// Stand-in for the Clipper 6 API (namespace ClipperLib) as the program calls it: integer points,
// boolean operations on closed paths and offsetting. The work is handed on to the Clipper2 package.
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

namespace ClipperLib
{
	public struct IntPoint
	{
		public long X;
		public long Y;

		// Coordinates are truncated toward zero, as the callers' comments expect (1234.5 gives 1234).
		public IntPoint(double x, double y)
		{
			X = (long)x;
			Y = (long)y;
		}

		internal static Path64 ToPath(List<IntPoint> path) => new Path64(path.Select(p => new Point64(p.X, p.Y)));

		internal static void FromPaths(Paths64 paths, List<List<IntPoint>> solution)
		{
			solution.Clear();
			foreach (Path64 path in paths)
				solution.Add(path.Select(p => new IntPoint { X = p.X, Y = p.Y }).ToList());
		}
	}

	public enum PolyType { ptSubject, ptClip }

	public enum ClipType { ctIntersection, ctUnion, ctDifference }

	public enum PolyFillType { pftNonZero }

	public enum JoinType { jtRound }

	public enum EndType { etClosedPolygon }

	public class Clipper
	{
		private readonly Clipper64 clipper = new Clipper64();

		// initOptions: 1 reverses the solution's orientation, 4 keeps collinear points.
		public Clipper(int initOptions = 0)
		{
			clipper.ReverseSolution = (initOptions & 1) != 0;
			clipper.PreserveCollinear = (initOptions & 4) != 0;
		}

		// Signed area: counter-clockwise paths (Y up) are positive, clockwise ones negative.
		public static double Area(List<IntPoint> path) => Clipper2Lib.Clipper.Area(IntPoint.ToPath(path));

		public bool AddPath(List<IntPoint> path, PolyType polyType, bool closed)
		{
			Path64 converted = IntPoint.ToPath(path);
			if (!closed)
				clipper.AddOpenSubject(converted);
			else if (polyType == PolyType.ptClip)
				clipper.AddClip(converted);
			else
				clipper.AddSubject(converted);
			return path.Count > (closed ? 2 : 1);
		}

		public bool AddPaths(List<List<IntPoint>> paths, PolyType polyType, bool closed)
		{
			bool added = false;
			foreach (List<IntPoint> path in paths)
				added |= AddPath(path, polyType, closed);
			return added;
		}

		// Clipper2 has one fill rule for both operands; the subject's is used.
		public bool Execute(ClipType clipType, List<List<IntPoint>> solution, PolyFillType subjFillType, PolyFillType clipFillType)
		{
			Paths64 closed = new Paths64();
			Clipper2Lib.ClipType type = clipType == ClipType.ctIntersection ? Clipper2Lib.ClipType.Intersection
				: clipType == ClipType.ctUnion ? Clipper2Lib.ClipType.Union : Clipper2Lib.ClipType.Difference;
			bool ok = clipper.Execute(type, FillRule.NonZero, closed);
			IntPoint.FromPaths(closed, solution);
			return ok;
		}
	}

	public class ClipperOffset
	{
		private readonly Clipper2Lib.ClipperOffset offset;

		public ClipperOffset(double miterLimit, double arcTolerance)
		{
			offset = new Clipper2Lib.ClipperOffset(miterLimit, arcTolerance, false, false);
		}

		public void AddPath(List<IntPoint> path, JoinType joinType, EndType endType)
		{
			offset.AddPath(IntPoint.ToPath(path), Clipper2Lib.JoinType.Round, Clipper2Lib.EndType.Polygon);
		}

		public void AddPaths(List<List<IntPoint>> paths, JoinType joinType, EndType endType)
		{
			foreach (List<IntPoint> path in paths)
				AddPath(path, joinType, endType);
		}

		// A negative delta shrinks closed paths; the solution list is cleared first.
		public void Execute(ref List<List<IntPoint>> solution, double delta)
		{
			Paths64 result = new Paths64();
			offset.Execute(delta, result);
			IntPoint.FromPaths(result, solution);
		}
	}
}
