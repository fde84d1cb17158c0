/// <summary>Where a point lies against a polygon (Geometry2.ClassifyWindingOfPoint).</summary>
public enum WindingClass
{
	OnVertex,
	OnEdge,
	Inside,
	Outside
}
