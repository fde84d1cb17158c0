using System;

/// <summary>
/// A plane the move/rotate manipulator acts on instead of the selection: the plane cut tool's cut
/// plane through a model. Position is a point on the plane and Direction its normal; moves and
/// turns collect in a pending transform until ApplyTransform takes them into both.
/// </summary>
public sealed class GumballTarget
{
	public StlModel Target;

	public Vector33 Position;

	public Vector33 Direction;

	public GumballOptions Options = new GumballOptions(true, true, false, true);

	private Matrix4 pending = Matrix4.Identity;

	/// <summary>
	/// The normal is turned about z by the model's rotation in degrees, so the plane keeps its
	/// place on a turned model.
	/// </summary>
	public GumballTarget(StlModel target, Vector33 normal, Vector33 position, float rotationDegrees)
	{
		Target = target;
		Position = position;
		Direction = Vector33.TransformVector(normal, Matrix4.CreateRotationZ(rotationDegrees * (float)Math.PI / 180f));
	}

	public Vector33 Center => Position;

	public void Update(Vector33 position, Vector33 normal)
	{
		Position = position;
		Direction = normal;
	}

	/// <summary>
	/// The plane no longer belongs to a model; the cut tool removes a plane before it makes the
	/// next one.
	/// </summary>
	public void Remove()
	{
		Target = null;
	}

	public void Move(Vector33 delta)
	{
		pending = pending * Matrix4.CreateTranslation(delta);
	}

	/// <summary>
	/// Turns by x, y and z degrees about center.
	/// </summary>
	public void Rotate(float x, float y, float z, Vector33 center, bool unused)
	{
		float toRadians = (float)Math.PI / 180f;
		pending = pending * Matrix4.CreateTranslation(-center) * Matrix4.CreateRotationX(x * toRadians) * Matrix4.CreateRotationY(y * toRadians) * Matrix4.CreateRotationZ(z * toRadians) * Matrix4.CreateTranslation(center);
	}

	/// <summary>
	/// The moves and turns not yet applied; Matrix4.Zero when there are none.
	/// </summary>
	public Matrix4 GetTransform()
	{
		return pending == Matrix4.Identity ? Matrix4.Zero : pending;
	}

	public void ApplyTransform(Matrix4 transform)
	{
		Position = Vector33.Transform(Position, transform);
		Direction = Vector33.TransformVector(Direction, transform).Normalized();
		pending = Matrix4.Identity;
	}

	public Vector33 TransformPoint(Vector33 point)
	{
		return Vector33.Transform(point, pending);
	}

	public Vector33 GetPlanePoint(Vector33 position)
	{
		return TransformPoint(position);
	}

	public Vector33 GetPlaneNormal(Vector33 direction)
	{
		return Vector33.TransformVector(direction, pending).Normalized();
	}
}
