/// <summary>
/// Static 2D geometry helpers for triangles, segments, rays and polygons, working on float Vector2
/// points, double Point2D points and integer ClipperLib paths. For Clipper offsetting and boolean
/// operations, coordinates are multiplied by a scale into IntPoint paths and divided by the same
/// scale on the way back, so both directions must be given the same scale. Orientation comes from
/// the sign of a cross product or shoelace sum, and the left/right tests, IsCounterClockwise and
/// FixPolygonOrientations share that sign. Point-in-polygon answers come from parity counts of two
/// horizontal rays from the tested point; the char-returning classifiers and IsNestedIn all end in
/// ClassifyPointAgainstEdges. The methods keep no state, but TryAdjustTriangle,
/// FixPolygonOrientations and ChainSegments change the lists or arrays passed to them.
/// </summary>
internal sealed class Geometry2 {
		/// <summary>
		/// Checks that point is on the same side of all three directed sides p1→p2, p2→p3 and
		/// p3→p1, so either corner order works. IsLeftOf is strict, so a point on a side gets false
		/// for that side: boundary points count as inside when interior points are not left of the
		/// sides, and as outside when they are.
		/// </summary>
		public static bool IsInsideTriangle(Vector2 point,Vector2 p1,Vector2 p2,Vector2 p3) {
				bool leftOfFirst = Geometry2.IsLeftOf(p1, p2, point);
				bool leftOfSecond = Geometry2.IsLeftOf(p2, p3, point);
				bool leftOfThird = Geometry2.IsLeftOf(p3, p1, point);
				return leftOfFirst == leftOfSecond && leftOfSecond == leftOfThird;
		}

		/// <summary>
		/// Measures perpendicular distance to the infinite line through lineStart and lineEnd, not
		/// to the segment: the absolute MathHelper.Cross value is used as twice the triangle area
		/// and divided by the base length. Coincident ends give a zero length, and the float
		/// division then yields infinity or NaN instead of throwing.
		/// </summary>
		public static float DistanceToLine(Vector2 lineStart,Vector2 lineEnd,Vector2 point) {
				float doubleArea = System.Math.Abs(MathHelper.Cross(lineEnd - lineStart, point - lineStart));
				Vector2 line = lineEnd - lineStart;
				return doubleArea / line.Length();
		}

		/// <summary>
		/// Insets the triangle in corners by distance. Each corner moves along its inner angle
		/// bisector until it is distance from both sides meeting there, and then at most one side
		/// is pushed in by a further distance; the first set flag wins, checked in the order first,
		/// second, third. corners must hold at least three points, is overwritten only when true is
		/// returned, and is left untouched on every false path.
		/// </summary>
		public static bool TryAdjustTriangle(float distance,Vector2[] corners,bool adjustFirst,bool adjustSecond,bool adjustThird) {
				// A negative inset is rejected before any geometry is computed.
				if (distance < 0f) {
					return false;
				}
				Vector2 newA,newB,newC;
				Vector2 a = corners[0];
				Vector2 b = corners[1];
				Vector2 c = corners[2];
				Vector2 dirAB,dirBC,dirCA;
				// Unit directions of the sides A→B, B→C and C→A; -dirCA therefore points from A
				// toward C, and likewise for the other corners.
				Vector2 tmp = b - a;
				dirAB = tmp.Normalized();
				tmp = c - b;
				dirBC = tmp.Normalized();
				tmp = a - c;
				dirCA = tmp.Normalized();
				// dirAB - dirCA is the sum of the two unit vectors leaving A, which lies along the
				// inner bisector of the angle at A; the 0.5 factor vanishes after normalization.
				tmp = (dirAB - dirCA) * 0.5f;
				float halfA,halfB,halfC;
				Vector2 bisectorA = tmp.Normalized();
				tmp = (dirBC - dirAB) * 0.5f;
				Vector2 bisectorB = tmp.Normalized();
				tmp = (dirCA - dirBC) * 0.5f;
				Vector2 bisectorC = tmp.Normalized();
				// halfA is half the interior angle at A, measured between A→B and A→C; halfB and
				// halfC use the two sides leaving B and C the same way.
				halfA = 0.5f * MathHelper.AngleBetweenRadians(dirAB, -dirCA);
				halfB = 0.5f * MathHelper.AngleBetweenRadians(dirBC, -dirAB);
				halfC = 0.5f * MathHelper.AngleBetweenRadians(dirCA, -dirBC);
				// Stepping distance / sin(half angle) along the bisector puts a corner exactly
				// distance from both adjacent sides. Example: A=(0,0), B=(10,0), C=(0,10),
				// distance 1: halfA is 45°, the step is 1/0.7071 ≈ 1.414 along (0.7071, 0.7071),
				// so newA = (1, 1).
				newA = distance / (float)System.Math.Sin((double)halfA) * bisectorA + a;
				newB = distance / (float)System.Math.Sin((double)halfB) * bisectorB + b;
				newC = distance / (float)System.Math.Sin((double)halfC) * bisectorC + c;
				// The inset is kept only if every new corner stays inside the original triangle
				// and lies more than distance from the side opposite its own corner; a distance
				// too large for the triangle fails these checks and returns false.
				bool aInside = Geometry2.IsInsideTriangle(newA, a, b, c);
				bool bInside = Geometry2.IsInsideTriangle(newB, a, b, c);
				bool cInside = Geometry2.IsInsideTriangle(newC, a, b, c);
				bool aFarEnough = Geometry2.DistanceToLine(b, c, newA) > distance;
				bool bFarEnough = Geometry2.DistanceToLine(a, c, newB) > distance;
				bool cFarEnough = Geometry2.DistanceToLine(b, a, newC) > distance;
				if (aInside & bInside & cInside & aFarEnough & bFarEnough & cFarEnough) {
					if (adjustFirst) {
						// Before side A–B is pushed in again, newC must lie more than distance
						// from the inset side newA–newB, so the extra inset cannot pass over it;
						// otherwise the method returns false with corners unchanged.
						if (Geometry2.DistanceToLine(newB, newA, newC) > distance) {
							// Sliding newA along A→C by distance / sin(angle A) moves it distance
							// perpendicular to side A–B, and sliding newB along B→C by distance /
							// sin(angle B) does the same, so side newA–newB moves parallel and
							// ends 2 × distance from A–B. In the example above, sin 90° = 1, so
							// newA goes from (1,1) to (1,2).
							newA += distance / (float)System.Math.Sin((double)(halfA * 2f)) * -dirCA;
							newB += distance / (float)System.Math.Sin((double)(halfB * 2f)) * dirBC;
						}
						else {
							return false;
						}
					}
					else {
						// Only read when adjustFirst is false: insets side B–C again by moving
						// newB along B→A and newC along C→A, after checking that newA has room.
						if (adjustSecond) {
							if (Geometry2.DistanceToLine(newB, newC, newA) > distance) {
								newB += distance / (float)System.Math.Sin((double)(halfB * 2f)) * -dirAB;
								newC += distance / (float)System.Math.Sin((double)(halfC * 2f)) * dirCA;
							}
							else {
								return false;
							}
						}
						else {
							// Only read when the first two flags are false: insets side C–A again
							// by moving newC along C→B and newA along A→B, after checking that
							// newB has room.
							if (adjustThird) {
								if (Geometry2.DistanceToLine(newA, newC, newB) > distance) {
									newC += distance / (float)System.Math.Sin((double)(halfC * 2f)) * -dirBC;
									newA += distance / (float)System.Math.Sin((double)(halfA * 2f)) * dirAB;
								}
								else {
									return false;
								}
							}
						}
					}
					// Reached only when every check passed; with no flag set, the plain bisector
					// inset is what gets written back.
					corners[0] = newA;
					corners[1] = newB;
					corners[2] = newC;
					return true;
				}
				return false;
		}

		/// <summary>
		/// Sets each polygon's winding in place from its nesting depth: one lying inside an even
		/// number of the others (0, 2, …) is treated as an outer boundary and made
		/// counter-clockwise by IsCounterClockwise's sign, one inside an odd number is treated as a
		/// hole and made clockwise. Example: an outline holding a hole holding an island gives
		/// depths 0, 1 and 2, so outline and island end counter-clockwise and the hole clockwise.
		/// Every polygon is tested against every other one.
		/// </summary>
		public static void FixPolygonOrientations(System.Collections.Generic.List<System.Collections.Generic.List<Vector2>> polygons) {
				bool[] isOuter = new bool[polygons.Count];
				int index = 0;
				foreach (System.Collections.Generic.List<Vector2> polygon in polygons) {
					int containers = 0;
					foreach (System.Collections.Generic.List<Vector2> other in polygons) {
						// other != polygon compares list references, so a polygon is never tested
						// against itself, while two separate lists with the same points are tested
						// against each other. IsNestedIn needs every vertex strictly inside, so
						// polygons that touch or share a vertex do not count as containers.
						if (other != polygon && Geometry2.IsNestedIn(polygon, other)) {
							containers++;
						}
					}
					if (containers % 2 == 0) {
						isOuter[index] = true;
					}
					index++;
				}
				for (int i = 0; i < polygons.Count; i++) {
					// List.Reverse flips the vertex order in place, which flips the sign of the
					// shoelace sum that IsCounterClockwise reads.
					if (isOuter[i] != Geometry2.IsCounterClockwise(polygons[i])) {
						polygons[i].Reverse();
					}
				}
		}

		/// <summary>
		/// True only when ClassifyPointInPolygon puts every vertex of inner strictly inside outer
		/// ('i'); a vertex on an edge ('e') or a vertex ('v') of outer makes it false. Only the
		/// vertices of inner are tested, not its edges, and an empty inner list returns true.
		/// </summary>
		public static bool IsNestedIn(System.Collections.Generic.List<Vector2> inner,System.Collections.Generic.List<Vector2> outer) {
				foreach (Vector2 point in inner) {
					if (Geometry2.ClassifyPointInPolygon(outer, point) != 'i') {
						return false;
					}
				}
				return true;
		}

		/// <summary>
		/// Builds a new list with each point moved by offset; the input list is not changed.
		/// </summary>
		public static System.Collections.Generic.List<Point2D> ShiftPoints(System.Collections.Generic.List<Point2D> points,Point2D offset) {
				System.Collections.Generic.List<Point2D> result = new System.Collections.Generic.List<Point2D>();
				foreach (Point2D point in points) {
					result.Add(new Point2D(point.X + offset.X, point.Y + offset.Y));
				}
				return result;
		}

		/// <summary>
		/// Float counterpart of the Point2D overload, also returning a new list.
		/// </summary>
		public static System.Collections.Generic.List<Vector2> ShiftPoints(System.Collections.Generic.List<Vector2> points,Vector2 offset) {
				System.Collections.Generic.List<Vector2> result = new System.Collections.Generic.List<Vector2>();
				foreach (Vector2 point in points) {
					result.Add(new Vector2(point.X + offset.X, point.Y + offset.Y));
				}
				return result;
		}

		/// <summary>
		/// Adds up ClipperLib.Clipper.Area for each path; that area is signed by orientation, so
		/// paths wound opposite to the outer ones, such as holes, reduce the total. The result is
		/// in squared grid units, so paths built with scale 1000 report the area × 1,000,000.
		/// </summary>
		public static double TotalPolygonArea(System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> paths) {
				double area = 0d;
				foreach (System.Collections.Generic.List<ClipperLib.IntPoint> path in paths) {
					area += ClipperLib.Clipper.Area(path);
				}
				return area;
		}

		/// <summary>
		/// Shoelace formula with the last point joined to the first: positive for counter-clockwise
		/// order in a y-up frame, negative for clockwise, and 0 for fewer than three points.
		/// Example: (0,0), (2,0), (2,1), (0,1) gives terms 0, 2, 2 and 0, so the area is 4 / 2 = 2.
		/// </summary>
		public static double SignedArea(System.Collections.Generic.List<Point2D> points) {
				double area = 0.0;
				for (int i = 0; i < points.Count; i++) {
					int next = i + 1;
					if (i == points.Count - 1) {
						next = 0;
					}
					area += (points[i].X * points[next].Y - points[next].X * points[i].Y);
				}
				return area / 2;
		}

		/// <summary>
		/// Returns the mean of the vertices, not the area centroid, so closely spaced vertices pull
		/// it toward them; Enumerable.Average throws InvalidOperationException for an empty list.
		/// </summary>
		public static Vector2 Centroid(System.Collections.Generic.List<Vector2> points) {
				float x = System.Linq.Enumerable.Average<Vector2>(points, point => point.X);
				return new Vector2(x, System.Linq.Enumerable.Average<Vector2>(points, point => point.Y));
		}

		/// <summary>
		/// Compares the polar angles of first and second about center using Atan2, whose range (-π,
		/// π] starts just past the negative x-axis. It returns 1 when first has the smaller angle,
		/// so a sort using it orders points by decreasing angle; points in the same direction at
		/// different distances compare as 0.
		/// </summary>
		public static int CompareAngle(Vector2 first,Vector2 second,Vector2 center) {
				double firstAngle = System.Math.Atan2(first.Y - center.Y, first.X - center.X);
				double secondAngle = System.Math.Atan2(second.Y - center.Y, second.X - center.X);
				if (firstAngle < secondAngle) {
					return 1;
				}
				if (secondAngle < firstAngle) {
					return -1;
				}
				return 0;
		}

		/// <summary>
		/// Moves each vertex exactly distance along its corner bisector, taking neighbours
		/// cyclically. The vertex moves against the sum of the unit vectors toward its two
		/// neighbours, away from the smaller angle they span, so a positive distance pushes convex
		/// corners outward and reflex corners into the polygon. Example: corner (0,0) with
		/// neighbours (1,0) and (0,1) at distance 1 moves to (-0.707, -0.707). A list with a single
		/// point throws, because the lookup for i == 0 reads points[1].
		/// </summary>
		public static System.Collections.Generic.List<Vector2> OffsetVertices(System.Collections.Generic.List<Vector2> points,float distance) {
				System.Collections.Generic.List<Vector2> result = new System.Collections.Generic.List<Vector2>();
				for (int i = 0; i < points.Count; i++) {
					Vector2 previous,next;
					if (i == 0) {
						previous = points[points.Count - 1];
						next = points[i + 1];
					}
					else if (i == points.Count - 1) {
						previous = points[i - 1];
						next = points[0];
					}
					else {
						previous = points[i - 1];
						next = points[i + 1];
					}
					Vector2 toPrevious = previous - points[i];
					Vector2 toNext = next - points[i];
					Vector2 bisector = toPrevious.Normalized() + toNext.Normalized();
					Vector2 offset = Vector2.Multiply(bisector.Normalized(), -1f * distance);
					Vector2 moved = points[i] + offset;
					result.Add(moved);
				}
				return result;
		}

		/// <summary>
		/// Maps each vertex to center + factor × (vertex − center), where center is the vertex mean
		/// from Centroid; factor 1 gives a copy, 0 collapses all vertices onto the mean, and a
		/// negative factor mirrors through it.
		/// </summary>
		public static System.Collections.Generic.List<Vector2> ScaleAboutCentroid(System.Collections.Generic.List<Vector2> points,float factor) {
				Vector2 center = Geometry2.Centroid(points);
				System.Collections.Generic.List<Vector2> result = new System.Collections.Generic.List<Vector2>();
				for (int i = 0; i < points.Count; i++) {
					result.Add((points[i] - center) * factor + center);
				}
				return result;
		}

		/// <summary>
		/// Offsets one closed polygon by distance with round joins through ClipperOffset:
		/// coordinates and distance are multiplied by 1000 so Clipper's integer grid has a
		/// resolution of 0.001 input units, and the result is divided back. A positive distance
		/// grows the polygon and a negative one shrinks it.
		/// </summary>
		public static System.Collections.Generic.List<Vector2> InflatePolygon(System.Collections.Generic.List<Vector2> polygon,float distance) {
				int scale = 1000;
				distance *= (float)scale;
				System.Collections.Generic.List<ClipperLib.IntPoint> path = new System.Collections.Generic.List<ClipperLib.IntPoint>(polygon.Count);
				foreach (Vector2 point in polygon) {
					path.Add(new ClipperLib.IntPoint((double)(point.X * (float)scale), (double)(point.Y * (float)scale)));
				}
				ClipperLib.ClipperOffset offset;
				System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> solution = new System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>>();
				// The miter limit 2 only applies to miter joins; the arc tolerance 0.25 is in
				// scaled units, so rounded corners stay within 0.00025 input units of a true arc.
				offset = new ClipperLib.ClipperOffset(2d, 0.25);
				offset.AddPath(path, ClipperLib.JoinType.jtRound, ClipperLib.EndType.etClosedPolygon);
				offset.Execute(ref solution, (double)distance);
				System.Collections.Generic.List<Vector2> result = new System.Collections.Generic.List<Vector2>();
				// When the offset splits into several rings, only the one with the most vertices
				// is kept, which need not be the one with the largest area; if the offset removes
				// the polygon entirely, the returned list is empty.
				if (solution.Count > 0) {
					foreach (ClipperLib.IntPoint point in System.Linq.Enumerable.First<System.Collections.Generic.List<ClipperLib.IntPoint>>(System.Linq.Enumerable.OrderByDescending<System.Collections.Generic.List<ClipperLib.IntPoint>,int>(solution, candidate => candidate.Count))) {
						result.Add(new Vector2((float)point.X / (float)scale, (float)point.Y / (float)scale));
					}
				}
				return result;
		}

		/// <summary>
		/// Subtracts the area covered by clips from the area covered by subjects, all treated as
		/// closed with the non-zero fill rule, so overlapping subjects merge and a ring becomes a
		/// hole only when it runs opposite to the ring around it. Paths must already be on the
		/// integer grid, and the result keeps their scale.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> DifferencePaths(System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> subjects,System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> clips) {
				ClipperLib.Clipper clipper = new ClipperLib.Clipper();
				clipper.AddPaths(subjects, ClipperLib.PolyType.ptSubject, true);
				foreach (System.Collections.Generic.List<ClipperLib.IntPoint> clip in clips) {
					clipper.AddPath(clip, ClipperLib.PolyType.ptClip, true);
				}
				System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> solution = new System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>>();
				clipper.Execute(ClipperLib.ClipType.ctDifference, solution, ClipperLib.PolyFillType.pftNonZero, ClipperLib.PolyFillType.pftNonZero);
				return solution;
		}

		/// <summary>
		/// Returns the area covered by both the subjects and the clips, with the same closed-path
		/// and non-zero rules as DifferencePaths.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> IntersectionPaths(System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> subjects,System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> clips) {
				ClipperLib.Clipper clipper = new ClipperLib.Clipper();
				clipper.AddPaths(subjects, ClipperLib.PolyType.ptSubject, true);
				foreach (System.Collections.Generic.List<ClipperLib.IntPoint> clip in clips) {
					clipper.AddPath(clip, ClipperLib.PolyType.ptClip, true);
				}
				System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> solution = new System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>>();
				clipper.Execute(ClipperLib.ClipType.ctIntersection, solution, ClipperLib.PolyFillType.pftNonZero, ClipperLib.PolyFillType.pftNonZero);
				return solution;
		}

		/// <summary>
		/// Merges all the paths, given as subjects only, into non-overlapping outlines under the
		/// non-zero fill rule.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> UnionPaths(System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> paths) {
				ClipperLib.Clipper clipper = new ClipperLib.Clipper();
				clipper.AddPaths(paths, ClipperLib.PolyType.ptSubject, true);
				System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> solution = new System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>>();
				clipper.Execute(ClipperLib.ClipType.ctUnion, solution, ClipperLib.PolyFillType.pftNonZero, ClipperLib.PolyFillType.pftNonZero);
				return solution;
		}

		/// <summary>
		/// Like OffsetPaths, but distance is in input units and is multiplied by scale here to
		/// match paths built with that scale. Example: scale 1000 and distance 0.5 give a Clipper
		/// delta of 500.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> OffsetPathsScaled(System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> paths,float distance,int scale) {
				System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> solution = new System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>>();
				ClipperLib.ClipperOffset offset = new ClipperLib.ClipperOffset(2d, 0.25);
				offset.AddPaths(paths, ClipperLib.JoinType.jtRound, ClipperLib.EndType.etClosedPolygon);
				offset.Execute(ref solution, (double)(distance * (float)scale));
				return solution;
		}

		/// <summary>
		/// distance is already in grid units and goes to Clipper unchanged, with round joins and
		/// the same tolerances as InflatePolygon; unlike InflatePolygon, every resulting ring is
		/// returned.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> OffsetPaths(System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> paths,int distance) {
				System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> solution = new System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>>();
				ClipperLib.ClipperOffset offset = new ClipperLib.ClipperOffset(2d, 0.25);
				offset.AddPaths(paths, ClipperLib.JoinType.jtRound, ClipperLib.EndType.etClosedPolygon);
				offset.Execute(ref solution, (double)distance);
				return solution;
		}

		/// <summary>
		/// Converts the polygons and the path to the integer grid with scale, subtracts the single
		/// path from all polygons under the non-zero rule, and converts back with the same scale,
		/// so detail finer than 1/scale does not survive.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> SubtractPathFromPolygons(System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> polygons,System.Collections.Generic.List<Point2D> path,int scale) {
				ClipperLib.Clipper clipper = new ClipperLib.Clipper();
				System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> subjects = Geometry2.ToIntPaths(polygons, scale);
				clipper.AddPaths(subjects, ClipperLib.PolyType.ptSubject, true);
				System.Collections.Generic.List<ClipperLib.IntPoint> clip = Geometry2.ToIntPath(path, scale);
				clipper.AddPath(clip, ClipperLib.PolyType.ptClip, true);
				System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> solution = new System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>>();
				clipper.Execute(ClipperLib.ClipType.ctDifference, solution, ClipperLib.PolyFillType.pftNonZero, ClipperLib.PolyFillType.pftNonZero);
				System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> result = Geometry2.FromIntPaths(solution, scale);
				return result;
		}

		/// <summary>
		/// Multiplies each coordinate by scale and passes the doubles to the IntPoint constructor,
		/// which stores whole numbers, so scale sets the grid spacing: at scale 1000, 1.2345 ends
		/// up on a grid step near 1234.
		/// </summary>
		public static System.Collections.Generic.List<ClipperLib.IntPoint> ToIntPath(System.Collections.Generic.List<Point2D> points,int scale) {
				System.Collections.Generic.List<ClipperLib.IntPoint> result = new System.Collections.Generic.List<ClipperLib.IntPoint>();
				foreach (Point2D point in points) {
					result.Add(new ClipperLib.IntPoint(point.X * scale, point.Y * scale));
				}
				return result;
		}

		/// <summary>
		/// Converts each polygon with the same scale, keeping the order of the list.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> ToIntPaths(System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> polygons,int scale) {
				System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> result = new System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>>();
				foreach (System.Collections.Generic.List<Point2D> polygon in polygons) {
					result.Add(Geometry2.ToIntPath(polygon, scale));
				}
				return result;
		}

		/// <summary>
		/// Float overload: point.X * scale is computed in float before it is widened to double for
		/// IntPoint.
		/// </summary>
		public static System.Collections.Generic.List<ClipperLib.IntPoint> ToIntPath(System.Collections.Generic.List<Vector2> points,int scale) {
				System.Collections.Generic.List<ClipperLib.IntPoint> result = new System.Collections.Generic.List<ClipperLib.IntPoint>();
				foreach (Vector2 point in points) {
					result.Add(new ClipperLib.IntPoint((double)(point.X * scale), (double)(point.Y * scale)));
				}
				return result;
		}

		public static System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> ToIntPaths(System.Collections.Generic.List<System.Collections.Generic.List<Vector2>> polygons,int scale) {
				System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> result = new System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>>();
				foreach (System.Collections.Generic.List<Vector2> polygon in polygons) {
					result.Add(Geometry2.ToIntPath(polygon, scale));
				}
				return result;
		}

		/// <summary>
		/// Reverses ToIntPath by dividing by scale. The integer is cast to float and divided in
		/// float before widening to double, so the result carries only float precision.
		/// </summary>
		public static System.Collections.Generic.List<Point2D> FromIntPath(System.Collections.Generic.List<ClipperLib.IntPoint> path,int scale) {
				System.Collections.Generic.List<Point2D> result = new System.Collections.Generic.List<Point2D>();
				foreach (ClipperLib.IntPoint point in path) {
					result.Add(new Point2D((double)((float)point.X / (float)scale), (double)((float)point.Y / (float)scale)));
				}
				return result;
		}

		public static System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> FromIntPaths(System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> paths,int scale) {
				System.Collections.Generic.List<System.Collections.Generic.List<Point2D>> result = new System.Collections.Generic.List<System.Collections.Generic.List<Point2D>>();
				foreach (System.Collections.Generic.List<ClipperLib.IntPoint> path in paths) {
					result.Add(Geometry2.FromIntPath(path, scale));
				}
				return result;
		}

		/// <summary>
		/// Float counterpart of FromIntPath; pass the same scale that was used to build the path.
		/// </summary>
		public static System.Collections.Generic.List<Vector2> FromIntPathF(System.Collections.Generic.List<ClipperLib.IntPoint> path,int scale) {
				System.Collections.Generic.List<Vector2> result = new System.Collections.Generic.List<Vector2>();
				foreach (ClipperLib.IntPoint point in path) {
					result.Add(new Vector2((float)point.X / (float)scale, (float)point.Y / (float)scale));
				}
				return result;
		}

		public static System.Collections.Generic.List<System.Collections.Generic.List<Vector2>> FromIntPathsF(System.Collections.Generic.List<System.Collections.Generic.List<ClipperLib.IntPoint>> paths,int scale) {
				System.Collections.Generic.List<System.Collections.Generic.List<Vector2>> result = new System.Collections.Generic.List<System.Collections.Generic.List<Vector2>>();
				foreach (System.Collections.Generic.List<ClipperLib.IntPoint> path in paths) {
					result.Add(Geometry2.FromIntPathF(path, scale));
				}
				return result;
		}

		/// <summary>
		/// Intersects the ray origin + t·direction with the segment between the XY projections of
		/// segmentStart and segmentEnd, using MathHelper.Cross to solve for t (rayParameter) and
		/// the segment fraction u (segmentParameter). On a hit, IsSelected is true, Surface holds
		/// the hit XY with Z interpolated along the segment, Weight holds u and Height holds t.
		/// Only u is range-checked, so hits behind origin, where t &lt; 0, are reported too.
		/// </summary>
		public static SurfaceRecord IntersectRaySegment(Vector2 origin,Vector2 direction,Vector33 segmentStart,Vector33 segmentEnd) {
				Vector2 start = segmentStart.Xy();
				Vector2 span = segmentEnd.Xy() - segmentStart.Xy();
				float rayParameter,segmentParameter;
				Vector2 hit;
				float z;
				SurfaceRecord result;
				result = default(SurfaceRecord);
				float denominator = MathHelper.Cross(direction, span);
				float rayNumerator = MathHelper.Cross(start - origin, span);
				float segmentNumerator = MathHelper.Cross(start - origin, direction);
				// Both divisions run before the parallel check; with a zero denominator they give
				// infinity or NaN in float without throwing, and neither value is stored on the
				// parallel paths.
				rayParameter = rayNumerator / denominator;
				segmentParameter = segmentNumerator / denominator;
				// A zero denominator means the ray and segment are parallel: collinear ones return
				// at once, and parallel but separate ones fall through to the same unselected
				// result.
				if (denominator == 0f && segmentNumerator == 0f) {
					result.IsSelected = false;
					return result;
				}
				if (denominator == 0f && segmentNumerator != 0f) {
					result.IsSelected = false;
				}
				else if (denominator != 0f && segmentParameter >= 0f && segmentParameter <= 1f) {
					result.IsSelected = true;
					z = segmentStart.Z + segmentParameter * (segmentEnd.Z - segmentStart.Z);
					hit = origin + rayParameter * direction;
					result.Surface = new Vector33(hit.X, hit.Y, z);
					result.Weight = segmentParameter;
					result.Height = rayParameter;
				}
				else {
					result.IsSelected = false;
				}
				return result;
		}

		/// <summary>
		/// Double-precision form of IntersectRaySegment that returns only t, the hit position in
		/// multiples of direction (a true distance only when direction has unit length). It returns
		/// null when the lines are parallel or the hit falls outside the segment, and returns a
		/// negative t unchanged.
		/// </summary>
		public static System.Nullable<double> RayIntersectionDistance(Point2D origin,Point2D direction,Point2D segmentStart,Point2D segmentEnd) {
				Point2D span = segmentEnd - segmentStart;
				double denominator = MathHelper.Cross(direction, span);
				double rayNumerator = MathHelper.Cross(segmentStart - origin, span);
				double segmentNumerator = MathHelper.Cross(segmentStart - origin, direction);
				double rayParameter = rayNumerator / denominator;
				double segmentParameter = segmentNumerator / denominator;
				if (denominator == 0d && segmentNumerator == 0d) {
					return default(System.Nullable<double>);
				}
				if (denominator == 0d && segmentNumerator != 0d) {
					return default(System.Nullable<double>);
				}
				if (denominator != 0d && segmentParameter >= 0d && segmentParameter <= 1d) {
					return rayParameter;
				}
				return default(System.Nullable<double>);
		}

		/// <summary>
		///   Finds the point on the segment closest to a given point.
		/// </summary>
		/// <param name = "start">The first end of the segment.</param>
		/// <param name = "end">The second end of the segment.</param>
		/// <param name = "point">The point for which to find the closest point.</param>
		/// <returns>The closest point on the segment.</returns>
		public static Vector2 ClosestPointOnSegment(Vector2 start,Vector2 end,Vector2 point) {
				// t is the projection of point onto the segment as a fraction of its length,
				// clamped to [0, 1] so the result stays between start and end. Example: start
				// (0,0), end (4,0), point (5,3) gives t = 20/16 = 1.25, clamped to 1, so the
				// result is (4,0). A zero-length segment divides 0 by 0, and the NaN passes
				// through Math.Max and Math.Min.
				Vector2 segment = end - start;
				float t = Vector2.Dot(point - start, segment) / Vector2.Dot(segment, segment);
				t = System.Math.Max(t, 0.0f);
				t = System.Math.Min(t, 1.0f);
				return start + segment * t;
		}

		/// <summary>
		///   Finds the point on the segment closest to a given point.
		/// </summary>
		/// <param name = "start">The first end of the segment.</param>
		/// <param name = "end">The second end of the segment.</param>
		/// <param name = "point">The point for which to find the closest point.</param>
		/// <returns>The closest point on the segment.</returns>
		public static Point2D ClosestPointOnSegment(Point2D start,Point2D end,Point2D point) {
				// Same projection and clamp in double precision.
				Point2D segment = end - start;
				double t = Point2D.Dot(point - start, segment) / Point2D.Dot(segment, segment);
				t = System.Math.Max(t, 0.0);
				t = System.Math.Min(t, 1.0);
				return start + segment * t;
		}

		/// <summary>
		///   Gets the distance of a point to a segment.
		/// </summary>
		/// <param name = "start">The first point of the segment.</param>
		/// <param name = "end">The second point of the segment.</param>
		/// <param name = "point">The point to measure from.</param>
		/// <returns>The distance from the point to the segment.</returns>
		public static float DistanceFromPointToSegment(Vector2 start,Vector2 end,Vector2 point) {
				return (Geometry2.ClosestPointOnSegment(start, end, point) - point).Magnitude();
		}

		/// <summary>
		/// Computes the distance between a point and the line segment from start to end.
		/// </summary>
		public static float DistanceToSegment(Vector2 start,Vector2 end,Vector2 point) {
				// Repeats the clamped projection of ClosestPointOnSegment inline and returns the
				// length of the gap from point to the projected point.
				Vector2 segment = end - start;
				float t = Vector2.Dot(point - start, segment) / Vector2.Dot(segment, segment);
				t = System.Math.Max(t, 0.0f);
				t = System.Math.Min(t, 1.0f);
				return (start + segment * t - point).Length();
		}

		/// <summary>
		/// Returns the square of the DistanceToSegment result; squaring keeps the order of
		/// non-negative distances, so comparisons give the same answer without a square root.
		/// </summary>
		public static float SquaredDistanceToSegment(Vector2 start,Vector2 end,Vector2 point) {
				Vector2 segment = end - start;
				float t = Vector2.Dot(point - start, segment) / Vector2.Dot(segment, segment);
				t = System.Math.Max(t, 0.0f);
				t = System.Math.Min(t, 1.0f);
				return (start + segment * t - point).LengthSquared();
		}

		/// <summary>
		/// Checks only that point's X lies between the two X values, or its Y between the two Y
		/// values when the segment is vertical (all X equal), ends included; it does not check that
		/// point is on the line. Its one caller, ComputeLineIntersection, uses it only after
		/// finding all four points on one line. Example: first (0,0), second (4,4), point (2,9)
		/// returns true.
		/// </summary>
		private static bool IsBetween(Point2D first,Point2D second,Point2D point) {
				if (first.X == second.X) {
					if (first.Y <= point.Y && point.Y <= second.Y) {
						return true;
					}
					if (second.Y <= point.Y && point.Y <= first.Y) {
						return true;
					}
					return false;
				}
				if (first.X <= point.X && point.X <= second.X) {
					return true;
				}
				if (second.X <= point.X && point.X <= first.X) {
					return true;
				}
				return false;
		}

		/// <summary>
		/// Passes the two edges' ends to ComputeLineIntersection.
		/// </summary>
		public static ExposureSchedule IntersectEdges(Edge first,Edge second,int mode) {
				return Geometry2.ComputeLineIntersection(first.Start, first.End, second.Start, second.End, mode);
		}

		/// <summary>
		/// Determines the intersection point of two line segments.
		/// </summary>
		public static ExposureSchedule ComputeLineIntersection(Point2D p1,Point2D p2,Point2D p3,Point2D p4,int mode) {
				ExposureSchedule result;
				result = default(ExposureSchedule);
				// denominator is the negated usual determinant of the two segment directions and
				// is 0 when they are parallel. Both numerators below carry the same negation, so
				// Width ends up as the fraction t along p1→p2 and Height as the fraction u along
				// p3→p4 at the crossing.
				double denominator = p1.X * (p4.Y - p3.Y) + p2.X * (p3.Y - p4.Y) + p4.X * (p2.Y - p1.Y) + p3.X * (p1.Y - p2.Y);
				// Parallel case: if p3 is also on the line through p1 and p2, the segments are
				// collinear. The first endpoint found inside the other segment becomes Schedule,
				// Mirrored marks the overlap, and the other flag names that end: Flipped p3,
				// Locked p4, Inverted p1, Smooth p2, the same meaning as in the crossing case.
				// Collinear but apart, or parallel on separate lines, sets Enabled false.
				if (MathHelper.IsZero(denominator)) {
					if (MathHelper.IsZero((p2.X - p1.X) * (p3.Y - p1.Y) - (p3.X - p1.X) * (p2.Y - p1.Y))) {
						if (Geometry2.IsBetween(p1, p2, p3)) {
							result.Flipped = true;
							result.Mirrored = true;
							result.Schedule = p3;
							return result;
						}
						if (Geometry2.IsBetween(p1, p2, p4)) {
							result.Locked = true;
							result.Schedule = p4;
							result.Mirrored = true;
							return result;
						}
						if (Geometry2.IsBetween(p3, p4, p1)) {
							result.Inverted = true;
							result.Schedule = p1;
							result.Mirrored = true;
							return result;
						}
						if (Geometry2.IsBetween(p3, p4, p2)) {
							result.Smooth = true;
							result.Schedule = p2;
							result.Mirrored = true;
							return result;
						}
						result.Enabled = false;
						return result;
					}
					result.Enabled = false;
					return result;
				}
				// t is flagged as exactly at p1 (Inverted) when its numerator passes IsZero, or at
				// p2 (Smooth) when the numerator matches the denominator.
				double firstNumerator = p1.X * (p4.Y - p3.Y) + p3.X * (p1.Y - p4.Y) + p4.X * (p3.Y - p1.Y);
				result.Width = firstNumerator / denominator;
				if (MathHelper.IsZero(firstNumerator)) {
					result.Inverted = true;
				}
				else {
					if (MathHelper.ApproxEqual(firstNumerator, denominator)) {
						result.Smooth = true;
					}
				}
				// u is flagged the same way: at p3 (Flipped) or at p4 (Locked).
				double secondNumerator = -1d * (p1.X * (p3.Y - p2.Y) + p2.X * (p1.Y - p3.Y) + p3.X * (p2.Y - p1.Y));
				result.Height = secondNumerator / denominator;
				if (MathHelper.IsZero(secondNumerator)) {
					result.Flipped = true;
				}
				else {
					if (MathHelper.ApproxEqual(secondNumerator, denominator)) {
						result.Locked = true;
					}
				}
				// Both fractions must pass MathHelper.InUnitRange for the segments to meet. When
				// an end of the first segment coincides with an end of the second, that end is
				// copied exactly instead of interpolated. Example: p1 (0,0), p2 (2,0), p3 (1,-1),
				// p4 (1,1) give denominator -4 and both numerators -2, so Width = Height = 0.5 and
				// Schedule = (1,0).
				if (MathHelper.InUnitRange(result.Width) && MathHelper.InUnitRange(result.Height)) {
					result.Enabled = true;
					if (result.Inverted && result.Flipped) {
						result.Schedule = p1;
					}
					else {
						if (result.Inverted && result.Locked) {
							result.Schedule = p1;
						}
						else {
							if (result.Smooth && result.Flipped) {
								result.Schedule = p2;
							}
							else {
								if (result.Smooth && result.Locked) {
									result.Schedule = p2;
								}
								else {
									result.Schedule = p1 + result.Width * (p2 - p1);
								}
							}
						}
					}
				}
				else {
					result.Enabled = false;
				}
				return result;
		}

		/// <summary>
		/// Determines whether the point is to the left of the line going from start to end.
		///</summary>
		public static bool IsLeftOf(Point2D start,Point2D end,Point2D point) {
				// Uses the sign of the cross product of end − start and point − start: positive
				// means left when y points up, and exactly 0 (on the line) gives false. Example:
				// start (0,0), end (1,0), point (0,1) gives 1, so the point is left.
				return (end.X - start.X) * (point.Y - start.Y) - (end.Y - start.Y) * (point.X - start.X) > 0.0;
		}

		///<summary>
		/// Determines whether the point is to the left of the line going from start to end.
		///</summary>
		public static bool IsLeftOf(Vector2 start,Vector2 end,Vector2 point) {
				// Float version with the same strict comparison, so a point on the line is neither
				// left nor right.
				return (end.X - start.X) * (point.Y - start.Y) - (end.Y - start.Y) * (point.X - start.X) > 0.0f;
		}

		/// <summary>
		/// Determines whether the point is to the right of the line going from start to end.
		///</summary>
		public static bool IsRightOf(Point2D start,Point2D end,Point2D point) {
				// Mirror of IsLeftOf: only a strictly negative cross value counts, so a point on
				// the line is not right.
				return (end.X - start.X) * (point.Y - start.Y) - (end.Y - start.Y) * (point.X - start.X) < 0.0;
		}

		///<summary>
		/// Determines whether the point is to the right of the line going from start to end.
		///</summary>
		public static bool IsRightOf(Vector2 start,Vector2 end,Vector2 point) {
				return (end.X - start.X) * (point.Y - start.Y) - (end.Y - start.Y) * (point.X - start.X) < 0.0f;
		}

		/// <summary>
		///   Determines whether the point lies to the left of the edge or on its line.
		/// </summary>
		public static bool IsLeftOrOnEdge(Edge edge,Point2D point) {
				// Unlike IsLeftOf, a cross value accepted by MathHelper.IsZero also passes, so
				// points on the infinite line through the edge count even beyond its ends.
				double cross = (edge.End.X - edge.Start.X) * (point.Y - edge.Start.Y) - (edge.End.Y - edge.Start.Y) * (point.X - edge.Start.X);
				if (cross > 0d) {
					return true;
				}
				if (MathHelper.IsZero(cross)) {
					return true;
				}
				return false;
		}

		/// <summary>
		///   Determines whether the point lies on the edge, including its ends.
		/// </summary>
		public static bool IsNearEdgeSpan(Edge edge,Point2D point) {
				// First requires the point to be on the edge's line (cross accepted by
				// MathHelper.IsZero). It then accepts either end by MathHelper.ApproxEqual, or a
				// point ahead of Start along edge.Direction() that is nearer to Start than that
				// direction's length; points on the line behind Start or beyond that length return
				// false.
				if (MathHelper.IsZero((edge.End.X - edge.Start.X) * (point.Y - edge.Start.Y) - (edge.End.Y - edge.Start.Y) * (point.X - edge.Start.X))) {
					if (MathHelper.ApproxEqual(edge.Start, point)) {
						return true;
					}
					if (MathHelper.ApproxEqual(edge.End, point)) {
						return true;
					}
					Point2D direction = edge.Direction();
					if (Point2D.Dot(point - edge.Start, direction) >= 0d && (point - edge.Start).Length() < direction.Length()) {
						return true;
					}
				}
				return false;
		}

		/// <summary>
		///   Determines whether the point lies to the right of the edge or on its line.
		/// </summary>
		public static bool IsRightOrOnEdge(Edge edge,Point2D point) {
				// Right-hand counterpart of IsLeftOrOnEdge with the same IsZero allowance for
				// points on the line.
				double cross = (edge.End.X - edge.Start.X) * (point.Y - edge.Start.Y) - (edge.End.Y - edge.Start.Y) * (point.X - edge.Start.X);
				if (cross < 0.0) {
					return true;
				}
				if (MathHelper.IsZero(cross)) {
					return true;
				}
				return false;
		}

		/// <summary>
		///   Determines whether the point is inside, outside, on a vertex or on the boundary edges of the polygon in 2D space.
		/// </summary>
		/// <param name = "edges">The edges of the polygon.</param>
		/// <param name = "point">The point to test.</param>
		/// <returns>'i' = inside, 'e' = edge, 'v' = vertex, 'o' = outside.</returns>
		public static char ClassifyPointAgainstEdges(System.Collections.Generic.List<Edge> edges,Point2D point) {
				Edge edge;
				int i,rightCrossings,leftCrossings;
				// Moves every edge so that point becomes the origin, which lets each test below
				// compare coordinates with 0; the Edge colour and id carried over do not affect
				// the result.
				System.Collections.Generic.List<Edge> shifted = new System.Collections.Generic.List<Edge>();
				for (i = 0; i < edges.Count; i++) {
					shifted.Add(new Edge(edges[i].Start - point, edges[i].End - point, SkiaSharp.SKColors.Beige, edges[i].Id));
				}
				rightCrossings = 0;
				leftCrossings = 0;
				bool crossesUpper,crossesLower;
				double crossingX;
				// Counts crossings of two horizontal rays from the origin: right crossings are
				// edges straddling y > 0 that meet the x-axis at x > 0, and left crossings are
				// edges straddling y < 0 that meet it at x < 0. The half-open straddle tests stop
				// a vertex lying on the axis from being counted twice.
				foreach (Edge current in shifted) {
					edge = current;
					// An edge end equal to the origin by == ends the scan at once, before the
					// remaining edges are visited.
					if (edge.Start == Point2D.Origin || edge.End == Point2D.Origin) {
						return 'v';
					}
					crossesUpper = (edge.Start.Y > 0d) != (edge.End.Y > 0d);
					crossesLower = (edge.Start.Y < 0d) != (edge.End.Y < 0d);
					if (crossesLower | crossesUpper) {
						// crossingX is where the edge's line meets y = 0, computed from its two
						// ends. Example: the edge (1,-1)→(1,1) gives (1·1 − 1·(−1)) / 2 = 1.
						crossingX = (edge.Start.X * edge.End.Y - edge.End.X * edge.Start.Y) / (edge.End.Y - edge.Start.Y);
						if (crossesUpper && crossingX > 0d) {
							rightCrossings++;
						}
						if (crossesLower && crossingX < 0d) {
							leftCrossings++;
						}
					}
				}
				// Different parities mean the point lies on an edge that meets the axis at x = 0,
				// which neither ray counts. Example: for the square (0,0), (2,0), (2,2), (0,2),
				// point (1,1) gives one right and one left crossing, so 'i'; point (2,1) gives 0
				// right and 1 left, so 'e'.
				if (rightCrossings % 2 != leftCrossings % 2) {
					return 'e';
				}
				if (rightCrossings % 2 == 1) {
					return 'i';
				}
				return 'o';
		}

		/// <summary>
		/// Runs the same two-ray parity test as ClassifyPointAgainstEdges directly over the vertex
		/// list with wrap-around, without building Edge objects, and returns WindingClass values.
		/// It reads polygon[0] before the loop, so the list needs at least one vertex.
		/// </summary>
		public static WindingClass ClassifyWindingOfPoint(System.Collections.Generic.List<Point2D> polygon,Point2D point) {
				double currentY,previousY;
				int i;
				int rightCrossings = 0;
				double currentX;
				int leftCrossings = 0;
				double previousX = 0d;
				previousY = 0d;
				currentX = polygon[0].X - point.X;
				currentY = polygon[0].Y - point.Y;
				double crossingX = 0d;
				bool crossesUpper = false;
				bool crossesLower = false;
				for (i = 0; i < polygon.Count; i++) {
					// Each step moves the last vertex into previousX/previousY and loads the next
					// one, so the first step covers polygon[0]→polygon[1] and the last one closes
					// polygon[n−1]→polygon[0].
					int next = (i == polygon.Count - 1 ? 0 : i + 1);
					previousX = currentX;
					previousY = currentY;
					currentX = polygon[next].X - point.X;
					currentY = polygon[next].Y - point.Y;
					// A vertex counts only when both shifted coordinates are exactly 0; no
					// tolerance is used.
					if ((previousX == 0d && previousY == 0d) || (currentX == 0d && currentY == 0d)) {
						return WindingClass.OnVertex;
					}
					crossesUpper = (previousY > 0d) != (currentY > 0d);
					crossesLower = (previousY < 0d) != (currentY < 0d);
					if (crossesLower | crossesUpper) {
						crossingX = (previousX * currentY - currentX * previousY) / (currentY - previousY);
						if (crossesUpper && crossingX > 0d) {
							rightCrossings++;
						}
						if (crossesLower && crossingX < 0d) {
							leftCrossings++;
						}
					}
				}
				if (rightCrossings % 2 != leftCrossings % 2) {
					return WindingClass.OnEdge;
				}
				if (rightCrossings % 2 == 1) {
					return WindingClass.Inside;
				}
				return WindingClass.Outside;
		}

		/// <summary>
		/// Relates two contours by testing each one's points against the other. A point counts as
		/// inside when ClassifyWindingOfPoint gives anything but Outside (edges and vertices
		/// included), and a point for which the other contour's PrecedesInSweep is true counts as
		/// not inside without that test. First-inside-second is checked before second-inside-first,
		/// and only then do the any-inside flags pick the one-sided, overlapping or disjoint
		/// result. A contour with no points counts as wholly inside the other.
		/// </summary>
		public static RegionRelation ClassifyRegions(Contour first,Contour second,bool strict) {
				bool firstAllInside = true;
				bool firstAnyInside = false;
				bool secondAllInside,secondAnyInside;
				foreach (Point2D point in first.Points) {
					if (second.PrecedesInSweep(point)) {
						firstAllInside = false;
					}
					else {
						if (Geometry2.ClassifyWindingOfPoint(second.Points, point) != WindingClass.Outside) {
							firstAnyInside = true;
							// After a non-inside point has cleared firstAllInside, the first
							// inside point settles firstAnyInside and nothing else can change, so
							// the loop stops; while every point so far is inside, it keeps
							// scanning to confirm all of them.
							if (firstAllInside) {
								continue;
							}
							break;
						}
						firstAllInside = false;
					}
				}
				if (firstAllInside) {
					return RegionRelation.FirstInsideSecond;
				}
				secondAllInside = true;
				secondAnyInside = false;
				foreach (Point2D point in second.Points) {
					if (first.PrecedesInSweep(point)) {
						secondAllInside = false;
					}
					else {
						if (Geometry2.ClassifyWindingOfPoint(first.Points, point) != WindingClass.Outside) {
							secondAnyInside = true;
							if (secondAllInside) {
								continue;
							}
							break;
						}
						secondAllInside = false;
					}
				}
				if (secondAllInside) {
					return RegionRelation.SecondInsideFirst;
				}
				// These results are reached only when neither contour is wholly inside the other.
				if (firstAnyInside && secondAnyInside == false) {
					return RegionRelation.FirstIntersectsSecond;
				}
				if (secondAnyInside && firstAnyInside == false) {
					return RegionRelation.SecondIntersectsFirst;
				}
				if (secondAnyInside & firstAnyInside) {
					return RegionRelation.Overlapping;
				}
				return RegionRelation.Disjoint;
		}

		/// <summary>
		///   Determines whether the point is inside, outside, on a vertex or on the boundary edges of the polygon in 2D space.
		/// </summary>
		/// <param name = "polygon">The vertices of the polygon.</param>
		/// <param name = "point">The point to test.</param>
		/// <returns>'i' = inside, 'e' = edge, 'v' = vertex, 'o' = outside.</returns>
		public static char ClassifyPointInPolygon(System.Collections.Generic.List<Vector2> polygon,Vector2 point) {
				// Joins consecutive vertices into closed edges, the last back to the first,
				// widening floats to double, and classifies with ClassifyPointAgainstEdges. An
				// empty polygon yields no edges, both counts stay 0, and the result is 'o'.
				System.Collections.Generic.List<Edge> edges = new System.Collections.Generic.List<Edge>();
				for (int i = 0; i < polygon.Count; i++) {
					int next = i + 1;
					if (i == polygon.Count - 1) {
						next = 0;
					}
					edges.Add(new Edge(new Point2D((double)(polygon[i].X), (double)(polygon[i].Y)), new Point2D((double)(polygon[next].X), (double)(polygon[next].Y)), SkiaSharp.SKColors.Beige, 0));
				}
				return Geometry2.ClassifyPointAgainstEdges(edges, new Point2D((double)(point.X), (double)(point.Y)));
		}

		/// <summary>
		/// Builds the same closed edges from Point2D vertices and hands them to the Edge-list
		/// overload.
		/// </summary>
		public static char ClassifyPointAgainstEdges(System.Collections.Generic.List<Point2D> polygon,Point2D point) {
				System.Collections.Generic.List<Edge> edges = new System.Collections.Generic.List<Edge>();
				for (int i = 0; i < polygon.Count; i++) {
					int next = i + 1;
					if (i == polygon.Count - 1) {
						next = 0;
					}
					edges.Add(new Edge(new Point2D(polygon[i].X, polygon[i].Y), new Point2D(polygon[next].X, polygon[next].Y), SkiaSharp.SKColors.Beige, 0));
				}
				return Geometry2.ClassifyPointAgainstEdges(edges, new Point2D(point.X, point.Y));
		}

		/// <summary>
		/// Shoelace sum over segments that already hold both ends, so no wrap-around is added; the
		/// sign describes orientation only when the segments form a closed loop. A positive sum
		/// means counter-clockwise, while zero, a negative sum or an empty list gives false.
		/// </summary>
		public static bool IsCounterClockwise(System.Collections.Generic.List<LineSegment2> segments) {
				double sum = 0d;
				int i = 0;
				while (i < segments.Count) {
					sum += segments[i].Start.X * segments[i].End.Y - segments[i].End.X * segments[i].Start.Y;
					i++;
				}
				if (sum > 0d) {
					return true;
				}
				return false;
		}

		public static bool IsCounterClockwise(System.Collections.Generic.List<Edge2> edges) {
				// An empty or single-edge list returns true without summing.
				if (edges.Count <= 1) {
					return true;
				}
				double sum = 0d;
				int i = 0;
				while (i < edges.Count) {
					sum += edges[i].first.X * edges[i].second.Y - edges[i].second.X * edges[i].first.Y;
					i++;
				}
				if (sum > 0d) {
					return true;
				}
				return false;
		}

		/// <summary>
		/// Shoelace sum with the last vertex joined to the first; only the sign is used, so the
		/// halving done in SignedArea is left out. Fewer than three points, or points all on one
		/// line, sum to 0 and return false.
		/// </summary>
		public static bool IsCounterClockwise(System.Collections.Generic.List<Vector2> points) {
				double sum = 0d;
				for (int i = 0; i < points.Count; i++) {
					int next = i + 1;
					if (i == points.Count - 1) {
						next = 0;
					}
					sum += points[i].X * points[next].Y - points[next].X * points[i].Y;
				}
				if (sum > 0d) {
					return true;
				}
				return false;
		}

		/// <summary>
		/// Double-precision version with the same wrap-around and sign rule.
		/// </summary>
		public static bool IsCounterClockwise(System.Collections.Generic.List<Point2D> points) {
				double sum = 0d;
				for (int i = 0; i < points.Count; i++) {
					int next = i + 1;
					if (i == points.Count - 1) {
						next = 0;
					}
					sum += points[i].X * points[next].Y - points[next].X * points[i].Y;
				}
				if (sum > 0d) {
					return true;
				}
				return false;
		}

		/// <summary>
		/// Returns a point beside the middle of the first side points[0]→points[1], moved off it by
		/// a tenth of half the side length (5% of the side). The perpendicular turns left of the
		/// side for counter-clockwise input and right otherwise, which for a simple polygon is its
		/// interior side either way. Example: first side (0,0)→(2,0) of a counter-clockwise polygon
		/// gives middle (1,0), normal (0,1) and tip (1, 0.1). At least two points are needed.
		/// </summary>
		public static Vector2 ComputeArrowTip(System.Collections.Generic.List<Vector2> points) {
				bool counterClockwise = Geometry2.IsCounterClockwise(points);
				Vector2 firstSide = points[1] - points[0];
				Vector2 half = 0.5f * firstSide;
				Vector2 middle = points[0] + half;
				if (counterClockwise) {
					Vector2 normal = new Vector2(-half.Y, half.X);
					return middle + 0.1f * normal;
				}
				Vector2 opposite = new Vector2(half.Y, -half.X);
				return middle + 0.1f * opposite;
		}

		/// <summary>
		/// Places count points on a circle of the given radius around center, each one the previous
		/// one rotated by 360/count degrees about Z, with the sign of the angle set by
		/// counterClockwise. The start point (radius, 0) is rotated before it is first stored, so
		/// the list begins one step past it and ends back on it. Example: count 4 stores the points
		/// after turns of 90°, 180°, 270° and 360°.
		/// </summary>
		public static System.Collections.Generic.List<Vector2> CreateCircleOffsets(Vector2 center,float radius,int count,bool counterClockwise) {
				int i;
				System.Collections.Generic.List<Vector2> result = new System.Collections.Generic.List<Vector2>();
				float sign;
				Vector33 point = new Vector33(radius, 0f, 0f);
				sign = 1f;
				if (!counterClockwise) {
					sign = -1f;
				}
				// The step is converted from degrees to radians with π ≈ 3.1415927 / 180.
				Matrix4 rotation = Matrix4.CreateRotationZ(sign * 360f / count * 3.1415927f / 180f);
				for (i = 0; i < count; i++) {
					point = Vector33.Transform(point, rotation);
					result.Add(point.Xy() + center);
				}
				return result;
		}

		/// <summary>
		/// Fits an axis-aligned box around the points after rotating them by angle with
		/// PointConverter.Rotate, widens it by margin, and rotates the corners back by −angle,
		/// giving a box aligned with the rotated frame. Corners run min-min, max-min, max-max,
		/// min-max in that frame, and angle 0 skips both rotations.
		/// </summary>
		public static Quad ComputeBoundingQuad(System.Collections.Generic.List<Point2D> points,double angle,double margin) {
				Point2D max = new Point2D(double.MinValue, double.MinValue);
				Point2D min = new Point2D(double.MaxValue, double.MaxValue);
				if (angle != 0d) {
					foreach (Point2D point in points) {
						Point2D rotated = PointConverter.Rotate(point, angle);
						max = PointConverter.Max(rotated, max);
						min = PointConverter.Min(rotated, min);
					}
				}
				else {
					foreach (Point2D point in points) {
						max = PointConverter.Max(point, max);
						min = PointConverter.Min(point, min);
					}
				}
				// margin is applied on every side, so width and height each grow by 2 × margin.
				min -= new Point2D(margin, margin);
				max += new Point2D(margin, margin);
				Point2D corner1 = new Point2D(min.X, min.Y);
				Point2D corner2 = new Point2D(max.X, min.Y);
				Point2D corner3 = new Point2D(max.X, max.Y);
				Point2D corner4 = new Point2D(min.X, max.Y);
				if (angle != 0d) {
					return new Quad(PointConverter.Rotate(corner1, -angle), PointConverter.Rotate(corner2, -angle), PointConverter.Rotate(corner3, -angle), PointConverter.Rotate(corner4, -angle));
				}
				return new Quad(corner1, corner2, corner3, corner4);
		}

		/// <summary>
		/// Scales each point about the origin by factor into a new list of the same length.
		/// </summary>
		public static System.Collections.Generic.List<Point2D> MultiplyIntPoints(System.Collections.Generic.List<Point2D> points,double factor) {
				System.Collections.Generic.List<Point2D> result = new System.Collections.Generic.List<Point2D>(points.Count);
				foreach (Point2D point in points) {
					result.Add(point * factor);
				}
				return result;
		}

		/// <summary>
		/// The products are doubles passed to the IntPoint constructor, which stores whole numbers,
		/// so the results stay on the integer grid; factor 0.5 on (3, 5) gives values near (1.5,
		/// 2.5) stored as integers.
		/// </summary>
		public static System.Collections.Generic.List<ClipperLib.IntPoint> MultiplyIntPoints(System.Collections.Generic.List<ClipperLib.IntPoint> points,double factor) {
				System.Collections.Generic.List<ClipperLib.IntPoint> result = new System.Collections.Generic.List<ClipperLib.IntPoint>(points.Count);
				foreach (ClipperLib.IntPoint point in points) {
					result.Add(new ClipperLib.IntPoint(point.X * factor, point.Y * factor));
				}
				return result;
		}

		/// <summary>
		/// Tracks the smallest and largest coordinates with PointConverter.Min and Max, starting
		/// from the double extremes, then widens by margin. With no points the starting values
		/// remain, giving an inverted box with min near double.MaxValue and max near
		/// double.MinValue.
		/// </summary>
		public static SpanBox ComputeBoundsD(System.Collections.Generic.List<Point2D> points,double margin) {
				Point2D max = new Point2D(double.MinValue, double.MinValue);
				Point2D min = new Point2D(double.MaxValue, double.MaxValue);
				foreach (Point2D point in points) {
					max = PointConverter.Max(point, max);
					min = PointConverter.Min(point, min);
				}
				min -= new Point2D(margin, margin);
				max += new Point2D(margin, margin);
				return new SpanBox(min, max);
		}

		/// <summary>
		/// Float version with the same starting extremes and margin handling.
		/// </summary>
		public static BoundingBox ComputeBoundsF(System.Collections.Generic.List<Vector2> points,float margin) {
				Vector2 max = new Vector2(float.MinValue, float.MinValue);
				Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
				foreach (Vector2 point in points) {
					max = PointConverter.Max(point, max);
					min = PointConverter.Min(point, min);
				}
				min -= new Vector2(margin, margin);
				max += new Vector2(margin, margin);
				return new BoundingBox(min, max);
		}

		/// <summary>
		/// Looks up Y at x by straight-line interpolation over points sorted by ascending X, and
		/// holds the first or last Y outside their X range. Empty input returns 0, and a single
		/// point returns its Y for any x.
		/// </summary>
		public static double InterpolateY(System.Collections.Generic.List<Point2D> points,double x) {
				if (points.Count == 0) {
					return 0d;
				}
				if (points.Count == 1) {
					return points[0].Y;
				}
				if (x <= points[0].X) {
					return points[0].Y;
				}
				if (x >= points[points.Count - 1].X) {
					return points[points.Count - 1].Y;
				}
				// The first interval with points[i].X ≤ x ≤ points[i+1].X is used, so for sorted
				// points a repeated X is never taken as a zero-width interval: the interval ending
				// at that X matches first, and x at or below points[0].X has already returned.
				for (int i = 0; i < points.Count - 1; i++) {
					int next = i + 1;
					if (x >= points[i].X) {
						if (x <= points[next].X) {
							double leftX = points[i].X;
							double rightX = points[next].X;
							double width;
							double leftY = points[i].Y;
							double rightY = points[next].Y;
							width = rightX - leftX;
							// Each end is weighted by the share of the interval on the other side
							// of x. Example: (0,0) and (2,10) at x = 0.5 give width 2, weights
							// 0.75 and 0.25, and a result of 2.5.
							return (rightX - x) / width * leftY + (x - leftX) / width * rightY;
						}
					}
				}
				// Reached only when no interval contains x, which sorted input never produces.
				return 0d;
		}

		/// <summary>
		/// Groups segments into chains by following shared ends: each chain starts from the first
		/// remaining segment and keeps taking the first remaining segment that touches its current
		/// end. The input list is consumed and is empty on return. Chains grow only forward from
		/// their first segment, so an open path whose first listed segment lies in its middle can
		/// come out split into more than one chain.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.List<EdgeKey>> ChainSegments(System.Collections.Generic.List<EdgeKey> segments) {
				EdgeKey next;
				System.Collections.Generic.List<EdgeKey> chain;
				System.Collections.Generic.List<System.Collections.Generic.List<EdgeKey>> chains = new System.Collections.Generic.List<System.Collections.Generic.List<EdgeKey>>();
				while (segments.Count > 0) {
					EdgeKey current = System.Linq.Enumerable.First<EdgeKey>(segments);
					chain = new System.Collections.Generic.List<EdgeKey>();
					chain.Add(current);
					segments.Remove(current);
					bool extending = true;
					while (extending) {
						// A candidate matches on either of its ends, so segments may be stored in
						// either direction.
						if (System.Linq.Enumerable.Count<EdgeKey>(System.Linq.Enumerable.Where<EdgeKey>(segments, candidate => candidate.First == current.Second || candidate.Second == current.Second)) > 0) {
							next = System.Linq.Enumerable.First<EdgeKey>(System.Linq.Enumerable.Where<EdgeKey>(segments, candidate => candidate.First == current.Second || candidate.Second == current.Second));
							segments.Remove(next);
							// A candidate attached by its Second end is flipped into a new
							// EdgeKey, so each link's First equals the previous link's Second.
							if (next.Second == current.Second) {
								next = new EdgeKey(next.Second, next.First);
							}
							chain.Add(next);
							current = next;
						}
						else {
							extending = false;
							chains.Add(chain);
						}
					}
				}
				return chains;
		}

		// Other names the callers use for the methods above.
		public static float SquareOrIntersectSegment(Vector2 start,Vector2 end,Vector2 point) => SquaredDistanceToSegment(start, end, point);

		/// <summary>
		/// Same arguments and result as TryAdjustTriangle, including the in-place update of corners
		/// when it returns true.
		/// </summary>
		public static bool BevelTriangle(float distance,Vector2[] corners,bool adjustFirst,bool adjustSecond,bool adjustThird) => TryAdjustTriangle(distance, corners, adjustFirst, adjustSecond, adjustThird);

		public static Point2D ClosestPoint(Point2D start,Point2D end,Point2D point) => ClosestPointOnSegment(start, end, point);

		/// <summary>
		/// Returns the clamped closest point on the segment, not the projection onto the infinite
		/// line.
		/// </summary>
		public static Vector2 ProjectOnLine(Vector2 start,Vector2 end,Vector2 point) => ClosestPointOnSegment(start, end, point);

		public static bool IsLeft(Point2D start,Point2D end,Point2D point) => IsLeftOf(start, end, point);

		// A slice segment keeps its direction when its face's outward normal lies to its right,
		// so outer outlines run counter-clockwise.
		public static bool IsPerpendicular(Vector2 start,Vector2 end,Vector2 point) => IsRightOf(start, end, point);

		public static double Interpolate(System.Collections.Generic.List<Point2D> points,double x) => InterpolateY(points, x);

		public static System.Collections.Generic.List<Vector2> TranslatePath(System.Collections.Generic.List<Vector2> points,Vector2 offset) => ShiftPoints(points, offset);

		/// <summary>
		/// distance is in polygon units; the 1000× grid scaling happens inside InflatePolygon,
		/// which keeps only the ring with the most vertices.
		/// </summary>
		public static System.Collections.Generic.List<Vector2> genOffsetedPoly(System.Collections.Generic.List<Vector2> polygon,float distance) => InflatePolygon(polygon, distance);

		/// <summary>
		/// Forwards to CreateCircleOffsets, returning count points on a circle of the given radius
		/// around center.
		/// </summary>
		public static System.Collections.Generic.List<Vector2> genRoundedCylinderContour(Vector2 center,float radius,int count,bool counterClockwise) => CreateCircleOffsets(center, radius, count, counterClockwise);

		/// <summary>
		/// Returns the same 'i', 'e', 'v' and 'o' codes as ClassifyPointInPolygon.
		/// </summary>
		public static char pointInPolygon(System.Collections.Generic.List<Vector2> polygon,Vector2 point) => ClassifyPointInPolygon(polygon, point);

}
