using System.Collections.Generic;

/// <summary>
/// Axis-parallel probe rays through a box. StartPoints[i] and EndPoints[i] form one ray, so both
/// lists must stay the same length and order.
/// </summary>
internal sealed class RayGrid
{
	public List<Vector33> StartPoints;

	public List<Vector33> EndPoints;

	private Vector33 min;

	private Vector33 max;

	private float spacing;

	public RayGrid(Vector33 min, Vector33 max, float spacing)
	{
		this.min = min;
		this.max = max;
		this.spacing = spacing;
		StartPoints = new List<Vector33>();
		EndPoints = new List<Vector33>();
		BuildRays();
	}

	private void BuildRays()
	{
		// Rays run at cell centres, half a spacing in from each face. For example, with a min of
		// 0, a max of 10 and a spacing of 2, the values are 1, 3, 5, 7 and 9. Spacing must be
		// positive, or the loops never end. Repeated float addition can
		// drift on long ranges.
		for (float num = min.Y + spacing / 2f; num <= max.Y - spacing / 2f; num += spacing)
		{
			for (float num2 = min.Z + spacing / 2f; num2 <= max.Z - spacing / 2f; num2 += spacing)
			{
				// Ends reach half a spacing beyond the box, so each ray starts and finishes
				// outside it.
				Vector33 item = new Vector33(min.X - spacing / 2f, num, num2);
				Vector33 item2 = new Vector33(max.X + spacing / 2f, num, num2);
				StartPoints.Add(item);
				EndPoints.Add(item2);
			}
		}
		// The second family runs along y, the third along z.
		for (float num3 = min.X + spacing / 2f; num3 <= max.X - spacing / 2f; num3 += spacing)
		{
			for (float num4 = min.Z + spacing / 2f; num4 <= max.Z - spacing / 2f; num4 += spacing)
			{
				Vector33 item3 = new Vector33(num3, min.Y - spacing / 2f, num4);
				Vector33 item4 = new Vector33(num3, max.Y + spacing / 2f, num4);
				StartPoints.Add(item3);
				EndPoints.Add(item4);
			}
		}
		for (float num5 = min.X + spacing / 2f; num5 <= max.X - spacing / 2f; num5 += spacing)
		{
			for (float num6 = min.Y + spacing / 2f; num6 <= max.Y - spacing / 2f; num6 += spacing)
			{
				Vector33 item5 = new Vector33(num5, num6, min.Z - spacing / 2f);
				Vector33 item6 = new Vector33(num5, num6, max.Z + spacing / 2f);
				StartPoints.Add(item5);
				EndPoints.Add(item6);
			}
		}
	}

	/// <summary>
	/// Both ends of each ray are transformed in place, keeping the pairs aligned.
	/// </summary>
	public void TransformRays(Matrix4 matrix)
	{
		for (int i = 0; i < StartPoints.Count; i++)
		{
			StartPoints[i] = Vector33.Transform(StartPoints[i], matrix);
			EndPoints[i] = Vector33.Transform(EndPoints[i], matrix);
		}
	}
}
