/// <summary>A rotation as an angle in radians about a unit axis (Quaternion.ToAngleAxis).</summary>
public struct AngleAxis
{
	public double Angle;

	private Vector34 axis;

	public Vector34 GetAxis() => axis;

	public void SetAxis(Vector34 value) => axis = value;
}
