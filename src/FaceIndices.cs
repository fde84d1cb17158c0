using System;

/// <summary>
/// Three integers of one triangle: its vertex indices, or the neighbouring triangles across its
/// edges, or a grid cell. Callers read them by index or as A, B and C.
/// </summary>
public struct FaceIndices : IEquatable<FaceIndices>
{
	public int A;

	public int B;

	public int C;

	public FaceIndices(int value)
	{
		A = value;
		B = value;
		C = value;
	}

	public FaceIndices(int a, int b, int c)
	{
		A = a;
		B = b;
		C = c;
	}

	public int this[int index]
	{
		get => index == 0 ? A : index == 1 ? B : index == 2 ? C : throw new IndexOutOfRangeException();
		set
		{
			if (index == 0) A = value;
			else if (index == 1) B = value;
			else if (index == 2) C = value;
			else throw new IndexOutOfRangeException();
		}
	}

	public bool Equals(FaceIndices other) => A == other.A && B == other.B && C == other.C;

	public override bool Equals(object obj) => obj is FaceIndices other && Equals(other);

	public override int GetHashCode() => (A * 397 ^ B) * 397 ^ C;
}
