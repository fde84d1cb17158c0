using System;

internal sealed class LineClipper2
{
	public Bounds Bounds;

	private int lastX;

	private int lastY;

	private int lastCode;

	private bool clipEnabled;

	public LineClipper2()
	{
		Bounds = new Bounds(0, 0, 0, 0);
		lastX = 0;
		lastY = 0;
		lastCode = 0;
		clipEnabled = false;
	}

	/// <summary>
	/// Example: MulDiv(5, 3, 2) is 7.5, which rounds to 8.
	/// </summary>
	private int MulDiv(double value, double numerator, double denominator)
	{
		return RoundToInt(value * numerator / denominator);
	}

	public int ScaleToPixels(double value)
	{
		return RoundToInt(value * ByteConverter.SubpixelScale);
	}

	/// <summary>
	/// Rounds half away from zero: 2.5 gives 3, -2.5 gives -3, and -2.4 gives -2.
	/// </summary>
	public static int RoundToInt(double value)
	{
		double rounded;
		if (value < 0.0)
		{
			rounded = value - 0.5;
		}
		else
		{
			rounded = value + 0.5;
		}
		return (int)rounded;
	}

	public void Deactivate()
	{
		clipEnabled = false;
	}

	public void SetBounds(int x1, int y1, int x2, int y2)
	{
		Bounds = new Bounds(x1, y1, x2, y2);
		Bounds.Normalize();
		clipEnabled = true;
	}

	/// <summary>
	/// lastCode is refreshed only while clipping is on, so call SetBounds before MoveTo or the
	/// first TrackPoint compares against a stale code.
	/// </summary>
	public void MoveTo(int x, int y)
	{
		lastX = x;
		lastY = y;
		if (clipEnabled)
		{
			lastCode = LineClipper.ComputeOutCode(x, y, Bounds);
		}
	}

	/// <summary>
	/// Only bits 8 and 2 count here, the limits at minY and maxY. A segment with both ends past the
	/// same one is skipped; otherwise each end past a limit is moved to where the line crosses it.
	/// </summary>
	private void DrawClipped(ILineCanvas canvas, int x1, int y1, int x2, int y2, int code1, int code2)
	{
		code1 &= 0xA;
		code2 &= 0xA;
		if ((code1 | code2) == 0)
		{
			canvas.Line(x1, y1, x2, y2);
			return;
		}
		if (code1 == code2)
		{
			return;
		}
		int startX = x1;
		int startY = y1;
		int endX = x2;
		int endY = y2;
		if ((code1 & 8) != 0)
		{
			startX = x1 + MulDiv(Bounds.minY - y1, x2 - x1, y2 - y1);
			startY = Bounds.minY;
		}
		if ((code1 & 2) != 0)
		{
			startX = x1 + MulDiv(Bounds.maxY - y1, x2 - x1, y2 - y1);
			startY = Bounds.maxY;
		}
		if ((code2 & 8) != 0)
		{
			endX = x1 + MulDiv(Bounds.minY - y1, x2 - x1, y2 - y1);
			endY = Bounds.minY;
		}
		if ((code2 & 2) != 0)
		{
			endX = x1 + MulDiv(Bounds.maxY - y1, x2 - x1, y2 - y1);
			endY = Bounds.maxY;
		}
		canvas.Line(startX, startY, endX, endY);
	}

	public void TrackPoint(ILineCanvas canvas, int x, int y)
	{
		if (clipEnabled)
		{
			int startX = lastX;
			int startY = lastY;
			int code = LineClipper.ComputeOutCode(x, y, Bounds);
			// Both points lie past the same minY or maxY limit, so nothing is drawn, but the
			// position still advances so the next segment starts here.
			if ((lastCode & 0xA) == (code & 0xA) && (lastCode & 0xA) != 0)
			{
				lastX = x;
				lastY = y;
				lastCode = code;
				return;
			}
			// Bit 1 and bit 4 of each outcode are shifted into one index, so each case is one
			// pairing of where the start and end lie beyond the maxX and minX limits. Parts beyond
			// those limits are not dropped but drawn along that limit's x.
			switch (((lastCode & 5) << 1) | (code & 5))
			{
			case 0:
				DrawClipped(canvas, startX, startY, x, y, lastCode, code);
				break;
			case 1:
			{
				int crossY = startY + MulDiv(Bounds.maxX - startX, y - startY, x - startX);
				int crossCode = LineClipper.ComputeAxisCode(crossY, Bounds);
				DrawClipped(canvas, startX, startY, Bounds.maxX, crossY, lastCode, crossCode);
				DrawClipped(canvas, Bounds.maxX, crossY, Bounds.maxX, y, crossCode, code);
				break;
			}
			case 2:
			{
				int crossY = startY + MulDiv(Bounds.maxX - startX, y - startY, x - startX);
				int crossCode = LineClipper.ComputeAxisCode(crossY, Bounds);
				DrawClipped(canvas, Bounds.maxX, startY, Bounds.maxX, crossY, lastCode, crossCode);
				DrawClipped(canvas, Bounds.maxX, crossY, x, y, crossCode, code);
				break;
			}
			case 3:
				DrawClipped(canvas, Bounds.maxX, startY, Bounds.maxX, y, lastCode, code);
				break;
			case 4:
			{
				int crossY = startY + MulDiv(Bounds.minX - startX, y - startY, x - startX);
				int crossCode = LineClipper.ComputeAxisCode(crossY, Bounds);
				DrawClipped(canvas, startX, startY, Bounds.minX, crossY, lastCode, crossCode);
				DrawClipped(canvas, Bounds.minX, crossY, Bounds.minX, y, crossCode, code);
				break;
			}
			case 6:
			{
				int firstY = startY + MulDiv(Bounds.maxX - startX, y - startY, x - startX);
				int secondY = startY + MulDiv(Bounds.minX - startX, y - startY, x - startX);
				int firstCode = LineClipper.ComputeAxisCode(firstY, Bounds);
				int secondCode = LineClipper.ComputeAxisCode(secondY, Bounds);
				DrawClipped(canvas, Bounds.maxX, startY, Bounds.maxX, firstY, lastCode, firstCode);
				DrawClipped(canvas, Bounds.maxX, firstY, Bounds.minX, secondY, firstCode, secondCode);
				DrawClipped(canvas, Bounds.minX, secondY, Bounds.minX, y, secondCode, code);
				break;
			}
			case 8:
			{
				int crossY = startY + MulDiv(Bounds.minX - startX, y - startY, x - startX);
				int crossCode = LineClipper.ComputeAxisCode(crossY, Bounds);
				DrawClipped(canvas, Bounds.minX, startY, Bounds.minX, crossY, lastCode, crossCode);
				DrawClipped(canvas, Bounds.minX, crossY, x, y, crossCode, code);
				break;
			}
			case 9:
			{
				int firstY = startY + MulDiv(Bounds.minX - startX, y - startY, x - startX);
				int secondY = startY + MulDiv(Bounds.maxX - startX, y - startY, x - startX);
				int firstCode = LineClipper.ComputeAxisCode(firstY, Bounds);
				int secondCode = LineClipper.ComputeAxisCode(secondY, Bounds);
				DrawClipped(canvas, Bounds.minX, startY, Bounds.minX, firstY, lastCode, firstCode);
				DrawClipped(canvas, Bounds.minX, firstY, Bounds.maxX, secondY, firstCode, secondCode);
				DrawClipped(canvas, Bounds.maxX, secondY, Bounds.maxX, y, secondCode, code);
				break;
			}
			case 12:
				DrawClipped(canvas, Bounds.minX, startY, Bounds.minX, y, lastCode, code);
				break;
			// These cases draw nothing and still update lastCode below.
			case 5:
			case 7:
			case 10:
			case 11:
				break;
			}
			lastCode = code;
		}
		else
		{
			canvas.Line(lastX, lastY, x, y);
		}
		lastX = x;
		lastY = y;
	}
}
