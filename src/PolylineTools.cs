/*
 * Static helpers that reshape lists of 2D and 3D points treated as polylines or closed contours:
 * thinning by distance or turn angle, resampling at a fixed spacing, intersecting a contour with
 * evenly spaced lines, Ramer–Douglas–Peucker simplification, copying and densifying. Most
 * operations come in a Point2D/double form and a Vector2/float (or Vector33) form with the same
 * logic. The methods share no state. Most build and return a new list, while CollectGridCrossings,
 * SimplifyByHalves and SimplifyRecursive write into lists the caller passes in. ThinClosedByAngle,
 * IntersectGridLines, CollectGridCrossings and SubdivideLongEdges wrap from the last point back to
 * the first, treating the input as closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// All members are static, so the class is used without an instance.
/// </summary>
sealed class PolylineTools
{
    /// <summary>
    /// 删除相近的点
    /// </summary>
    /// <param name="pl">点表</param>
    /// <param name="dis">相近点的阈值距离</param>
    /// <returns>新的点表</returns>
    public static List<Point2D> ThinByDistance(List<Point2D> pl, double dis)
    {
        // Greedy pass: keeps the first point, then each point at least dis away from the most
        // recently kept one, not from its immediate predecessor. With x = 0, 0.5, 1.2, 1.5 and dis
        // 1 the result is 0, 1.2, so the last input point is dropped when it lies too close. An
        // empty list fails at pl[0].
        List<Point2D> plout = new List<Point2D>();
        Point2D nowPoint = pl[0];
        plout.Add(nowPoint);
        for (int i = 1; i < pl.Count; i++)
        {
            if (((nowPoint - pl[i]).Length() >= dis))
            {
                nowPoint = pl[i];
                plout.Add(pl[i]);
            }
        }
        return plout;
    }

    /// <summary>
    /// Same greedy distance thinning as the Point2D overload, in float for Vector2.
    /// </summary>
    public static List<Vector2> ThinByDistance(List<Vector2> pl, float dis)
    {
        List<Vector2> plout = new List<Vector2>();
        Vector2 nowPoint = pl[0];
        plout.Add(nowPoint);
        for (int i = 1; i < pl.Count; i++)
        {
            if (((nowPoint - pl[i]).Length() >= dis))
            {
                nowPoint = pl[i];
                plout.Add(pl[i]);
            }
        }
        return plout;
    }
    /// <summary>
    /// 删除夹角极小的点
    /// </summary>
    /// <param name="pl">点表</param>
    /// <param name="dis">阈值角度，单位为角度制</param>
    /// <returns>新的点表</returns>
    public static List<Vector2> ThinByAngle(List<Vector2> pl, float dis)
    {
        // a runs from the last kept point to pl[i] and b from pl[i] to pl[i+1], so their angle is
        // the turn at pl[i]. A turn below dis degrees means pl[i] lies on a near-straight run, so
        // it is skipped and pl[i+1] is kept instead, with the extra i++ moving past it. Otherwise
        // pl[i] is kept. The loop stops before the last index, so pl[Count-1] appears only when
        // reached through the skip branch.
        List<Vector2> plout = new List<Vector2>();
        Vector2 nowPoint = pl[0];
        plout.Add(nowPoint);
        for (int i = 1; i < pl.Count - 1; i++)
        {
            Vector2 a = pl[i] - nowPoint;
            Vector2 b = pl[i + 1] - pl[i];
            // The cosine is the dot product over the product of lengths. For a = (1,0) and b =
            // (1,1) this gives about 0.707, i.e. 45 degrees.
            if (MathHelper.RadiansToDegrees * MathHelper.SafeAcos(Vector2.Dot(a, b) / (a.Length() * b.Length())) < dis)
            {
                nowPoint = pl[i + 1];
                i++;
                plout.Add(pl[i]);
            }
            else
            {
                nowPoint = pl[i];
                plout.Add(pl[i]);
            }
        }
        return plout;
    }
    public static List<Point2D> ThinClosedByAngle(List<Point2D> pl, float dis, bool closed)
    {
        // Keeps the first point plus each later point where the contour turns by more than dis
        // degrees, measured from the last kept point. For the last point the outgoing edge wraps
        // to pl[0]. Points on near-straight runs are dropped, so the kept points are the corners.
        List<Point2D> plout = new List<Point2D>();
        Point2D nowPoint = pl[0];
        plout.Add(nowPoint);
        for (int i = 1; i < pl.Count; i++)
        {
            int num = i + 1;
            if (i == pl.Count - 1)
            {
                num = 0;
            }
            Point2D a = pl[i] - nowPoint;
            Point2D b = pl[num] - pl[i];
            if (MathHelper.RadiansToDegrees * MathHelper.SafeAcos((float)(Point2D.Dot(a, b) / (a.Length() * b.Length()))) > dis)
            {
                nowPoint = pl[i];
                plout.Add(pl[i]);
            }
        }
        return plout;
    }
    /// <summary>
    /// 把原始的点集从dis处开始以unitsDis为间隔加点
    /// </summary>
    /// <param name="pl">点表</param>
    /// <param name="dis">第一个点的距离</param>
    /// <param name="unitsDis">加点的间距</param>
    /// <returns>新的点表</returns>
    public static List<Vector33> ResampleBySpacing(List<Vector33> pl, float dis, float unitsDis)
    {
        List<Vector33> p = new List<Vector33>();
        if (pl.Count < 2)
        { return p; }
        // num is the distance from the current segment's start to the next point to place. Before
        // the first point it holds the remaining part of dis. Afterwards it is the offset of the
        // last placed point, which turns negative once carried into the next segment. Trace for
        // one segment (0,0,0)→(10,0,0) with dis 2 and unitsDis 3: points land at 2, 5 and 8, and
        // num ends at 8−10 = −2.
        float num = dis;
        for (int i = 1; i < pl.Count; i++)
        {
            Vector33 v = pl[i] - pl[i - 1];
            float nv = v.Length();
            Vector33 nv0 = v.Normalized();
            // The first point is placed at distance dis along the polyline, in the segment that
            // reaches it. After that, points follow every unitsDis from num.
            if (p.Count == 0 && nv > num) //如果没有点，且第一个点的距离已经比dis大
            {
                Vector33 point = num * nv0 + pl[i - 1];
                p.Add(point);//那么第一个点就直接加上
            }
            while (num + unitsDis < nv)
            {
                num += unitsDis;
                Vector33 point = num * nv0 + pl[i - 1];
                p.Add(point);
            }
            // Rebases num onto the next segment's start so the spacing continues across vertices;
            // −2 here means the next point falls 1 unit into the following segment.
            num -= nv;
        }
        // Trims from the end any output points closer than dis to the last input point, so the
        // tail keeps the same margin as the head. It stops at the first point far enough away and
        // never removes p[0]. In the trace, 8 is exactly 2 from the end and stays because the test
        // is strict.
        for (int i = p.Count - 1; i > 0; i--)
        {
            if ((p[i] - pl[pl.Count - 1]).Length() < dis)
            {
                p.RemoveAt(i);
            }
            else
            {
                break;
            }
        }
        return p;
    }

    /// <summary>
    /// Same carry-over resampling as the Vector33 overload, in double precision.
    /// </summary>
    public static List<Point2D> ResampleBySpacing(List<Point2D> pl, double dis, double unitsDis)
    {
        List<Point2D> p = new List<Point2D>();
        if (pl.Count < 2)
        { return p; }
        double num = dis;
        for (int i = 1; i < pl.Count; i++)
        {
            Point2D v = pl[i] - pl[i - 1];
            double nv = v.Length();
            Point2D nv0 = v.Normalized();
            if (p.Count == 0 && nv > num) //如果没有点，且第一个点的距离已经比dis大
            {
                Point2D point = num * nv0 + pl[i - 1];
                p.Add(point);//那么第一个点就直接加上
            }
            while (num + unitsDis < nv)
            {
                num += unitsDis;
                Point2D point = num * nv0 + pl[i - 1];
                p.Add(point);
            }
            num -= nv;
        }
        for (int i = p.Count - 1; i > 0; i--)
        {
            if ((p[i] - pl[pl.Count - 1]).Length() < dis)
            {
                p.RemoveAt(i);
            }
            else
            {
                break;
            }
        }
        return p;
    }

    /// <summary>
    /// 切片后求轮廓与垂直于某条轴的等间距直线的交点
    /// </summary>
    /// <param name="pl">切片后的平面点</param>
    /// <param name="dis">直线的间距</param>
    /// <param name="axis">待切割的轴</param>
    /// <returns></returns>
    public static List<Point2D> IntersectGridLines(List<Point2D> pl, double dis, int axis)
    {
        // Each contour edge, including the closing edge from the last point back to pl[0], is cut
        // by lines where coordinate v[axis] is a multiple of dis.
        List<Point2D> plout = new List<Point2D>();
        if (pl.Count < 2)
        { return plout; }
        for (int i = 1; i < pl.Count + 1; i++)
        {
            int num1 = i;
            int num2 = i - 1;
            if (i == pl.Count)
            {
                num1 = 0;
                num2 = pl.Count - 1;
            }
            Point2D v = pl[num1] - pl[num2];
            Point2D vk = pl[num2];
            Point2D vk1 = pl[num1];
            // Edges parallel to the lines cross none of them and would divide by zero below.
            if (v[axis] == 0)
            {
                continue;
            }
            else if (v[axis] < 0)
            {
                // Flipping makes vk the end with the smaller axis value, so j can step upward.
                v = v * -1;
                vk = pl[num1];
                vk1 = pl[num2];
            }
            //按轴以dis为间隔切割
            for (double j = dis * (int)Math.Ceiling(vk[axis] / dis); j < vk1[axis]; j += dis)
            {
                // (j − vk[axis]) / v[axis] is the fraction along the edge; multiplied by
                // v.Length() and the unit vector it gives that share of v, so j = 1.5 yields (1.5,
                // 0.75). Results are grouped by edge, not sorted.
                Point2D po = vk + (v.Length() / v[axis]) * (j - vk[axis]) * v.Normalized();
                plout.Add(po);
            }
        }
        return plout;
    }
    /// <summary>
    /// Vertical lines sit at x = dis + k·unitsDis, and each crossing (x, y) is appended to
    /// plout[k]. plout must therefore already hold a list for every k reached, and the same plout
    /// is returned. A contour with fewer than two points leaves it untouched.
    /// </summary>
    public static List<List<Point2D>> CollectGridCrossings(List<Point2D> pl, double dis, double unitsDis, List<List<Point2D>> plout)
    {
        if (pl.Count < 2)
        { return plout; }
        for (int i = 1; i < pl.Count + 1; i++)
        {
            int num1 = i;
            int num2 = i - 1;
            if (i == pl.Count)
            {
                num1 = 0;
                num2 = pl.Count - 1;
            }
            Point2D v = pl[num1] - pl[num2];
            Point2D vk = pl[num2];
            Point2D vk1 = pl[num1];
            if (v.X == 0)
            {
                continue;
            }
            else if (v.X < 0)
            {
                v = v * -1;
                vk = pl[num1];
                vk1 = pl[num2];
            }
            //按X轴从dis起，按间隔unitsDis切割
            double num = dis + Math.Floor((vk.X - dis) / unitsDis) * unitsDis;
            int index = (int)Math.Floor((vk.X - dis) / unitsDis);
            while (num + unitsDis < vk1.X)
            {
                num += unitsDis;
                index++;
                // y comes from the line through vk1 with slope v.Y/v.X; v.X is nonzero here
                // because vertical edges were skipped.
                double k = v.Y / v.X;
                double b = vk1.Y - k * vk1.X;
                double y = k * (double)num + b;
                plout[index].Add(new Point2D(num, y));
            }
        }
        return plout;
    }

    public static void SimplifyByHalves(List<Point2D> inPoints, float tolerance, List<Point2D> outPoints)
    {
        // Inputs of six or more points are split into two halves that share no point, and each
        // half is simplified by SimplifyRecursive. The left result lands in outPoints and the
        // right one is appended after it, so pl[middle−1] and pl[middle] both survive as half
        // endpoints. Shorter inputs are copied unchanged. For 7 points, middle = 3 gives halves of
        // 3 and 4.
        if (inPoints.Count >= 6)
        {
            int middle = inPoints.Count / 2;
            int otherMiddle = inPoints.Count - middle;

            List<Point2D> rightMid = new List<Point2D>();
            List<Point2D> leftMid = inPoints.GetRange(0, middle);
            List<Point2D> rightMid2 = inPoints.GetRange(middle, otherMiddle);
            SimplifyRecursive(leftMid, tolerance, outPoints);
            SimplifyRecursive(rightMid2, tolerance, rightMid);
            outPoints.AddRange(rightMid);
        }
        else
        {
            outPoints.AddRange(inPoints);
        }
    }

    public static void SimplifyRecursive(List<Point2D> inPoints, float Tolerance, List<Point2D> outPoints)
    {
        // Ramer–Douglas–Peucker: find the interior point farthest from the line through the two
        // ends. If it exceeds Tolerance, split there and recurse; otherwise keep only the two
        // ends. Fewer than two points throws.
        if (inPoints.Count < 2)
            throw new ArgumentOutOfRangeException("Input vector is too small");

        // Find the point with the maximum distance from line between the start and end
        double dmax = 0.0;
        int index = 0;
        int end = inPoints.Count - 1;
        for (int i = 1; i < end; ++i)
        {
            double d = PerpendicularDistance(inPoints[0], inPoints[end], inPoints[i]);
            if (d > dmax)
            {
                index = i;
                dmax = d;
            }
        }

        // If max distance is greater than epsilon, recursively simplify
        if (dmax > Tolerance)
        {
            // Recursive call
            List<Point2D> firstLine = inPoints.Take(index + 1).ToList();
            List<Point2D> lastLine = inPoints.Skip(index).ToList();

            List<Point2D> rightMid = new List<Point2D>();
            List<Point2D> leftMid = new List<Point2D>();

            SimplifyRecursive(firstLine, Tolerance, rightMid);
            SimplifyRecursive(lastLine, Tolerance, leftMid);

            // Both halves contain the split point, so the first result drops its last element to
            // avoid listing it twice. For (0,0),(1,1),(2,0) with Tolerance 0.5, (1,1) is 1 from
            // the chord, the halves give (0,0),(1,1) and (1,1),(2,0), and they join as all three
            // points.
            outPoints.AddRange(rightMid.Take(rightMid.Count - 1));
            outPoints.AddRange(leftMid);
            if (outPoints.Count < 2)
                throw new Exception("Less than two points after simplification");
        }
        else
        {
            // The base case clears outPoints before writing the two ends, so anything the caller
            // put there is kept only when a split happens.
            outPoints.Clear();
            outPoints.Add(inPoints[0]);
            outPoints.Add(inPoints[end]);
        }
    }
    private static double PerpendicularDistance(Point2D Point1, Point2D Point2, Point2D Point)
    {
        Point2D abVector = Point2 - Point1;
        double abLength = abVector.Length();

        // Twice the triangle area (shoelace) divided by the base length gives the height, i.e. the
        // distance from Point to the infinite line through Point1 and Point2, not to the segment.
        // When Point1 equals Point2, abLength is zero and the floating-point division yields
        // infinity or NaN.
        double result = Math.Abs(Point1.X * Point2.Y + Point2.X * Point.Y + Point.X * Point1.Y - Point2.X * Point1.Y - Point.X * Point2.Y - Point1.X * Point.Y) / abLength;
        return result;
    }
    public static List<Point2D> SimplifyDouglasPeucker(List<Point2D> pl, float epsilon)
    {
        //endTag：端点标记，但为true时保留相应的点，为false时舍去相应的点
        if (pl.Count < 4)
        {
            // Fewer than four points returns pl itself, not a copy.
            return pl;
        }
        int pointCount = pl.Count - 1;

        var endTag = new bool[pl.Count];
        endTag[0] = endTag[pointCount] = true;
        int keptPointCount = 2;
        // When the first point equals the last, the duplicate closing point is unmarked and the
        // chord ends at pl[Count−2] instead, since a chord from a point to itself has no
        // direction. For a square given as five points with pl[4] == pl[0], the reduction runs
        // over indices 0..3.
        if (pl[0] == pl[pl.Count - 1])
        {
            endTag[pointCount] = false;
            pointCount--;
            endTag[pointCount] = true;
        }
        DouglasPeuckerReduction(pl, 0, pointCount, epsilon, endTag, ref keptPointCount);
        // keptPointCount only sizes the output; kept points come out in their original order.
        var plOut = new List<Point2D>(keptPointCount);
        for (int i = 0; i < endTag.Length; ++i)
        {
            if (endTag[i])
            {
                plOut.Add(pl[i]);
            }
        }
        return plOut;
    }
    private static void DouglasPeuckerReduction(List<Point2D> pl, int begin, int end,
        float _epsilon, bool[] endTag, ref int keepedPointCount)
    {
        if (pl.Count < 2)
        {
            throw new ArgumentOutOfRangeException("Input vector is too small");
        }

        // Works on the index range [begin, end]: marks the interior point with the largest
        // distance when it exceeds epsilon, then repeats on both sides, which share the split
        // index. Distances stay squared: d is twice the triangle area, so d²/|chord|² is the
        // squared height, compared with epsilon² to avoid square roots. index stays 0 when no
        // interior point exists or none lies off the chord, which ends the recursion.
        double maxDistance = 0;
        int index = 0;
        double d2 = 0;
        Point2D firstPoint = pl[begin];
        Point2D lastPoint = pl[end];
        Point2D midPoint = pl[0];
        double distance = 0.0;
        double d = 0.0;
        int i;
        for (i = begin + 1; i < end; ++i)
        {
            midPoint = pl[i];
            d2 = ((lastPoint - firstPoint).LengthSquared());
            d = Math.Abs(firstPoint.X * lastPoint.Y + lastPoint.X * midPoint.Y + midPoint.X * firstPoint.Y - lastPoint.X * firstPoint.Y - midPoint.X * lastPoint.Y - firstPoint.X * midPoint.Y);
            distance = d * d / d2;
            if (distance > maxDistance)
            {
                index = i;
                maxDistance = distance;
            }
        }
        if (maxDistance > (_epsilon * _epsilon) && index != 0)
        {
            endTag[index] = true;
            ++keepedPointCount;
            DouglasPeuckerReduction(pl, begin, index, _epsilon, endTag, ref keepedPointCount);
            DouglasPeuckerReduction(pl, index, end, _epsilon, endTag, ref keepedPointCount);
        }
    }
   
    /// <summary>
    /// Vector2 version of the endTag-based simplification, with the same short-input and
    /// closed-contour handling.
    /// </summary>
    public static List<Vector2> SimplifyDouglasPeucker(List<Vector2> pl, float epsilon)
    {
        //endTag：端点标记，但为true时保留相应的点，为false时舍去相应的点
        if (pl.Count < 4)
        {
            return pl;
        }

        int pointCount = pl.Count - 1;

        var endTag = new bool[pl.Count];
        endTag[0] = endTag[pointCount] = true;
        int keptPointCount = 2;
        if (pl[0] == pl[pl.Count - 1])
        {
            endTag[pointCount] = false;
            pointCount--;
            endTag[pointCount] = true;
        }

        DouglasPeuckerReduction(pl, 0, pointCount, epsilon, endTag, ref keptPointCount);

        var plOut = new List<Vector2>(keptPointCount);
        for (int i = 0; i < endTag.Length; ++i)
        {
            if (endTag[i])
            {
                plOut.Add(pl[i]);
            }
        }
        return plOut;
    }
    /// <summary>
    /// Vector2 version of the recursive marking step; d is float here while the squared chord
    /// length is double.
    /// </summary>
    private static void DouglasPeuckerReduction(List<Vector2> pl, int begin, int end,
        float _epsilon, bool[] endTag, ref int keepedPointCount)
    {
        if (pl.Count < 2)
        {
            throw new ArgumentOutOfRangeException("Input vector is too small");
        }

        double maxDistance = 0;
        int index = 0;
        double d2 = 0;
        Vector2 firstPoint = pl[begin];
        Vector2 lastPoint = pl[end];
        Vector2 midPoint = pl[0];

        double distance = 0.0;
        float d = 0.0f;
        for (int i = begin + 1; i < end; ++i)
        {
            midPoint = pl[i];
            d2 = (lastPoint - firstPoint).LengthSquared();
            d = Math.Abs(firstPoint.X * lastPoint.Y + lastPoint.X * midPoint.Y + midPoint.X * firstPoint.Y - lastPoint.X * firstPoint.Y - midPoint.X * lastPoint.Y - firstPoint.X * midPoint.Y);
            distance = d * d / d2;
            if (distance > maxDistance)
            {
                index = i;
                maxDistance = distance;
            }
        }

        if (maxDistance > (_epsilon * _epsilon) && index != 0)
        {
            endTag[index] = true;
            ++keepedPointCount;
            DouglasPeuckerReduction(pl, begin, index, _epsilon, endTag, ref keepedPointCount);
            DouglasPeuckerReduction(pl, index, end, _epsilon, endTag, ref keepedPointCount);
        }
    }

    /// <summary>
    /// Vector2 form of the half-split simplification above.
    /// </summary>
    public static void SimplifyByHalves(List<Vector2> inPoints, float tolerance, List<Vector2> outPoints)
    {
        if (inPoints.Count >= 6)
        {
            int middle = inPoints.Count / 2;
            int otherMiddle = inPoints.Count - middle;

            List<Vector2> rightMid = new List<Vector2>();
            List<Vector2> leftMid = inPoints.GetRange(0, middle);
            List<Vector2> rightMid2 = inPoints.GetRange(middle, otherMiddle);
            SimplifyRecursive(leftMid, tolerance, outPoints);
            SimplifyRecursive(rightMid2, tolerance, rightMid);
            outPoints.AddRange(rightMid);
        }
        else
        {
            outPoints.AddRange(inPoints);
        }
    }

    /// <summary>
    /// Vector2 form of the recursive simplification, with the same split and duplicate-dropping
    /// rules.
    /// </summary>
    public static void SimplifyRecursive(List<Vector2> inPoints, float Tolerance, List<Vector2> outPoints)
    {
        if (inPoints.Count < 2)
            throw new ArgumentOutOfRangeException("Input vector is too small");

        // Find the point with the maximum distance from line between the start and end
        float dmax = 0.0f;
        int index = 0;
        int end = inPoints.Count - 1;
        for (int i = 1; i < end; ++i)
        {
            float d = PerpendicularDistance(inPoints[0], inPoints[end], inPoints[i]);
            if (d > dmax)
            {
                index = i;
                dmax = d;
            }
        }

        // If max distance is greater than epsilon, recursively simplify
        if (dmax > Tolerance)
        {
            // Recursive call
            List<Vector2> firstLine = inPoints.Take(index + 1).ToList();
            List<Vector2> lastLine = inPoints.Skip(index).ToList();

            List<Vector2> rightMid = new List<Vector2>();
            List<Vector2> leftMid = new List<Vector2>();

            SimplifyRecursive(firstLine, Tolerance, rightMid);
            SimplifyRecursive(lastLine, Tolerance, leftMid);

            outPoints.AddRange(rightMid.Take(rightMid.Count - 1));
            outPoints.AddRange(leftMid);
            if (outPoints.Count < 2)
                throw new Exception("Less than two points after simplification");
        }
        else
        {
            outPoints.Clear();
            outPoints.Add(inPoints[0]);
            outPoints.Add(inPoints[end]);
        }
    }
    /// <summary>
    /// Float height of Point above the line through Point1 and Point2, computed as in the double
    /// overload.
    /// </summary>
    private static float PerpendicularDistance(Vector2 Point1, Vector2 Point2, Vector2 Point)
    {
        Vector2 abVector = Point2 - Point1;
        float abLength = abVector.Length();

        float result = Math.Abs(Point1.X * Point2.Y + Point2.X * Point.Y + Point.X * Point1.Y - Point2.X * Point1.Y - Point.X * Point2.Y - Point1.X * Point.Y) / abLength;
        return result;
    }
    /// <summary>
    /// 复制点集
    /// </summary>
    /// <param name="pl"></param>
    /// <returns></returns>
    public static List<Vector2> ShiftForward(List<Vector2> pl)
    {
        // Builds a new list of the same length and order, so adding or removing items in the
        // result leaves pl unchanged; lastP only holds the current element.
        Vector2 lastP = new Vector2();
        List<Vector2> plout = new List<Vector2>(pl.Count);
        foreach (Vector2 p in pl)
        {
            lastP = p;
            plout.Add(lastP);
        }
        return plout;
    }
    /// <summary>
    /// 复制点集
    /// </summary>
    /// <param name="pl"></param>
    /// <returns></returns>
    public static List<List<Vector2>> ShiftEachForward(List<List<Vector2>> pl)
    {
        // Each inner list goes through ShiftForward, so both the outer list and every inner list
        // are new.
        List<Vector2> lastP = new List<Vector2>();
        List<List<Vector2>> plout = new List<List<Vector2>>(pl.Count);
        foreach (List<Vector2> p in pl)
        {
            lastP = p;
            plout.Add(ShiftForward(lastP));
        }
        return plout;
    }
    /// <summary>
    /// 复制点集
    /// </summary>
    /// <param name="pl"></param>
    /// <returns></returns>
    public static List<Point2D> ShiftForward(List<Point2D> pl)
    {
        // Point2D form: a new list with the same elements in the same order.
        Point2D lastP = new Point2D();
        List<Point2D> plout = new List<Point2D>(pl.Count);
        foreach (Point2D p in pl)
        {
            lastP = p;
            plout.Add(lastP);
        }
        return plout;
    }
    /// <summary>
    /// 复制点集
    /// </summary>
    /// <param name="pl"></param>
    /// <returns></returns>
    public static List<List<Point2D>> ShiftEachForward(List<List<Point2D>> pl)
    {
        // Point2D form: a new outer list holding a new copy of each inner list.
        List<Point2D> lastP = new List<Point2D>();
        List<List<Point2D>> plout = new List<List<Point2D>>(pl.Count);
        foreach (List<Point2D> p in pl)
        {
            lastP = p;
            plout.Add(ShiftForward(lastP));
        }
        return plout;
    }
    /// <summary>
    /// 点集之间插点函数
    /// </summary>
    /// <param name="pl">原始点集</param>
    /// <param name="tol">插值的单位距离</param>
    /// <returns>新的点表</returns>
    public static List<Vector2> SubdivideLongEdges(List<Vector2> pl, float tol)
    {
        // Treats pl as closed: each point is followed by its next one, and the last by pl[0].
        // Every original point is kept, and an edge longer than tol gets count − 1 evenly spaced
        // points, where count = ceil(len / tol). An edge of length 10 with tol 3 gives count 4,
        // spacing 2.5 and new points at 2.5, 5 and 7.5 along it. The closing pl[0] is not appended
        // again, and an empty list yields an empty result.
        List<Vector2> return_pl = new List<Vector2>();
        for (int i = 0; i < pl.Count; i++)
        {
            Vector2 p1 = pl[i];
            int nexti = (i == pl.Count - 1 ? 0 : i + 1);
            Vector2 p2 = pl[nexti];
            return_pl.Add(p1);
            float len = (p2 - p1).Length(); //求两点间的长度
            Vector2 dir = (p2 - p1).Normalized(); //求方向向量（单位向量）
            if (len > tol)
            {
                //插入新的单位
                int count = (int)Math.Ceiling((double)(len / tol));  //根据长度和插入长度，计算要插入的个数
                float dis = len / count;    //计算等分后的间距
                //将点插入到原来的顶点中
                for (int j = 1; j < count; j++)
                {
                    return_pl.Add(p1 + j * (dir * dis));
                }
            }
        }
        return return_pl;
    }
}
