/// <summary>How two closed contours lie against each other (Geometry2.ClassifyRegions).</summary>
public enum RegionRelation
{
	FirstInsideSecond,
	SecondInsideFirst,
	FirstIntersectsSecond,
	SecondIntersectsFirst,
	Overlapping,
	Disjoint
}
