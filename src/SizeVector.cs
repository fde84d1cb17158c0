using System.Runtime.CompilerServices;

public struct SizeVector
{
	public float Y;

	public float X;

	public float Z;

	/// <summary>
	/// Arguments are taken as x, y, z, whatever the field declaration order.
	/// </summary>
	public SizeVector(float x, float y, float z)
	{
		Y = y;
		X = x;
		Z = z;
	}

	// Item1..Item3 name the values in argument order (x, y, z); Y..Z in field order (y, x, z).
	public float Item1 => X;

	public float Item2 => Y;

	public float Item3 => Z;

}
