/*
 * Cuts a triangle mesh with a plane. SlicePlane holds the plane as an origin, a normal and a
 * cached offset (origin · normal), and answers projection, distance and edge-hit queries.
 * TriangleSplitter.SplitTriangles loops over the mesh's faces, classifies each with
 * GeometryQueries and splits cut faces at the points found by SlicePlane.IntersectSegment. It
 * sorts whole and split triangles into greenItems (positive side) and redItems and records cut
 * edges as CutEdge markers. The two lists become two new SurfaceMesh objects moved apart along the
 * normal.
 */
using System;

public struct SlicePlane{
	private Vector33 origin;
	/// <summary>
	/// Dot of origin and normal, set in the constructor. SetOrigin and SetNormal leave it
	/// unchanged, so after them SignedDistance, IntersectLine and IntersectRay still use the old
	/// offset while ProjectParameter, ProjectPoint and IntersectSegment use the new origin.
	/// </summary>
	private float planeOffset;
	private Vector33 normal;
	private bool flipped;
	private bool clipped;
	private float tolerance;
	public SkiaSharp.SKColor HighlightColor;

	public SlicePlane(Vector33 planeNormal, Vector33 planeOrigin){
		SetNormal(planeNormal);
		SetOrigin(planeOrigin);
		SetPlaneOffset(Vector33.Dot(planeOrigin, planeNormal));
		SetClipped(false);
		SetFlipped(false);
		HighlightColor = SkiaSharp.SKColors.HotPink;
		SetTolerance(2f);
	}

	public readonly Vector33 GetOrigin() => this.origin;
	public void SetOrigin(Vector33 value) => origin = value;
	public readonly float GetPlaneOffset() => this.planeOffset;
	public void SetPlaneOffset(float value) => planeOffset = value;
	public readonly Vector33 GetNormal() => this.normal;
	public void SetNormal(Vector33 value) => normal = value;
	public readonly bool IsFlipped() => this.flipped;
	public void SetFlipped(bool value) => flipped = value;
	public readonly bool IsClipped() => this.clipped;
	public void SetClipped(bool value) => clipped = value;
	public readonly float GetTolerance() => this.tolerance;
	public void SetTolerance(float value) => tolerance = value;

	/// <summary>
	/// Signed distance from origin along the normal, scaled by the normal's length; it equals
	/// SignedDistance while the offset still matches origin.
	/// </summary>
	public float ProjectParameter(Vector33 point){
		return Vector33.Dot(Vector33.Subtract(point, this.GetOrigin()), this.GetNormal());
	}

	/// <summary>
	/// Subtracts normal times the projected parameter, which lands on the plane only for a unit
	/// normal. Normal (0,0,1), origin (0,0,5) and point (1,2,9) give n=4 and (1,2,5).
	/// </summary>
	public Vector33 ProjectPoint(Vector33 point){
		var n = Vector33.Dot(Vector33.Subtract(point, this.GetOrigin()), this.GetNormal());
		return point - this.GetNormal() * n;
	}

	/// <summary>
	/// Uses the cached offset rather than origin; the result is positive on the side the normal
	/// points to.
	/// </summary>
	public float SignedDistance(Vector33 point){
		return Vector33.Dot(point, this.GetNormal()) - this.GetPlaneOffset();
	}

	/// <summary>
	/// Returns the parameter t along line.GetSize() from line.GetStart(), or -1. Only directions
	/// pointing against the normal (l &lt; 0) count, so parallel or same-way directions give -1.
	/// With start z=10, size (0,0,-2), normal (0,0,1) and offset 4, l=-2 and m=10, so
	/// t=(4-10)/-2=3.
	/// </summary>
	public float IntersectLine(Frame line){
		float n = -1;
		var l = Vector33.Dot(line.GetSize(), this.GetNormal());
		var m = Vector33.Dot(line.GetStart(), this.GetNormal());
		if(l >= 0)
			return -1;
		var segHit = (this.GetPlaneOffset() - m)/ l;
		return (segHit >= 0f) ? segHit : n;
	}

	/// <summary>
	/// Returns the fraction along start→end, strictly between 0 and 1, so a hit exactly at an
	/// endpoint or beyond one gives -1. With normal (0,0,1), origin z=5, start z=0 and end z=10,
	/// dir=10 and t=5/10=0.5.
	/// </summary>
	public float IntersectSegment(Vector33 start, Vector33 end){
		var dir = Vector33.Dot(end-start, this.GetNormal());
		if(dir == 0)
			return -1;
		var segHit = Vector33.Dot(this.GetOrigin() - start, this.GetNormal())/(dir);
		return (segHit > 0) && (segHit < 1) ? segHit : -1;
	}

	/// <summary>
	/// Accepts either direction, unlike IntersectLine. Only a parallel ray (nd == 0) or a hit
	/// behind the start (t &lt; 0) gives -1.
	/// </summary>
	public float IntersectRay(Frame ray){
		var nd = Vector33.Dot(ray.GetSize(), this.GetNormal());
		
		var nhp0 = Vector33.Dot(ray.GetStart(), this.GetNormal());
		if(nd == 0)
			return -1;
		var segHit = (this.GetPlaneOffset() - nhp0) / nd;
		return (segHit >= 0f) ? segHit : -1;
	} 

	/// <summary>
	/// Both vectors are perpendicular to the normal, giving two in-plane directions. For normal
	/// (0,0,1) they are (0,-1,0) and (-1,0,0), and a normal along UnitX makes both zero.
	/// </summary>
	public System.Tuple<Vector33, Vector33> GetPlaneEndpoints(){
		var dir =  Vector33.Cross(Vector33.UnitX, this.GetNormal());
		var perpA = Vector33.Cross(dir, this.GetNormal());
		return new System.Tuple<Vector33, Vector33>(dir, perpA);
	} 

}


/// <summary>
/// Sorts each mesh triangle into one of two lists by the plane side it lies on. Cut triangles are
/// re-triangulated, and every cut edge is recorded in markers.
/// </summary>
internal sealed class TriangleSplitter{
	/// <summary>
	/// Side tests compare Dot(p - planePoint, planeNormal) with 0 directly, while cut points come
	/// from a SlicePlane built from the same point and normal.
	/// </summary>
	public static SplitResult SplitTriangles(StlModel model, Vector33 planePoint, Vector33 planeNormal, SurfaceMesh mesh, bool flag){
		var result = new SplitResult();
		result.selectedRun = mesh;
		result.startPoint = planeNormal;
		result.endPoint = planePoint;

		var plane = new SlicePlane(planeNormal, planePoint);
		for(var i = 0; i < mesh.GetTriangleCount(); i++){
			var segment = mesh.GetWorldTriangle(i);
			// The triangle's corners are rewritten from GetWorldVertices through the face's vertex
			// indices, so the edge numbers j used in the two-edge case refer to the same corners
			// as GetVertex0..2.
			segment.SetVertex0(mesh.GetWorldVertices()[mesh.GetFaces()[i].Vertices[0]]);
			segment.SetVertex1(mesh.GetWorldVertices()[mesh.GetFaces()[i].Vertices[1]]);
			segment.SetVertex2(mesh.GetWorldVertices()[mesh.GetFaces()[i].Vertices[2]]);

			// With a flag set, IsAlongZ, IsPlanar and IsSkewed are tested in that order to pick
			// how the triangle is handled.
			var frontClass = GeometryQueries.ClassifyTriangleAgainstPlane(segment, plane);
			//the plane does not cut the triangle
			if(!frontClass.HasFlag){
				// A value of exactly 0 (on the plane) goes to redItems, the same tie rule used for the
				// split pieces below.
				if(Vector33.Dot(segment.GetVertex0() - planePoint, planeNormal) > 0){
					result.greenItems.Add(segment);
				}
				else{
					result.redItems.Add(segment);
				}
				continue;
			}

			var splits = new System.Collections.Generic.List<Triangle2>(3);

			// When IsAlongZ holds, splits stays empty, so the triangle goes to neither list.
			if(!frontClass.IsAlongZ()){
				if(frontClass.IsPlanar()){
					// A planar triangle is sorted whole by its GetCenter point, and 0 goes to
					// redItems.
					if(Vector33.Dot(segment.GetCenter() - planePoint, planeNormal) > 0f){
						result.greenItems.Add(segment);
					}
					else{
						result.redItems.Add(segment);
					}
				}
				else if(frontClass.IsSkewed()){
					// Only the first zero component among X, Y, Z is used. X zero cuts edge 1→2
					// against vertex 0, Y zero cuts 0→2 against vertex 1, and Z zero cuts 0→1
					// against vertex 2. Each gives two triangles and a CutEdge with
					// SecondEdgeIndex -1.
					var upDown = frontClass.X == 0;
					var leftRight = frontClass.Y == 0;
					var leftRight2 = frontClass.Z == 0;
					if(upDown){
						var hitPoint = plane.IntersectSegment(segment.GetVertex1(), segment.GetVertex2());
						if(hitPoint != -1){
							var h1 = segment.GetVertex1() + ((segment.GetVertex2() - segment.GetVertex1()) * hitPoint);
							var ip = new CutEdge(PointConverter.ToDoubleVector(h1), PointConverter.ToDoubleVector(segment.GetVertex0()));
							ip.TriangleIndex = i;
							ip.FirstEdgeIndex = 1;
							// Neighbors is indexed by the same edge numbers as FirstEdgeIndex.
							ip.FirstNeighbor = mesh.GetFaces()[i].Neighbors[ip.FirstEdgeIndex];
							ip.SecondEdgeIndex = -1;
							result.markers.Add(ip);
							splits.Add(new Triangle2(segment.GetVertex0(), segment.GetVertex1(), h1));
							splits.Add(new Triangle2(segment.GetVertex0(), h1, segment.GetVertex2()));
						}
					}
					else if(leftRight){
						var hitPoint = plane.IntersectSegment(segment.GetVertex0(), segment.GetVertex2());
						if(hitPoint != -1){
							var h2 = segment.GetVertex0() + ((segment.GetVertex2() - segment.GetVertex0()) * hitPoint);

							var ip = new CutEdge(PointConverter.ToDoubleVector(h2), PointConverter.ToDoubleVector(segment.GetVertex1()));
							ip.TriangleIndex = i;
							ip.FirstEdgeIndex = 2;
							ip.FirstNeighbor = mesh.GetFaces()[i].Neighbors[ip.FirstEdgeIndex];
							ip.SecondEdgeIndex = -1;
							result.markers.Add(ip);

							splits.Add(new Triangle2(segment.GetVertex0(), segment.GetVertex1(), h2));
							splits.Add(new Triangle2(segment.GetVertex1(), segment.GetVertex2(), h2));
						}
					}
					else if(leftRight2){
						var hitPoint = plane.IntersectSegment(segment.GetVertex0(), segment.GetVertex1());
						if(hitPoint != -1){
							var h3 = segment.GetVertex0() + (segment.GetVertex1() - segment.GetVertex0()) * hitPoint;

							var ip = new CutEdge(PointConverter.ToDoubleVector(h3), PointConverter.ToDoubleVector(segment.GetVertex2()));
							ip.TriangleIndex = i;
							ip.FirstEdgeIndex = 0;
							ip.FirstNeighbor = mesh.GetFaces()[i].Neighbors[ip.FirstEdgeIndex];
							ip.SecondEdgeIndex = -1;
							result.markers.Add(ip);

							splits.Add(new Triangle2(segment.GetVertex0(), h3, segment.GetVertex2()));
							splits.Add(new Triangle2(segment.GetVertex1(), segment.GetVertex2(), h3));
						}
					}
				}
				else{
					// General case: two edges are cut. Edge j runs from vertex j to vertex
					// (j+1)%3, so j=0 is 0→1, j=1 is 1→2 and j=2 is 2→0. The first hit fills
					// StartPoint/FirstEdgeIndex and the second fills EndPoint/SecondEdgeIndex.
					var first = new CutEdge(Vector34.Zero, Vector34.Zero);
					// startIndex counts the triangles that take the two-edge path.
					result.startIndex++;
					for(var j = 0; j < 3; j++){
						var k = (j == 2) ? 0 : j+1;

						var p0 = mesh.GetWorldVertices()[mesh.GetFaces()[i].Vertices[j]];
						var p1 = mesh.GetWorldVertices()[mesh.GetFaces()[i].Vertices[k]];
						var hitPoint = plane.IntersectSegment(p0, p1);

						// Because j runs 0, 1, 2, the first hit always has the smaller edge index.
						if(hitPoint != -1){
							var h = p0 + ((p1 - p0) * hitPoint);

							// The first hit is stored while FirstNeighbor is still -1; a marker is
							// added only once a second hit fills the end.
							if(first.FirstNeighbor == -1){
								first.TriangleIndex = i;
								first.FirstNeighbor = mesh.GetFaces()[i].Neighbors[j];
								first.StartPoint = new Vector34(h.X, h.Y, h.Z);
								first.FirstEdgeIndex = j; //number of involved point
							}
							else{
								first.SecondNeighbor = mesh.GetFaces()[i].Neighbors[j];
								first.EndPoint = new Vector34(h.X, h.Y, h.Z);
								first.SecondEdgeIndex = j; //number of involved point
								result.markers.Add(first);
							}
						}
					}
					// An index sum of 1 means edges 0 and 1 are cut, isolating vertex 1. A sum of
					// 3 means edges 1 and 2, isolating vertex 2, and otherwise the sum is 2 (edges
					// 0 and 2, isolating vertex 0). Reverse is applied so that the triangles below are
					// built from a fixed point order.
					if(first.FirstEdgeIndex + first.SecondEdgeIndex == 1){
						if(first.FirstEdgeIndex == 1)
							first.Reverse();

						//new triangles
						splits.Add(new Triangle2(PointConverter.ToFloat(first.StartPoint), segment.GetVertex1(), PointConverter.ToFloat(first.EndPoint)));
						// StartPoint lies on edge 0→1 and EndPoint on 1→2, so the previous
						// triangle holds vertex 1 alone. This triangle and the next cover vertices
						// 0 and 2, split along the vertex 0 to EndPoint diagonal.
						splits.Add(new Triangle2(segment.GetVertex0(), PointConverter.ToFloat(first.StartPoint), PointConverter.ToFloat(first.EndPoint)));
						splits.Add(new Triangle2(segment.GetVertex0(), PointConverter.ToFloat(first.EndPoint), segment.GetVertex2()));
					}
					else if(first.FirstEdgeIndex + first.SecondEdgeIndex == 3){
						if(first.FirstEdgeIndex == 2)
							first.Reverse();

						//new triangles
						splits.Add(new Triangle2(PointConverter.ToFloat(first.StartPoint), segment.GetVertex2(), PointConverter.ToFloat(first.EndPoint)));
						// StartPoint lies on edge 1→2 and EndPoint on 2→0, so the previous
						// triangle holds vertex 2 alone. This triangle and the next cover vertices
						// 0 and 1.
						splits.Add(new Triangle2(segment.GetVertex0(), PointConverter.ToFloat(first.StartPoint), PointConverter.ToFloat(first.EndPoint)));
						splits.Add(new Triangle2(segment.GetVertex0(), segment.GetVertex1(), PointConverter.ToFloat(first.StartPoint)));
					}
					else{
						if(first.FirstEdgeIndex == 2)
						{
							first.Reverse();
						}
						// StartPoint lies on edge 0→1 and EndPoint on 2→0, so this triangle holds
						// vertex 0 alone and the next two cover vertices 1 and 2.
						splits.Add(new Triangle2(segment.GetVertex0(), PointConverter.ToFloat(first.StartPoint), PointConverter.ToFloat(first.EndPoint)));
						splits.Add(new Triangle2(PointConverter.ToFloat(first.StartPoint), segment.GetVertex1(), segment.GetVertex2()));
						splits.Add(new Triangle2(PointConverter.ToFloat(first.EndPoint), PointConverter.ToFloat(first.StartPoint), segment.GetVertex2()));
					}
				}
			}

			//put new ones to list
			foreach(var seg in splits){
				// Each piece is sorted by its own GetCenter point with the same tie rule, so the
				// pieces of one triangle can land in different lists.
				if(Vector33.Dot(seg.GetCenter() - planePoint, planeNormal) > 0f){
					result.greenItems.Add(seg);
				}
				else{
					result.redItems.Add(seg);
				}
			}
		}

		// Both halves reuse the source mesh's GetColor value.
		var n0 = new SurfaceMesh(result.selectedRun.GetColor(), result.greenItems);
		var n1 = new SurfaceMesh(result.selectedRun.GetColor(), result.redItems);
		// n0 (green) moves +GridSizeMm/2 along the normal and n1 moves −GridSizeMm/2. With a unit
		// normal and GridSizeMm 10 that is +5 and −5, a gap of 10.
		n0.AppendTransform(Matrix4.CreateTranslation(planeNormal * Workspace.GetSettings().GridSizeMm / 2f));
		n1.AppendTransform(Matrix4.CreateTranslation(planeNormal * Workspace.GetSettings().GridSizeMm / -2f));
		result.runs.Add(n0);
		result.runs.Add(n1);
		return result;
	}
}
