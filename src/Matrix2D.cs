/// <summary>A 2x2 float matrix for row vectors (MathHelper.TransformBy).</summary>
public struct Matrix2D
{
	private float m11;

	private float m12;

	private float m21;

	private float m22;

	public Matrix2D(float m11, float m12, float m21, float m22)
	{
		this.m11 = m11;
		this.m12 = m12;
		this.m21 = m21;
		this.m22 = m22;
	}

	public float GetM11() => m11;

	public float GetM12() => m12;

	public float GetM21() => m21;

	public float GetM22() => m22;
}
