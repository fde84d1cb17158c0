/*
 * Finds where to put a footprint so it avoids other footprints, preferring spots near an anchor.
 * The constructor centres Current at the origin and picks the anchor from the placement mode.
 * Arrange inflates Current by the spacing and tries the mode's anchor position. If that overlaps
 * any box, it searches positions aligned to the other boxes' corners and edge midpoints. Current
 * is moved to the chosen point, which is also returned.
 */
using System.Collections.Generic;
using System.Linq;
using MiteZa.code;

internal sealed class PlacementSolver2
{
	public BoundingBox Current;

	public BoundingBox Reference;

	public List<BoundingBox> Others;

	public Vector2 Anchor;

	public ImportPartPlacement Placement;

	public float Spacing;

	/// <summary>
	/// Center anchors at the origin, and the four auto-arrange modes anchor at corners 0 to 3 of
	/// the static footprint; any other mode leaves Anchor at its default.
	/// </summary>
	public PlacementSolver2(BoundingBox footprintToMove, List<BoundingBox> others, BoundingBox footprintStatic, ImportPartPlacement placement, float expandPaddingMM)
	{
		Others = others;
		this.Current = footprintToMove;
		this.Current.MoveCenterTo(Vector2.Origin);
		this.Reference = footprintStatic;
		this.Spacing = expandPaddingMM;
		this.Placement = placement;
		if (placement == ImportPartPlacement.Center)
		{
			this.Anchor = Vector2.Origin;
		}
		else if (placement == ImportPartPlacement.AutoArrangeBottomLeft)
		{
			this.Anchor = footprintStatic.Corners[0];
		}
		else if (placement == ImportPartPlacement.AutoArrangeBottomRight)
		{
			this.Anchor = footprintStatic.Corners[1];
		}
		else if (placement == ImportPartPlacement.AutoArrangeTopRight)
		{
			this.Anchor = footprintStatic.Corners[2];
		}
		else if (placement == ImportPartPlacement.AutoArrangeTopLeft)
		{
			this.Anchor = footprintStatic.Corners[3];
		}
	}

	/// <summary>
	/// Returns the origin for any mode other than these five.
	/// </summary>
	public Vector2 ComputeAnchorPoint()
	{
		Vector2 result = Vector2.Origin;
		if (Placement == ImportPartPlacement.Center)
		{
			result = Current.MoveCenterTo(Anchor);
		}
		else if (Placement == ImportPartPlacement.AutoArrangeBottomLeft)
		{
			result = Current.GetQuadrantCenter(Anchor, 0);
		}
		else if (Placement == ImportPartPlacement.AutoArrangeBottomRight)
		{
			result = Current.GetQuadrantCenter(Anchor, 1);
		}
		else if (Placement == ImportPartPlacement.AutoArrangeTopRight)
		{
			result = Current.GetQuadrantCenter(Anchor, 2);
		}
		else if (Placement == ImportPartPlacement.AutoArrangeTopLeft)
		{
			result = Current.GetQuadrantCenter(Anchor, 3);
		}
		return result;
	}

	public Vector2 Arrange()
	{
		// Spacing is added before any overlap test, so boxes closer than the spacing count as
		// overlapping.
		Current.Inflate(Spacing);
		Vector2 result = ComputeAnchorPoint();
		if (Others.Count == 0 || Others.Where((BoundingBox a) => a.Overlaps(Current, 0.001f)).Count() == 0)
		{
			return result;
		}
		// Two best-so-far records are kept, one for positions where Current contains Reference and
		// one for the rest; the first kind wins whenever any exists, even if it is farther from
		// Anchor.
		float num = float.MaxValue;
		Vector2 x = new Vector2(float.MaxValue);
		bool flag = false;
		float num2 = float.MaxValue;
		Vector2 z2 = new Vector2(float.MaxValue);
		bool flag2 = false;
		foreach (BoundingBox other in Others)
		{
			List<Vector2> list = new List<Vector2>();
			list.AddRange(other.Corners);
			list.AddRange(other.EdgeMidpoints);
			foreach (Vector2 item in list)
			{
				for (int i = 0; i < Current.Corners.Count; i++)
				{
					// The return value is ignored; the checks below read Current's position after
					// this call.
					Current.GetQuadrantCenter(item, i);
					if (Others.Where((BoundingBox a) => a.Overlaps(Current, 0.001f)).Count() != 0)
					{
						continue;
					}
					if (Current.Contains(Reference))
					{
						// Within each kind the candidate nearest Anchor wins, so centres at
						// distances 5 and 1.41 keep the 1.41 one; ties keep the first found.
						float num3 = (Anchor - Current.Center).Length();
						if (num3 < num)
						{
							num = num3;
							flag = true;
							x = Current.Center;
						}
						continue;
					}
					float num4 = (Anchor - Current.Center).Length();
					if (num4 < num2)
					{
						num2 = num4;
						flag2 = true;
						z2 = Current.Center;
					}
				}
			}
		}
		if (flag)
		{
			result = new Vector2(x.X, x.Y);
		}
		else if (flag2)
		{
			// With no overlap-free candidate, result keeps the initial anchor position.
			result = new Vector2(z2.X, z2.Y);
		}
		Current.MoveCenterTo(Vector2.Origin);
		// Recentring at the origin before translating leaves Current centred at result.
		Current.Translate(result);
		return result;
	}
}
