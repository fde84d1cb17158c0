// Stand-in for geometry3Sharp's MathUtil (namespace g3): the clamp and three-value min/max that
// src/DensitySource.cs calls.
namespace g3
{
	public static class MathUtil
	{
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

		public static double Min(double a, double b, double c) => System.Math.Min(a, System.Math.Min(b, c));

		public static double Max(double a, double b, double c) => System.Math.Max(a, System.Math.Max(b, c));
	}
}
