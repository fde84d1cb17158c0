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
}
