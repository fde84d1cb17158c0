 /// <summary>
 /// Pure geometry tests that share one tolerance. They clip a 2D segment against a circle,
 /// intersect a 3D ray with a plane, find the nearest point on a 3D segment, and test a 3D segment
 /// against a triangle by first hitting the triangle's plane and then checking barycentric
 /// coordinates.
 /// </summary>
 internal sealed class GeometryIntersections{
/// <summary>
/// Below this magnitude, a direction counts as parallel to a plane. Both plane tests read it, so
/// changing it affects each of them.
/// </summary>
public static float Epsilon = 0.0000001f ; 
public static IntersectionResult IntersectLineCircle (double radius , Point2D lineStart , Point2D lineEnd , Point2D center ) { 
Point2D direction ; 
double b , t2 ; 
Point2D offset ; 
double discriminant , t , t1 ; 
var delta = lineEnd - lineStart ; 

direction = delta . Normalized  () ; 
offset = lineStart - center ; 
double root , length ; 
bool hasFirst ; 
// This solves |offset + t·direction|² = r² with a unit direction, so t is a distance along the
// segment. Example: r=1, circle at the origin, segment (-2,0)→(2,0) gives c=3, b=-2, discriminant
// 1, and t=1 and 3, which lie inside length 4, so the hits are (-1,0) and (1,0).
double c = Point2D . Dot (offset , offset ) - radius * radius ; 
b = Point2D . Dot (direction , offset ) ; 
discriminant = b * b - c ; 
if (discriminant < 0.0 ) {
return new IntersectionResult (0 ) ; }

// A tangent line touches the circle at one point, which counts only if it lies on the segment.
if (discriminant == 0.0 ) {
t = -b ; 
delta = lineEnd - lineStart ; 
var segmentLength = delta . Length  () ; 
if (t >= 0.0 && t <= segmentLength ) {
return new IntersectionResult (1 , lineStart + t * direction ) ; }

return new IntersectionResult (0 ) ; }

root = System . Math . Sqrt (discriminant ) ; 
t1 = -b - root ; 
t2 = -b + root ; 
delta = lineEnd - lineStart ; 
length = delta . Length  () ; 
var result = new IntersectionResult (0 ) ; 
hasFirst = false ; 
// Start takes the first in-range hit, so a lone hit at t2 lands in Start, not End.
if (t1 >= 0.0 && t1 <= length ) {
hasFirst = true ; 
result . Type = result . Type + 1   ; result . Start = lineStart + t1 * direction ; }

if (t2 >= 0.0 && t2 <= length ) {
result . Type = result . Type + 1   ; if (hasFirst ) {
result . End = lineStart + t2 * direction ; }
else {
result . Start = lineStart + t2 * direction ; }
}

return result ; }

public static Vector33 IntersectRayPlane (Frame ray , Vector33 normal , Vector33 planePoint ) { 
float denominator ; 
float startDot = Vector33 . Dot (ray . GetStart  () , normal ) ; 
denominator = Vector33 . Dot (ray . GetSize  () , normal ) ; 
float planeOffset = -1.0F * Vector33 . Dot (normal , planePoint ) ; 
if (System . Math . Abs  (denominator ) < Epsilon ) {
return default (Vector33 ); }

// The distance is not clamped, so points behind the start, or beyond one GetSize step, are
// returned too.
float distance = -(startDot + planeOffset ) / denominator ; 
return ray . GetStart  () + distance * ray . GetSize  () ; }

public static Vector33 ClosestPointOnSegment (Vector33 start , Vector33 end , Vector33 point ) { 
var segment = new Vector33 (end - start ) ; 
// t is the projection of the point onto the segment as a fraction of its length. It is clamped to
// the endpoints below.
var t = -1.0F * Vector33 . Dot (start - point , end - start ) / segment . LengthSquared  () ; 
if (t > 1.0F ) {
return end ; }

if (t < 0.0F ) {
return start ; }

return start + (end - start ) * t ; }

public static bool IntersectsTriangle (Vector33 segmentStart , Vector33 segmentEnd , Vector33 vertex0 , Vector33 vertex1 , Vector33 vertex2 , Vector33 normal ) { 
var edge1 = vertex1 - vertex0 ; 
var edge2 = vertex2 - vertex0 ; 
float edge12 , s , t ; 
var segment = segmentEnd - segmentStart ; 
float denominator , fraction , edge11 , edge22 , w1 , w2 , det ; 
Vector33 toStart = segmentStart - vertex0 ; 
float numerator = -1.0F * Vector33 . Dot (toStart , normal ) ; 
denominator = Vector33 . Dot (normal , segment ) ; 
if (System . Math . Abs  (denominator ) < Epsilon ) {
return false; }

// A fraction inside [0,1] means the plane is crossed between the two segment ends.
fraction = numerator / denominator ; 
if (fraction > 1.0F || fraction < 0.0F ) {
return false; }

var hit = segmentStart + fraction * segment ; 
edge11 = Vector33 . Dot (edge1 , edge1 ) ; 
edge12 = Vector33 . Dot (edge1 , edge2 ) ; 
edge22 = Vector33 . Dot (edge2 , edge2 ) ; 
Vector33 w = hit - vertex0 ; 
w1 = Vector33 . Dot (w , edge1 ) ; 
w2 = Vector33 . Dot (w , edge2 ) ; 
det = edge12 * edge12 - edge11 * edge22 ; 
// These are barycentric weights along edge1 and edge2. Example: triangle (0,0,0),(1,0,0),(0,1,0),
// with a hit at (0.2,0.2,0), gives det=-1 and s=t=0.2, so the hit is inside.
s = (edge12 * w2 - edge22 * w1 ) / det ; 
t = (edge12 * w1 - edge11 * w2 ) / det ; 
if (s < 0.0 || s > 1.0 ) {
return false; }

if (t < 0.0 || s + t > 1.0 ) {
return false; }

return true; }}
