/// <summary>
/// Clips integer coordinates against an axis-aligned Bounds. Outcode bitmasks mark the sides a
/// point lies beyond. ClipLine uses one to slide a point onto the crossed edges.
/// ClipSegmentToBounds uses entry and exit parameters to emit the corner, crossing or end points
/// that a segment adds to a clipped outline.
/// </summary>
internal static class LineClipper {
    /// <summary>
    /// Bits are 1 beyond maxX, 2 beyond maxY, 4 below minX and 8 below minY; 0 means inside, with
    /// the edges counted as inside.
    /// </summary>
    public static int ComputeOutCode(int x, int y, Bounds bounds) {
        return (x > bounds.maxX ? 1 : 0) | (y > bounds.maxY ? 2 : 0) | (x < bounds.minX ? 4 : 0) | (y < bounds.minY ? 8 : 0);
    }

    public static int ComputeAxisCode(int y, Bounds bounds) {
        return (y > bounds.maxY ? 2 : 0) | (y < bounds.minY ? 8 : 0);
    }

    /// <summary>
    /// Writes up to three points into xs and ys and returns how many it wrote. With bounds 0..10,
    /// the segment (5,5) to (15,5) yields only its exit point (10,5).
    /// </summary>
    public static int ClipSegmentToBounds(int x0, int y0, int x1, int y1, Bounds bounds, int[] xs, int[] ys) {
        int xIndex = 0;
        int yIndex = 0;
        int count = 0;
        const double epsilon = 1e-30;

        double dx = x1 - x0;
        double dy = y1 - y0;
        // A zero delta becomes a tiny one pointing toward minX or minY, so that axis's parameters
        // become huge instead of dividing by zero.
        if (dx == 0d) {
            dx = x0 > bounds.minX ? -epsilon : epsilon;
        }
        if (dy == 0d) {
            dy = y0 > bounds.minY ? -epsilon : epsilon;
        }

        double xEnter, xLeave;
        if (dx > 0d) {
            xEnter = bounds.minX;
            xLeave = bounds.maxX;
        } else {
            xEnter = bounds.maxX;
            xLeave = bounds.minX;
        }

        double yEnter, yLeave;
        if (dy > 0d) {
            yEnter = bounds.minY;
            yLeave = bounds.maxY;
        } else {
            yEnter = bounds.maxY;
            yLeave = bounds.minY;
        }

        double tEnterX = (xEnter - x0) / dx;
        double tEnterY = (yEnter - y0) / dy;

        double tFirstEnter, tSecondEnter;
        if (tEnterX < tEnterY) {
            tFirstEnter = tEnterX;
            tSecondEnter = tEnterY;
        } else {
            tFirstEnter = tEnterY;
            tSecondEnter = tEnterX;
        }

        // The segment ends before the first boundary, so nothing is added.
        if (tFirstEnter > 1d) {
            return count;
        }

        if (tFirstEnter > 0d) {
            xs[xIndex++] = (int)xEnter;
            ys[yIndex++] = (int)yEnter;
            count++;
        }

        if (tSecondEnter > 1d) {
            return count;
        }

        double tLeaveX = (xLeave - x0) / dx;
        double tLeaveY = (yLeave - y0) / dy;
        double tFirstLeave = tLeaveX < tLeaveY ? tLeaveX : tLeaveY;

        if (tSecondEnter <= 0d && tFirstLeave <= 0d) {
            return count;
        }

        // The segment crosses the window: add the entry point if it lies inside the segment, then
        // either the exit point or the end point.
        if (tSecondEnter <= tFirstLeave) {
            if (tSecondEnter > 0d) {
                if (tEnterX > tEnterY) {
                    xs[xIndex++] = (int)xEnter;
                    ys[yIndex++] = (int)(y0 + tEnterX * dy);
                } else {
                    xs[xIndex++] = (int)(x0 + tEnterY * dx);
                    ys[yIndex++] = (int)yEnter;
                }
                count++;
            }

            if (tFirstLeave < 1d) {
                if (tLeaveX < tLeaveY) {
                    xs[xIndex++] = (int)xLeave;
                    ys[yIndex++] = (int)(y0 + tLeaveX * dy);
                } else {
                    xs[xIndex++] = (int)(x0 + tLeaveY * dx);
                    ys[yIndex++] = (int)yLeave;
                }
            } else {
                xs[xIndex++] = x1;
                ys[yIndex++] = y1;
            }
            count++;
        } else {
            // The segment passes outside a corner, and that corner is added.
            if (tEnterX > tEnterY) {
                xs[xIndex++] = (int)xEnter;
                ys[yIndex++] = (int)yLeave;
            } else {
                xs[xIndex++] = (int)xLeave;
                ys[yIndex++] = (int)yEnter;
            }
            count++;
        }

        return count;
    }

    /// <summary>
    /// Moves (x, y), which must hold the point coded by outCode, onto the crossed edges along the
    /// line, x first; returns false for a line parallel to that edge. With bounds 0..10, (-5,5) to
    /// (5,15) and code 4 give (0,10).
    /// </summary>
    public static bool ClipLine(int x0, int y0, int x1, int y1, Bounds bounds, ref int x, ref int y, int outCode) {
        int edge;
        if ((outCode & 5) != 0) {
            if (x0 == x1) {
                return false;
            }
            edge = (outCode & 4) != 0 ? bounds.minX : bounds.maxX;
            y = (int)((double)(edge - x0) * (double)(y1 - y0) / (x1 - x0) + y0);
            x = edge;
        }

        outCode = ComputeAxisCode(y, bounds);
        if ((outCode & 10) != 0) {
            if (y0 == y1) {
                return false;
            }
            edge = (outCode & 8) != 0 ? bounds.minY : bounds.maxY;
            x = (int)((double)(edge - y0) * (double)(x1 - x0) / (y1 - y0) + x0);
            y = edge;
        }

        return true;
    }
}
