/// <summary>
/// A 4x4 transform of doubles, rows Row0..Row3 (rotation and scale in the first three, translation
/// in Row3), from which Matrix3x3 takes its 3x3 part.
/// </summary>
public struct Transform3D
{
	public Row Row0;

	public Row Row1;

	public Row Row2;

	public Row Row3;

	/// <summary>One row of four doubles.</summary>
	public struct Row
	{
		public double X;

		public double Y;

		public double Z;

		public double W;

		public Vector34 Xyz() => new Vector34(X, Y, Z);
	}
}
