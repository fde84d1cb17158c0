/*
 * Bins one group's vertices into a cubic grid of summed values, and separately picks a positive
 * area value for that group. Both methods read arrays index-aligned with a group-index array and
 * leave their results in public fields (Grid, BestValue, BestIndex).
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

[FlagAttribute((byte)1)]
[FlagAttribute2((byte)0)]
internal sealed class BeamGridSampler
{
	public int GroupId;

	public float SampleRadius;

	public int SampleCount;

	public float MaxDistance;

	public BoundingBox2 GridSetup;

	public bool IsValid;

	public bool IsSampled;

	public bool IsFinished;

	public float[,,] Grid;

	public Matrix4 SampleMode = Matrix4.IdentityMatrix;

	public float SearchLimit = 3.4028235E+38f;

	public Vector33 MinBounds = new Vector33(3.4028235E+38f);

	public Vector33 MaxBounds = new Vector33(-3.4028235E+38f);

	public Vector33[] Corners = new Vector33[8];

	public float BestValue = -1f;

	public int BestIndex = -1;

	public BeamGridSampler(int groupId)
	{
		GroupId = groupId;
	}

	/// <summary>
	/// The grid is allocated on the first call and zeroed on later calls, so each call replaces the
	/// previous sums. Only entries whose meshIndex equals GroupId and whose coordinates are all
	/// non-NaN are added.
	/// </summary>
	public void Accumulate(int axis, int[] meshIndex, Vector33[] vertices, float[] values, float segments)
	{
		if (Grid == null)
		{
			Grid = new float[axis, axis, axis];
		}
		else
		{
			for (int i = 0; i < axis; i++)
			{
				for (int j = 0; j < axis; j++)
				{
					for (int k = 0; k < axis; k++)
					{
						Grid[i, j, k] = 0f;
					}
				}
			}
		}
		for (int l = 0; l < meshIndex.Length; l++)
		{
			if (meshIndex[l] != GroupId)
			{
				continue;
			}
			Vector33 val = vertices[l];
			if (!float.IsNaN(val.Z) && !float.IsNaN(val.X) && !float.IsNaN(val.Y))
			{
				// Coordinates are shifted by one before scaling: with segments 4 and axis 8, X = 0
				// gives cell 4, and X = 1 gives 8, which is clamped to 7.
				int num = Math.Min((int)((val.X + 1f) * segments), axis - 1);
				int num2 = Math.Min((int)((val.Y + 1f) * segments), axis - 1);
				int num3 = Math.Min((int)((val.Z + 1f) * segments), axis - 1);
				float[,,] obj = Grid;
				int num4 = num;
				int num5 = num2;
				int num6 = num3;
				obj[num4, num5, num6] = obj[num4, num5, num6] + values[l];
			}
		}
	}

	public void FindBestCandidate(int[] faceIndex, float[] areaValues)
	{
		Stopwatch stopwatch = new Stopwatch();
		stopwatch.Start();
		float bestValue = -1f;
		int bestIndex = -1;
		List<float> list = new List<float>();
		for (int i = 0; i < faceIndex.Length; i++)
		{
			// Values already set aside as near-equal (within 1e-05) are skipped. When a later
			// value nearly equals the current candidate, that value is set aside, the candidate is
			// cleared and the loop index is reset. BestValue stays -1 if no candidate remains.
			if (faceIndex[i] != GroupId || areaValues[i] <= 0f || list.Exists(v => MathHelper.ApproxEqualWithin(v, areaValues[i], 1e-05f)))
			{
				continue;
			}
			if (bestValue == -1f)
			{
				bestValue = areaValues[i];
				bestIndex = i;
				continue;
			}
			if (MathHelper.ApproxEqualWithin(bestValue, areaValues[i], 1e-05f))
			{
				list.Add(bestValue);
				bestValue = -1f;
				bestIndex = i;
				i = 0;
			}
		}
		stopwatch.Stop();
		DrawHub.WriteDebugTimed(StringTable.lkx(-1394790645), stopwatch);
		BestValue = bestValue;
		BestIndex = bestIndex;
	}
}
