using System.Collections.Generic;

/// <summary>
/// Collects the pixel cells that layer outlines cross (coordinates in 1/256 pixel). Each line adds
/// to the Cover and Area of the cells it passes; SortCells then orders the cells by row and column,
/// so that a row can be swept from left to right, the cover summed up giving the inside pixels.
/// </summary>
internal sealed class ILineCanvas
{
    private const int Shift = ByteConverter.SubpixelShift;

    private const int Scale = 1 << Shift;

    private const int Mask = Scale - 1;

    private List<SpanCell> cells = new List<SpanCell>();

    private SpanCell current;

    private bool sorted;

    private SpanCell[] sortedCells = new SpanCell[0];

    private Dictionary<int, int> rowStart = new Dictionary<int, int>();

    private Dictionary<int, int> rowCount = new Dictionary<int, int>();

    private int minX;

    private int minY;

    private int maxX;

    private int maxY;

    public ILineCanvas()
    {
        Reset();
    }

    public void Reset()
    {
        cells.Clear();
        current = new SpanCell { X = int.MaxValue, Y = int.MaxValue };
        sorted = false;
        minX = minY = int.MaxValue;
        maxX = maxY = int.MinValue;
    }

    public bool IsSorted()
    {
        return sorted;
    }

    public int GetMinX()
    {
        return minX;
    }

    public int GetMinY()
    {
        return minY;
    }

    public int GetMaxX()
    {
        return maxX;
    }

    public int GetMaxY()
    {
        return maxY;
    }

    public int GetCellCount()
    {
        return sortedCells.Length;
    }

    public int GetRowCellCount(int y)
    {
        return rowCount.TryGetValue(y, out int count) ? count : 0;
    }

    public void GetRowCells(int y, out SpanCell[] rowCells, out int index)
    {
        rowCells = sortedCells;
        index = rowStart.TryGetValue(y, out int start) ? start : 0;
    }

    public void SortCells()
    {
        if (sorted)
        {
            return;
        }
        AddCurrentCell();
        current = new SpanCell { X = int.MaxValue, Y = int.MaxValue };
        cells.Sort((a, b) => a.Y != b.Y ? a.Y.CompareTo(b.Y) : a.X.CompareTo(b.X));
        sortedCells = cells.ToArray();
        rowStart.Clear();
        rowCount.Clear();
        for (int i = 0; i < sortedCells.Length; i++)
        {
            int y = sortedCells[i].Y;
            if (!rowStart.ContainsKey(y))
            {
                rowStart[y] = i;
                rowCount[y] = 0;
            }
            rowCount[y]++;
        }
        sorted = true;
    }

    private void AddCurrentCell()
    {
        if ((current.Area | current.Cover) != 0)
        {
            cells.Add(current);
        }
    }

    private void SetCurrentCell(int x, int y)
    {
        if (current.X != x || current.Y != y)
        {
            AddCurrentCell();
            current = new SpanCell { X = x, Y = y };
        }
    }

    /// <summary>Adds the line from (x1, y1) to (x2, y2), in subpixel units.</summary>
    public void Line(int x1, int y1, int x2, int y2)
    {
        const int dxLimit = 16384 << Shift;
        int dx = x2 - x1;
        if (dx >= dxLimit || dx <= -dxLimit)
        {
            int cx = (x1 + x2) >> 1;
            int cy = (y1 + y2) >> 1;
            Line(x1, y1, cx, cy);
            Line(cx, cy, x2, y2);
            return;
        }
        int dy = y2 - y1;
        int ex1 = x1 >> Shift;
        int ex2 = x2 >> Shift;
        int ey1 = y1 >> Shift;
        int ey2 = y2 >> Shift;
        int fy1 = y1 & Mask;
        int fy2 = y2 & Mask;
        minX = System.Math.Min(minX, System.Math.Min(ex1, ex2));
        maxX = System.Math.Max(maxX, System.Math.Max(ex1, ex2));
        minY = System.Math.Min(minY, System.Math.Min(ey1, ey2));
        maxY = System.Math.Max(maxY, System.Math.Max(ey1, ey2));
        SetCurrentCell(ex1, ey1);
        if (ey1 == ey2)
        {
            RenderRow(ey1, x1, fy1, x2, fy2);
            return;
        }
        int incr = 1;
        int first;
        int delta;
        if (dx == 0)
        {
            int twoFx = (x1 - (ex1 << Shift)) << 1;
            first = Scale;
            if (dy < 0)
            {
                first = 0;
                incr = -1;
            }
            delta = first - fy1;
            current.Cover += delta;
            current.Area += twoFx * delta;
            ey1 += incr;
            SetCurrentCell(ex1, ey1);
            delta = first + first - Scale;
            int area = twoFx * delta;
            while (ey1 != ey2)
            {
                current.Cover = delta;
                current.Area = area;
                ey1 += incr;
                SetCurrentCell(ex1, ey1);
            }
            delta = fy2 - Scale + first;
            current.Cover += delta;
            current.Area += twoFx * delta;
            return;
        }
        long p = (long)(Scale - fy1) * dx;
        first = Scale;
        if (dy < 0)
        {
            p = (long)fy1 * dx;
            first = 0;
            incr = -1;
            dy = -dy;
        }
        delta = (int)(p / dy);
        long mod = p % dy;
        if (mod < 0)
        {
            delta--;
            mod += dy;
        }
        int xFrom = x1 + delta;
        RenderRow(ey1, x1, fy1, xFrom, first);
        ey1 += incr;
        SetCurrentCell(xFrom >> Shift, ey1);
        if (ey1 != ey2)
        {
            p = (long)Scale * dx;
            int lift = (int)(p / dy);
            long rem = p % dy;
            if (rem < 0)
            {
                lift--;
                rem += dy;
            }
            mod -= dy;
            while (ey1 != ey2)
            {
                delta = lift;
                mod += rem;
                if (mod >= 0)
                {
                    mod -= dy;
                    delta++;
                }
                int xTo = xFrom + delta;
                RenderRow(ey1, xFrom, Scale - first, xTo, first);
                xFrom = xTo;
                ey1 += incr;
                SetCurrentCell(xFrom >> Shift, ey1);
            }
        }
        RenderRow(ey1, xFrom, Scale - first, x2, fy2);
    }

    /// <summary>Adds the part of a line inside pixel row ey, from (x1, y1) to (x2, y2) within it.</summary>
    private void RenderRow(int ey, int x1, int y1, int x2, int y2)
    {
        int ex1 = x1 >> Shift;
        int ex2 = x2 >> Shift;
        int fx1 = x1 & Mask;
        int fx2 = x2 & Mask;
        if (y1 == y2)
        {
            SetCurrentCell(ex2, ey);
            return;
        }
        int delta;
        if (ex1 == ex2)
        {
            delta = y2 - y1;
            current.Cover += delta;
            current.Area += (fx1 + fx2) * delta;
            return;
        }
        long p = (long)(Scale - fx1) * (y2 - y1);
        int first = Scale;
        int incr = 1;
        int dx = x2 - x1;
        if (dx < 0)
        {
            p = (long)fx1 * (y2 - y1);
            first = 0;
            incr = -1;
            dx = -dx;
        }
        delta = (int)(p / dx);
        long mod = p % dx;
        if (mod < 0)
        {
            delta--;
            mod += dx;
        }
        current.Cover += delta;
        current.Area += (fx1 + first) * delta;
        ex1 += incr;
        SetCurrentCell(ex1, ey);
        y1 += delta;
        if (ex1 != ex2)
        {
            p = (long)Scale * (y2 - y1 + delta);
            int lift = (int)(p / dx);
            long rem = p % dx;
            if (rem < 0)
            {
                lift--;
                rem += dx;
            }
            mod -= dx;
            while (ex1 != ex2)
            {
                delta = lift;
                mod += rem;
                if (mod >= 0)
                {
                    mod -= dx;
                    delta++;
                }
                current.Cover += delta;
                current.Area += Scale * delta;
                y1 += delta;
                ex1 += incr;
                SetCurrentCell(ex1, ey);
            }
        }
        delta = y2 - y1;
        current.Cover += delta;
        current.Area += (fx2 + Scale - first) * delta;
    }
}
