/*
 * Collects a polygon path as edge cells on a canvas and then turns it, one row at a time, into
 * anti-aliased coverage spans in a layer buffer. MoveTo, LineTo and AddContour scale points to
 * pixels and pass each edge to the clipper, which writes cells into the canvas. HasData must run
 * first: it closes the open contour, sorts the cells and sets the start row. Each later TryLoad
 * call fills the buffer with the next non-empty row. Once the canvas is sorted, the next MoveTo or
 * AddContour discards the old path before adding to it.
 */
using System.Collections.Generic;

internal sealed partial class PathStroker : ILayerSource
{
	private ILineCanvas canvas;

	private LineClipper2 clipper;

	private TileMode tileMode;

	/// <summary>
	/// When true, MoveTo and HasData first close the previous contour with an edge back to its
	/// start point.
	/// </summary>
	private bool autoClose;

	private int startX;

	private int startY;

	/// <summary>
	/// Only the LineTo state makes FlushPendingMove emit a closing edge, so a contour is closed at
	/// most once, and a bare MoveTo adds no edge.
	/// </summary>
	private PathState state;

	/// <summary>
	/// Row that the next TryLoad call scans first. HasData sets it to the canvas minimum Y, and
	/// TryLoad moves it past each row it returns.
	/// </summary>
	private int currentRow;

	public PathStroker(LineClipper2 clipper, AntiAliasLevel level = AntiAliasLevel.Level16)
	{
		ByteConverter.SetAntiAliasLevel(level);
		canvas = new ILineCanvas();
		this.clipper = clipper;
		tileMode = TileMode.Clamp;
		autoClose = true;
		startX = 0;
		startY = 0;
		state = PathState.Initial;
	}

	public void Clear()
	{
		canvas.Reset();
		state = PathState.Initial;
	}

	public void DrawRect(double left, double top, double right, double bottom)
	{
		Clear();
		// Only clears the path and sets the clipper bounds in pixel units; no edges are added
		// here.
		clipper.SetBounds(clipper.ScaleToPixels(left), clipper.ScaleToPixels(top), clipper.ScaleToPixels(right), clipper.ScaleToPixels(bottom));
	}

	public void MoveTo(double x, double y)
	{
		if (canvas.IsSorted())
		{
			Clear();
		}
		if (autoClose)
		{
			FlushPendingMove();
		}
		startX = clipper.ScaleToPixels(x);
		startY = clipper.ScaleToPixels(y);
		clipper.MoveTo(startX, startY);
		state = PathState.MoveTo;
	}

	public void LineTo(double x, double y)
	{
		clipper.TrackPoint(canvas, clipper.ScaleToPixels(x), clipper.ScaleToPixels(y));
		state = PathState.LineTo;
	}

	public void FlushPendingMove()
	{
		if (state == PathState.LineTo)
		{
			clipper.TrackPoint(canvas, startX, startY);
			state = PathState.Closed;
		}
	}

	public void AddContour(List<Point2D> points, Vector2 size, PageMetrics metrics)
	{
		// Fewer than three points cannot enclose an area, so the call adds nothing.
		if (points.Count < 3)
		{
			return;
		}
		double px = 0.0;
		double py = 0.0;
		double halfWidth = size.X * 0.5f;
		double halfHeight = size.Y * 0.5f;
		double scaleX = (double)metrics.Width / (double)size.X;
		double scaleY = (double)metrics.Height / (double)size.Y;
		if (canvas.IsSorted())
		{
			Clear();
		}
		px = (points[0].X + halfWidth) * scaleX;
		// Y is negated so that upward input maps to downward rows. With size 10x10, metrics
		// 100x100 and point (0, 5): py = (-5 + 5) * 10 = 0, and px = (0 + 5) * 10 = 50.
		py = (points[0].Y * -1.0 + halfHeight) * scaleY;
		MoveTo(px, py);
		// Walks from the last point back to index 1, so the contour follows the list in reverse;
		// FlushPendingMove then closes it back to points[0].
		for (int i = points.Count - 1; i > 0; i--)
		{
			px = (points[i].X + halfWidth) * scaleX;
			py = (points[i].Y * -1.0 + halfHeight) * scaleY;
			LineTo(px, py);
		}
		FlushPendingMove();
	}

	public int GetWidth()
	{
		return canvas.GetMinX();
	}

	public int GetLayerCount()
	{
		return canvas.GetMinY();
	}

	public int GetHeight()
	{
		return canvas.GetMaxX();
	}

	public int GetLayerIndex()
	{
		return canvas.GetMaxY();
	}

	public bool HasData()
	{
		if (autoClose)
		{
			FlushPendingMove();
		}
		canvas.SortCells();
		if (canvas.GetCellCount() == 0)
		{
			return false;
		}
		currentRow = canvas.GetMinY();
		return true;
	}

	public bool TryLoad(IBufferedLayers layers)
	{
		while (true)
		{
			if (currentRow > canvas.GetMaxY())
			{
				return false;
			}
			layers.Reset();
			int cellCount = canvas.GetRowCellCount(currentRow);
			canvas.GetRowCells(currentRow, out SpanCell[] cells, out int index);
			int cover = 0;
			// Cells with equal X are merged by summing their area and cover. The cover keeps
			// adding up across the whole row, so the running total gives the winding at each X.
			while (cellCount != 0)
			{
				SpanCell cell = cells[index];
				int cellX = cell.X;
				int area = cell.Area;
				cover += cell.Cover;
				while (--cellCount != 0)
				{
					index++;
					cell = cells[index];
					if (cell.X != cellX)
					{
						break;
					}
					area += cell.Area;
					cover += cell.Cover;
				}
				// The pixel at cellX is only partly covered, so its own area is taken off the
				// running cover. After that the span starts one pixel to the right.
				if (area != 0)
				{
					int alpha = ClampCoverage((cover << (ByteConverter.SubpixelShift + 1)) - area);
					if (alpha != 0)
					{
						layers.Resize(cellX, alpha);
					}
					cellX++;
				}
				// Between this cell and the next one, every pixel has the same full running cover,
				// so the whole gap is written as one run.
				if (cellCount != 0 && cell.X > cellX)
				{
					int alpha = ClampCoverage(cover << (ByteConverter.SubpixelShift + 1));
					if (alpha != 0)
					{
						layers.Update(cellX, cell.X - cellX, alpha);
					}
				}
			}
			// A row that produces no spans is skipped, and the loop tries the next row.
			if (layers.GetCount() != 0)
			{
				break;
			}
			currentRow++;
		}
		layers.SetCapacity(currentRow);
		currentRow++;
		return true;
	}

	public int ClampCoverage(int area)
	{
		// Addition binds tighter than the shift, so the area is shifted right by SubpixelShift +
		// 1.
		int coverage = area >> ByteConverter.SubpixelShift * 2 + 1 - ByteConverter.SubpixelShift;
		if (coverage < 0)
		{
			coverage = -coverage;
		}
		// Wraps the coverage with CoverageMask and reflects values above CoverageHalf down from
		// CoverageFull, so overlapping coverage folds back instead of saturating.
		if (tileMode == TileMode.Mirror)
		{
			coverage &= ByteConverter.CoverageMask;
			if (coverage > ByteConverter.CoverageHalf)
			{
				coverage = ByteConverter.CoverageFull - coverage;
			}
		}
		if (coverage > ByteConverter.CoverageMax)
		{
			coverage = ByteConverter.CoverageMax;
		}
		return coverage;
	}
}
